/*
 * Reads and writes expert records, which are stored as a Person row plus a Person$Expert row keyed
 * by ExpId. The write methods run inside a transaction opened through ModVariables: CreateExpert
 * writes the person first and then the expert, UpdateExpert writes the expert and then the person,
 * and DeleteExpert removes role mappings, then the expert, then the person. None of the write
 * methods throws. On failure each rolls back, maps the database message to a ModVariables error
 * number, and stores it in VErr. Most query methods build SQL from optional filter strings, and
 * several hand the result table to Initialise_Expert with this instance. The static checks test
 * login names and GPF numbers for prior use.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NetHrmsCls;
using RALNETEC.DataAccess;
namespace HRMS {
public partial class Expert:Person, IDisposable {
	// Expert Properties

	// Constant declaration
	private const int CnstClsIDPerson = (int)(5L);
	/// <summary>
	/// Declared long but only used as the default person-subclass filter of GetRoleDetails, where
	/// it is narrowed back to int. The constructor uses Person.PersonType.Employee instead.
	/// </summary>
	private const long CnstSubClassIDExpert = (int)(2L);

	// Local variable(s) to hold property value(s)
	private int _miExpID;		//Local copy of ExpID
	/// <summary>
	/// Zero means none: CreateExpert and UpdateExpert write SQL NULL instead of 0 for this field,
	/// and likewise for caste, birth location and deputation.
	/// </summary>
	private int _miGPFSeriesId;		//Local copy of GPFSeriesId
	/// <summary>
	/// Written through clsFunctions.GetQuote on insert and update, and matched by the GPFNumber
	/// filters of the query methods.
	/// </summary>
	private string _msGPFNumber;		//Local copy of GPFNumber
	private int _miDeputationId;		//Local copy of DeputationID
	private int _miCasteId;		//Local copy of CasteID
	/// <summary>
	/// Stays at DateTime.MinValue until assigned. Insert and update write it through GetQuote
	/// whether or not a caller ever set it.
	/// </summary>
	private DateTime _mdtBirthdate = default(DateTime);		//Local copy of Birthdate
	private int _miBirthLocationId;		//Local copy of BirthLocationID
	private int _miOrgId;
	private string _msLICPolicyNumber;		//Local copy of LICPolicyNumber
	private string _msDomicile;		//Local copy of Domicile

	// Error handling variable
	public VError VErr;
	/// <summary>
	/// Mirrors the Person.SiteVisitLastAssignee column that UpdateLastAssignee sets to 0 or 1.
	/// </summary>
	private int _miSiteVisitLastAssignee;
	/// <summary>
	/// This field and the next back read-only properties. Nothing in this file assigns them, so
	/// callers can only read what other members of the class put there.
	/// </summary>
	private string _msDesignationName;
	private string _msDesignationShortName;
	private DateTime _mdtDateofJoin;

	/// <summary>
	/// Each new instance is tagged with the expert class id and the Employee subtype before any
	/// Person method runs, so CreatePerson sees those values.
	/// </summary>
	public Expert()
	{
		ClassID = CnstClsIDPerson;
		SubClassID = Person.PersonType.Employee;
	}

	/// <summary>
	/// Key used by UpdateExpert and DeleteExpert in their WHERE clauses. CreateExpert does not read
	/// it and writes LeafID as ExpId instead.
	/// </summary>
	public int ExpertID {
		get { return _miExpID; }
		set { _miExpID = value; }
	}
	/// <summary>
	/// A value of 0 is stored as NULL. The queries join it to Record$Religion.ReligionID to obtain
	/// ReligionName.
	/// </summary>
	public int CasteId {
		get { return _miCasteId; }
		set { _miCasteId = value; }
	}
	public DateTime Birthdate {
		get { return _mdtBirthdate; }
		set { _mdtBirthdate = value; }
	}
	/// <summary>
	/// A value of 0 is stored as NULL, the same mapping used for CasteId.
	/// </summary>
	public int BirthLocationId {
		get { return _miBirthLocationId; }
		set { _miBirthLocationId = value; }
	}
	/// <summary>
	/// A value of 0 is stored as NULL. The list queries join it to Record$GPFSeries to return
	/// GPFSeriesName.
	/// </summary>
	public int GPFSeriesId {
		get { return _miGPFSeriesId; }
		set { _miGPFSeriesId = value; }
	}
	public string GPFNumber {
		get { return _msGPFNumber; }
		set { _msGPFNumber = value; }
	}
	/// <summary>
	/// A value of 0 is stored as NULL in the DeputationID column. The property name is used as
	/// spelled.
	/// </summary>
	public int DeputaionID {
		get { return _miDeputationId; }
		set { _miDeputationId = value; }
	}
	public string LICPolicyNumber {
		get { return _msLICPolicyNumber; }
		set { _msLICPolicyNumber = value; }
	}
	public string Domicile {
		get { return _msDomicile; }
		set { _msDomicile = value; }
	}
	public string DesignationName {
		get { return _msDesignationName; }
	}
	public string DesignationShortName {
		get { return _msDesignationShortName; }
	}

	/// <summary>
	/// Persisted in the DateofJoining column by both insert and update.
	/// </summary>
	public DateTime DateofJoin {
		get { return _mdtDateofJoin; }
		set { _mdtDateofJoin = value; }
	}

	/// <summary>
	/// Mirrors the flag that UpdateLastAssignee writes. UpdateLastAssignee writes the database
	/// directly and does not change this value.
	/// </summary>
	public int SiteVisitLastAssignee
    {
        get { return _miSiteVisitLastAssignee; }
        set { _miSiteVisitLastAssignee = value; }
    }

	// Expert Methods
	public void CreateExpert()
	{
		// The flag returned by BeginTransaction is passed by ref to both CommitTransaction and
		// RollBackTransaction, so the same value must reach whichever of the two runs.
		bool bBeginTranCalled= false;

		// The person insert must come first: the expert row takes ExpId from LeafID, read only
		// after CreatePerson returns, and the Person$Expert_Person key requires the Person row to
		// exist.
		try {
			// Begin Transaction
			bBeginTranCalled = ModVariables.BeginTransaction();

			// Insert Person data
			CreatePerson();

			// Insert into Expert Table
			string sSQL = "INSERT INTO Person$Expert(ExpId,CreatedOfficeID, CasteId,Birthdate,BirthLocationId,GPFSeriesId, GPFNumber, DeputationID,OrgId,LICPolicyNo,Domicile,DateofJoining) VALUES (" + System.Convert.ToString(LeafID) + ", "
			+ Convert.ToString(CreatedOfficeID)+ " , "
			+ System.Convert.ToString(Interaction.IIf(Convert.ToDouble(CasteId) == 0, "NULL", System.Convert.ToString(CasteId))) + "," + clsFunctions.GetQuote(Birthdate)+", "
			+ System.Convert.ToString(Interaction.IIf(Convert.ToDouble(BirthLocationId) == 0, "NULL", System.Convert.ToString(BirthLocationId))) + ","
			+ System.Convert.ToString(Interaction.IIf(Convert.ToDouble(GPFSeriesId) == 0, "NULL", System.Convert.ToString(GPFSeriesId)))  + "," + clsFunctions.GetQuote(GPFNumber) + ","
			+ System.Convert.ToString(Interaction.IIf(Convert.ToDouble(DeputaionID) == 0, "NULL", System.Convert.ToString(DeputaionID))) + "," + System.Convert.ToString(OrgId) + "," + clsFunctions.GetQuote(LICPolicyNumber) + ","
			+ Convert.ToString(clsFunctions.GetQuote(Domicile)) + ", "
			+ Convert.ToString(clsFunctions.GetQuote(DateofJoin)) + " )";

			// Each zero id becomes the literal NULL through IIf. For example, CasteId 0 yields
			// NULL, and CasteId 7 yields 7 in the VALUES list. OrgId and CreatedOfficeID are
			// written as numbers even when 0.
			clsDataAccessFunctions.UpdateData(sSQL);

			// Commit Transaction
			ModVariables.CommitTransaction(ref  bBeginTranCalled);
			// Returning inside the try skips the catch block, so on success VErr is not touched.
			return;
		} catch (Exception ex) {
			// A failure in CreatePerson or in the expert insert lands here, and the whole
			// transaction is rolled back, so no partial Person row remains.
			long nErrorNo = 0;
			string sError = null;

			clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
			// RollBack Transaction
			ModVariables.RollBackTransaction(ref  bBeginTranCalled);

			// Errors are reported only through VErr. The exception is not rethrown, so a caller
			// must inspect VErr to learn of a failure.
			VErr = new VError();

			sError = ex.Message;
			// Quotes are stripped and blanks trimmed before matching. For example, the message
			// 'Unique Key LoginNm' becomes Unique Key LoginNm, which maps to
			// ERROR_CREATE_PERSON_LOGIN_ALREADY_EXIST.
			sError = Strings.Trim(Strings.Replace(sError, "'", "",1,-1));
			// The match is an exact string comparison on the whole message. Any text beyond the
			// constraint or key name makes the message fall to ERROR_UNKNOWN.
			switch (sError) {
				case "FK_Person$Expert_Organisation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
					break;
				case "FK_Person$Expert_Person":
					nErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
					break;
				case "FK_Person$Expert_Deputation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
					break;
				case "FK_Person_Record$Location":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Record$Location_Created":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Department":
					nErrorNo = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
					break;
				case "FK_Person_Designation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
					break;
				case "FK_Person_Organisation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
					break;
				// These two keys, and the Unique Key cases below, are matched as bare message text
				// rather than as foreign-key names.
				case "ERROR_DUPLICATE_PERSONSHORTNAME":
					nErrorNo = ModVariables.ERROR_DUPLICATE_SHORTNAME;
					break;
				case "ERROR_DUPLICATE_PERSONNAME":
					nErrorNo = ModVariables.ERROR_DUPLICATE_NAME;
					break;
				case "FK_Person_Record$LocationMapping_CurrentAddressLocation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Record$LocationMapping_HomeTownLocation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Record$LocationMapping_PermanentAddressLocation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person$Expert_Record$LocationMapping":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person$Expert_Record$Religion":
					nErrorNo = ModVariables.ERROR_NO_SUCH_RELIGION_EXIST;
					break;
				case "FK_Person_Role":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ROLE;
					break;
				case "FK_Person_Role_Mapping_Person$Expert":
					nErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
					break;
				case "FK_Person_Role_Mapping_Role":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ROLE;
					break;
				case "Unique Key OrgId,PostID":
					nErrorNo = ModVariables.ERROR_CREATE_PERSON_POST_FILLED_WITH_EMPLOYEE;
					break;
				case "Unique Key LoginNm":
					nErrorNo = ModVariables.ERROR_CREATE_PERSON_LOGIN_ALREADY_EXIST;
					break;
				case "Unique Key RegistrationNo":
					nErrorNo = ModVariables.ERROR_CREATE_PERSON_REGISTRATION_NO__ALREADY_EXIST;
					break;
				// Any message not listed, including ordinary driver errors, ends here as
				// ERROR_UNKNOWN.
				default:
					nErrorNo = ModVariables.ERROR_UNKNOWN;
					break;
			}
			// The number and its text from GetErrorMessage are stored together, so callers read
			// both from VErr.
			string sErrorMsg = ModVariables.GetErrorMessage(nErrorNo);
			VErr.SetErrorMsg(nErrorNo, sErrorMsg);
		} finally
{
}
	}

	/// <summary>
	/// Returns the experts of one organisation together with a RelievingDate and a ClassName
	/// column, filtered by whichever optional arguments are non-empty. Returns null if anything
	/// fails.
	/// </summary>
	public DataTable GetExpertsServiceDetails(long plOrgID, string psExpertId = "", string psPersonClsSubClsID = "", string psName = "", string psShortName = "", string psDepartmentID = "", string psDesignationID = "", string psDeputationID = "", string psRoleID = "", string psOfficeID = "", string psSortOn = "P.Name", bool pbSortOrder = true, string psLoginName = "",
	int piCreatedOfficeId = -1, string psGPFSeriesId = "", string psGPFNumber = "", string psDesginationNames = "", string psPostID = "", string psFirstNameLike = "", string psMiddleNameLike = "", string psLastNameLike = "", string psPayStatus = "")
	{
		// This function returns data from the Person, and Person$Expert tables depending on the criteria specified.
		// Added columns - "PostId" to "Get" query and 'PostId' and 'DesignationName','DesignationShortName' into Initialise_Expert
		//'Purpose of Modification - Include RelievingDate along with Expert Detail
		//'Comments - Add location name for officeID

		DataTable dsSet = default(DataTable);
		// The RelievingDate subquery must yield at most one row per expert. When no service row
		// exists, the value falls back to the same 1900 date string used inside it. ClassName
		// falls back to an empty string when no Record$Misc row matches.
		try {
			// Get Data
			string psSQL = "SELECT EX.ExpId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category,EX.DeputationID, P.LoginNm,P.Password,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, " + "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, P.ModifiedByClsID,P.ModifiedByID, P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName,P.PayStatus, P.HomeTownDeclarationDate,P.HomeTownLocationId, P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, P.PermanentAddress, P.PermanentLocationId, P.PermanentAddressPincode, P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, P.BloodGroup, P.Height, P.IdentificationMark,"
			+ "P.Qualification, P.VerificationCode, P.IsMobileVerified, P.Initials,  P.IsApplicant , P.IsEmpaneled , P.ImageName , P.PublicKey, P.AadharNo,P.FirmID,P.RegTempNo,P.CouncilRegNum, " + " EX.GPFNumber, EX.Domicile, EX.LICPolicyNo, " + " EX.CasteId,RR.ReligionName,  EX.BirthLocationId,EX.Birthdate, P.LanguagesKnown," + " NULL,EX.GPFSeriesId, RG.GPFSeriesName, DESG.DesignationName,RL.LocationName, P.PostID " + ", isnull((Select isnull(RelievingDate,'01/01/1900') FROM Exp_ServiceDetails ES where ES.ExpId = P.PersonId),'01/01/1900') as RelievingDate " + ", isNull((Select MiscName From Record$Misc Where MiscId = DESG.ClsId),'') as ClassName " + ",P.ValidUpTo " + " " + " FROM Person$Expert EX" + " INNER JOIN Person P ON P.PersonId = EX.ExpId" + " LEFT OUTER JOIN Record$Religion RR ON RR.ReligionID = EX.CasteId" + " LEFT OUTER JOIN Record$GPFSeries RG ON RG.GPFSeriesID = EX.GPFSeriesId " + " LEFT OUTER JOIN Designation DESG ON P.DesignID = DESG.DesignationID "+" LEFT OUTER JOIN Record$Location RL ON P.OfficeID = RL.LocationID"+ " WHERE(P.OrgID = " + Convert.ToString(plOrgID) + ")";
			// A filter is skipped only when its argument is exactly the empty string. A null
			// argument compares unequal to "" and still appends its clause. Id lists are inserted
			// as given, for example "3,8" yields EX.ExpId IN (3,8).
			if (string.Compare(psExpertId, "") != 0)
				psSQL = psSQL + " AND  EX.ExpId IN (" + psExpertId + ")";
			// The same combined argument feeds two clauses: GetSplit with "L" supplies the class
			// list here, and GetSplit with "R" supplies the subclass list below.
			if (string.Compare(psPersonClsSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonClsID IN (" + clsFunctions.GetSplit(psPersonClsSubClsID, "L") + ")";
			// Unlike the other string filters, this one is trimmed before testing, so an argument
			// of only blanks is ignored.
			if (string.Compare(psPayStatus.Trim(), "") != 0)
				psSQL = psSQL + " AND P.PayStatus IN (" + psPayStatus + ")";
			if (string.Compare(psPersonClsSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonSubClsID IN (" + clsFunctions.GetSplit(psPersonClsSubClsID, "R") + ")";
			// Names go through GetQuoteForIn, so the argument is a list of names quoted for IN,
			// not numbers.
			if (string.Compare(psName, "") != 0)
				psSQL = psSQL + " AND  P.Name IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psName)) + ")";
			if (string.Compare(psShortName, "") != 0)
				psSQL = psSQL + " AND  P.ShortName IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psShortName)) + ")";
			if (string.Compare(psDepartmentID, "") != 0)
				psSQL = psSQL + " AND  P.DeptID IN (" + psDepartmentID + ")";
			if (string.Compare(psDesignationID, "") != 0)
				psSQL = psSQL + " AND  P.DesignID IN (" + psDesignationID + ")";
			if (string.Compare(psDeputationID, "") != 0)
				psSQL = psSQL + " AND  EX.DeputationID IN (" + psDeputationID + ")";
			if (string.Compare(psRoleID, "") != 0)
				psSQL = psSQL + " AND  P.RoleID in (" + psRoleID + ") ";
			if (string.Compare(psOfficeID, "") != 0)
				psSQL = psSQL + " AND  P.OfficeID in (" + psOfficeID + ") ";
			if (string.Compare(psLoginName, "") != 0)
				psSQL = psSQL + " AND  P.LoginNm in (" + Convert.ToString(clsFunctions.GetQuote(psLoginName)) + ") ";

			// The value -1 means no filter. Any other value, including 0, restricts the results to
			// that creating office.
			if (piCreatedOfficeId != -1)
				psSQL = psSQL + " AND  P.CreatedOfficeId = " + Convert.ToString(piCreatedOfficeId) + " ";
			if (string.Compare(psGPFSeriesId, "") != 0)
				psSQL = psSQL + " AND  EX.GPFSeriesId IN (" + clsFunctions.GetQuoteForIn(psGPFSeriesId) + ") ";
			if (string.Compare(psGPFNumber, "") != 0)
				psSQL = psSQL + " AND  EX.GPFNumber IN (" + clsFunctions.GetQuoteForIn(psGPFNumber) + ") ";
			if (string.Compare(psDesginationNames, "") != 0)
				psSQL = psSQL + " AND  DESG.DesignationName IN (" + clsFunctions.GetQuoteForIn(psDesginationNames) + ") ";
			if (string.Compare(psPostID, "") != 0)
				psSQL = psSQL + " AND  P.PostID IN (" + psPostID + ") ";

			//For Like Criteria
			if (string.Compare(psFirstNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '" + Strings.Replace(psFirstNameLike, "'", "''") + "%'";
			// The patterns rely on '$' separating parts of Name. The middle-name pattern needs a
			// '$' before the text. For example, Raj matches Asha$Raj$Rao through %$Raj%.
			if (string.Compare(psMiddleNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '%$" + Strings.Replace(psMiddleNameLike, "'", "''") + "%'";
			// Two '$' must precede the text. For example, Rao matches Asha$Raj$Rao through
			// %$%$Rao%. Single quotes in the input are doubled.
			if (string.Compare(psLastNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '%$%$" + Strings.Replace(psLastNameLike, "'", "''") + "%'";

			// psSortOn is inserted as given, and the direction attaches only to its last column.
			// For example, "P.Name" with true gives Order by P.Name  Asc.
			psSQL = psSQL + " Order by " + psSortOn + "  ";
			psSQL = psSQL + Convert.ToString(Interaction.IIf(pbSortOrder, "Asc", "DESC"));
			// Only the first table of the returned DataSet is used.
			dsSet = clsDataAccessFunctions.GetData(psSQL).Tables[0];
			// Initialise_Expert receives this instance by ref together with the whole result
			// table, whatever the number of rows.
			Expert oExpert = this;
			Initialise_Expert(ref oExpert, dsSet);
			return dsSet;
		} catch (Exception ex) {
		} finally
{
			if (dsSet != null)
				dsSet.Dispose();
			dsSet = null;
		}
		return null;
	}

	/// <summary>
	/// Same filtering as GetExpertsServiceDetails, with extra columns for post, department name,
	/// name prefix and date of joining, plus status, empanelment, registration-number and has-post
	/// filters. Returns null on any failure.
	/// </summary>
	public DataTable GetExperts(long plOrgID, string psExpertId = "", string psPersonClsSubClsID = "", string psName = "", string psShortName = "", string psDepartmentID = "", string psDesignationID = "", string psDeputationID = "", string psRoleID = "", string psOfficeID = "", string psSortOn = "P.Name", bool pbSortOrder = true, string psLoginName = "",
	int piCreatedOfficeId = -1, string psGPFSeriesId = "", string psGPFNumber = "", string psDesginationNames = "", string psPostID = "", string psFirstNameLike = "", string psMiddleNameLike = "", string psLastNameLike = "", string psRegistrationNoLike = "", bool pbWithPostID = false, string psStatus = "", string psIsEmpaneled = "")
	{
		//This function returns data from the Person, and Person$Expert tables depending on the criteria specified.
		//**Added Column  - 'DateOfJoining', 'PostName', 'DesignationShortName' on 14/07/2010
		//**Added Column  - 'DepartmentName' on 19/07/2010

		DataTable dsSet = default(DataTable);
		try {
			// Get Data
			string psSQL = "SELECT EX.ExpId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category,EX.DeputationID, P.LoginNm,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, "
			+ "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, P.ModifiedByClsID,P.ModifiedByID, P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, P.PermanentAddress, P.PermanentLocationId, " + "P.PermanentAddressPincode, P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, P.BloodGroup,P.PayStatus,P.AadharNo,P.FirmID,P.RegTempNo,P.CouncilRegNum,  P.Height, P.IdentificationMark, P.Qualification, P.VerificationCode, " + "P.IsMobileVerified, P.Initials, P.SiteVisitLastAssignee,  EX.GPFNumber, EX.Domicile, EX.LICPolicyNo, EX.CasteId,RR.ReligionName,  EX.BirthLocationId,EX.Birthdate, P.LanguagesKnown," + " (P.Password) as Password,EX.GPFSeriesId, RG.GPFSeriesName, DESG.DesignationName,RL.LocationName, P.PostID,P.NamePrefix,EX.DateofJoining, isNULL(Post.PostName,'') as PostName, IsNull(DESG.DesignationShortName,'') DesignationShortName" + " ,isnull(DP.DeptName,'') as DepartmentName,P.ValidUpTo " + "  FROM Person$Expert EX" + " INNER JOIN Person P ON P.PersonId = EX.ExpId" + " LEFT OUTER JOIN Mst_Post Post ON Post.ID = P.PostId" + " LEFT OUTER JOIN Record$Religion RR ON RR.ReligionID = EX.CasteId" + " LEFT OUTER JOIN Record$GPFSeries RG ON RG.GPFSeriesID = EX.GPFSeriesId " + " LEFT OUTER JOIN Designation DESG ON P.DesignID = DESG.DesignationID"  + " LEFT OUTER JOIN Record$Location RL ON P.OfficeID = RL.LocationID"+ " LEFT OUTER JOIN Department DP ON DP.DeptID = P.DeptID" + " WHERE(P.OrgID = " + Convert.ToString(plOrgID) + ")";
			// Every filter adds an AND to the base WHERE on P.OrgID, so results never cross
			// organisations.
			if (string.Compare(psExpertId, "") != 0)
				psSQL = psSQL + " AND  EX.ExpId IN (" + psExpertId + ")";
			if (string.Compare(psPersonClsSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonClsID IN (" + clsFunctions.GetSplit(psPersonClsSubClsID, "L") + ")";
			if (string.Compare(psPersonClsSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonSubClsID IN (" + clsFunctions.GetSplit(psPersonClsSubClsID, "R") + ")";
			if (string.Compare(psName, "") != 0)
				psSQL = psSQL + " AND  P.Name IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psName)) + ")";
			if (string.Compare(psShortName, "") != 0)
				psSQL = psSQL + " AND  P.ShortName IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psShortName)) + ")";
			if (string.Compare(psDepartmentID, "") != 0)
				psSQL = psSQL + " AND  P.DeptID IN (" + psDepartmentID + ")";
			if (string.Compare(psDesignationID, "") != 0)
				psSQL = psSQL + " AND  P.DesignID IN (" + psDesignationID + ")";
			if (string.Compare(psDeputationID, "") != 0)
				psSQL = psSQL + " AND  EX.DeputationID IN (" + psDeputationID + ")";
			if (string.Compare(psRoleID, "") != 0)
				psSQL = psSQL + " AND  P.RoleID in (" + psRoleID + ") ";
			if (string.Compare(psOfficeID, "") != 0)
				psSQL = psSQL + " AND  P.OfficeID in (" + psOfficeID + ") ";
			if (string.Compare(psLoginName, "") != 0)
				psSQL = psSQL + " AND  P.LoginNm in (" + Convert.ToString(clsFunctions.GetQuote(psLoginName)) + ") ";

			if (piCreatedOfficeId != -1)
				psSQL = psSQL + " AND  P.CreatedOfficeId = " + Convert.ToString(piCreatedOfficeId) + " ";
			if (string.Compare(psGPFSeriesId, "") != 0)
				psSQL = psSQL + " AND  EX.GPFSeriesId IN (" + clsFunctions.GetQuoteForIn(psGPFSeriesId) + ") ";
			if (string.Compare(psGPFNumber, "") != 0)
				psSQL = psSQL + " AND  EX.GPFNumber IN (" + clsFunctions.GetQuoteForIn(psGPFNumber) + ") ";
			if (string.Compare(psDesginationNames, "") != 0)
				psSQL = psSQL + " AND  DESG.DesignationName IN (" + clsFunctions.GetQuoteForIn(psDesginationNames) + ") ";
			if (string.Compare(psPostID, "") != 0)
				psSQL = psSQL + " AND  P.PostID IN (" + psPostID + ") ";

			// Status and IsEmpaneled lists are trimmed only for the emptiness test; the original
			// text is what goes into IN.
			if (string.Compare(Strings.Trim(psStatus), "") != 0)
				psSQL = psSQL + " AND  P.Status IN (" + psStatus + ")";
			// A non-blank value is inserted without quoting, so it must already be valid SQL for
			// IN, for example 0,1.
			if (string.Compare(Strings.Trim(psIsEmpaneled), "") != 0)
				psSQL = psSQL + " AND  P.IsEmpaneled IN (" + psIsEmpaneled + ")";

			//For Like Criteria
			if (string.Compare(psFirstNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '" + Strings.Replace(psFirstNameLike, "'", "''") + "%'";
			if (string.Compare(psMiddleNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '%$" + Strings.Replace(psMiddleNameLike, "'", "''") + "%'";
			if (string.Compare(psLastNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '%$%$" + Strings.Replace(psLastNameLike, "'", "''") + "%'";
			// This is a prefix match. For example, AB12 matches any registration number that
			// begins with AB12.
			if (string.Compare(psRegistrationNoLike, "") != 0)
				psSQL = psSQL + " AND   P.RegistrationNo LIKE '" + Strings.Replace(psRegistrationNoLike, "'", "''") + "%'";
			// When true, experts whose PostID is 0 are excluded. Rows with a NULL PostID also fail
			// the <> test in SQL.
			if (pbWithPostID)
				psSQL = psSQL + " AND P.PostID <> 0 ";

			// The sort column and direction are built the same way as in the other list queries.
			psSQL = psSQL + " Order by " + psSortOn + "  ";
			psSQL = psSQL + Convert.ToString(Interaction.IIf(pbSortOrder, "Asc", "DESC"));
			dsSet = clsDataAccessFunctions.GetData(psSQL).Tables[0];
			Expert oExpert = this;
			// As in the other list methods, this instance is loaded from the result before the
			// table is returned.
			Initialise_Expert(ref oExpert, dsSet);
			return dsSet;
		} catch (Exception ex) {
		} finally
{
			if (dsSet != null)
				dsSet.Dispose();
			dsSet = null;
		}
		return null;
	}

	/// <summary>
	/// Lists experts joined to their service rows, with optional bounds on RelievingDate. Unlike
	/// the other list methods, it does not load this instance, and it returns null on failure.
	/// </summary>
	public DataTable GetReleavingInfo(long plOrgID, string psExpertId = "", string psPersonClsSubClsID = "", string psName = "", string psShortName = "", string psDepartmentID = "", string psDesignationID = "", string psDeputationID = "", string psRoleID = "", string psOfficeID = "", string psSortOn = "P.Name", bool pbSortOrder = true, string psLoginName = "",
	int piCreatedOfficeId = -1, string psGPFSeriesId = "", string psGPFNumber = "", [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtReleavingDtFrom, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtReleavingDtTo)
	{
		// This function returns data from the Person, and Person$Expert tables depending on the criteria specified.
		// Added columns - "PostId" to "Get" query and 'PostId' and 'DesignationName','DesignationShortName' into Initialise_Expert

		DateTime dtDateBlank = new DateTime(1900, 1, 1);
		// Because Exp_ServiceDetails is a LEFT JOIN, an expert with several service rows appears
		// once per row, and one with none appears once with NULL ServiceId and RelievingDate.
		try {
			// Get Data
			string psSQL = "SELECT EX.ExpId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category,EX.DeputationID, P.LoginNm,P.Password,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, " + "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, P.ModifiedByClsID,P.ModifiedByID, P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, P.PermanentAddress, P.PermanentLocationId, " + "P.PermanentAddressPincode, P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, P.BloodGroup, P.Height, P.IdentificationMark, P.Qualification, P.VerificationCode, " + "P.IsMobileVerified, P.Initials,  P.IsApplicant , P.IsEmpaneled , P.ImageName , P.PublicKey, P.AadharNo,P.FirmID,P.RegTempNo,P.CouncilRegNum,  EX.GPFNumber, EX.Domicile, EX.LICPolicyNo, " + "EX.CasteId,RR.ReligionName,  EX.BirthLocationId,EX.Birthdate, P.LanguagesKnown," + " (P.Password),EX.GPFSeriesId, RG.GPFSeriesName " + ",ESD.ServiceId ,ESD.RelievingDate" + " , DESG.DesignationName,RL.LocationName" + " FROM Person$Expert EX" + " INNER JOIN Person P ON P.PersonId = EX.ExpId" + " LEFT OUTER JOIN Record$Religion RR ON RR.ReligionID = EX.CasteId" + " LEFT OUTER JOIN Record$GPFSeries RG ON RG.GPFSeriesID = EX.GPFSeriesId " + " LEFT OUTER JOIN Exp_ServiceDetails ESD ON EX.ExpId = ESD.ExpId"+ " LEFT OUTER JOIN Designation DESG ON P.DesignID = DESG.DesignationID "+" LEFT OUTER JOIN Record$Location RL ON P.OfficeID = RL.LocationID" + " WHERE(P.OrgID = " + Convert.ToString(plOrgID) + ")";
			// The remaining filters behave exactly as in GetExperts, including the combined class
			// and subclass argument split by GetSplit.
			if (string.Compare(psExpertId, "") != 0)
				psSQL = psSQL + " AND  EX.ExpId IN (" + psExpertId + ")";
			if (string.Compare(psPersonClsSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonClsID IN (" + clsFunctions.GetSplit(psPersonClsSubClsID, "L") + ")";
			if (string.Compare(psPersonClsSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonSubClsID IN (" + clsFunctions.GetSplit(psPersonClsSubClsID, "R") + ")";
			if (string.Compare(psName, "") != 0)
				psSQL = psSQL + " AND  P.Name IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psName)) + ")";
			if (string.Compare(psShortName, "") != 0)
				psSQL = psSQL + " AND  P.ShortName IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psShortName)) + ")";
			if (string.Compare(psDepartmentID, "") != 0)
				psSQL = psSQL + " AND  P.DeptID IN (" + psDepartmentID + ")";
			if (string.Compare(psDesignationID, "") != 0)
				psSQL = psSQL + " AND  P.DesignID IN (" + psDesignationID + ")";
			if (string.Compare(psDeputationID, "") != 0)
				psSQL = psSQL + " AND  EX.DeputationID IN (" + psDeputationID + ")";
			if (string.Compare(psRoleID, "") != 0)
				psSQL = psSQL + " AND  P.RoleID in (" + psRoleID + ") ";
			if (string.Compare(psOfficeID, "") != 0)
				psSQL = psSQL + " AND  P.OfficeID in (" + psOfficeID + ") ";
			if (string.Compare(psLoginName, "") != 0)
				psSQL = psSQL + " AND  P.LoginNm in (" + Convert.ToString(clsFunctions.GetQuote(psLoginName)) + ") ";

			if (piCreatedOfficeId != -1)
				psSQL = psSQL + " AND  P.CreatedOfficeId = " + Convert.ToString(piCreatedOfficeId) + " ";
			if (string.Compare(psGPFSeriesId, "") != 0)
				psSQL = psSQL + " AND  EX.GPFSeriesId IN (" + clsFunctions.GetQuoteForIn(psGPFSeriesId) + ") ";
			if (string.Compare(psGPFNumber, "") != 0)
				psSQL = psSQL + " AND  EX.GPFNumber IN (" + clsFunctions.GetQuoteForIn(psGPFNumber) + ") ";
			// A bound is applied only when the argument differs from 1 January 1900. Once either
			// bound applies, experts without a service row drop out, because a NULL RelievingDate
			// fails the comparison.
			if (DateTime.Compare(dtDateBlank, pdtReleavingDtFrom) != 0)
				psSQL = psSQL + " AND  ESD.RelievingDate >= (" + clsFunctions.GetQuote(pdtReleavingDtFrom) + ") ";
			// Both bounds are inclusive. For example, the range 1 Jan to 31 Mar keeps rows
			// relieved on either end date.
			if (DateTime.Compare(dtDateBlank, pdtReleavingDtTo) != 0)
				psSQL = psSQL + " AND  ESD.RelievingDate <= (" + clsFunctions.GetQuote(pdtReleavingDtTo) + ") ";
			psSQL = psSQL + " Order by " + psSortOn + "  ";
			psSQL = psSQL + Convert.ToString(Interaction.IIf(pbSortOrder, "Asc", "DESC"));
			// The table goes straight back to the caller; this instance is left unchanged.
			return clsDataAccessFunctions.GetData(psSQL).Tables[0];
		} catch (Exception ex) {
		} finally
{
		}
		return null;
	}

	/// <summary>
	/// Loads one expert by ExpId from the data source named in psDataSource and returns this
	/// instance, or null when the query throws.
	/// </summary>
	public object GetExpertByID(long plExpertID, string psDataSource = "DataSource")
	{
		// This function returns data from the Person and Person$Expert tables depending on the criteria specified.
		//**Added column 'PostName','DesignationShortName'

		DataTable dtbl = default(DataTable);
		try {
			// GetData
			string psSQL = "SELECT EX.ExpId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category,EX.DeputationID, P.LoginNm,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, " + "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, P.ModifiedByClsID,P.ModifiedByID, P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, P.PermanentAddress, P.PermanentLocationId, " + "P.PermanentAddressPincode, P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, P.BloodGroup, P.Height, P.IdentificationMark,P.Qualification," + " P.VerificationCode, P.IsMobileVerified, P.Initials,  P.IsApplicant , P.IsEmpaneled , P.ImageName , P.PublicKey, P.AadharNo,P.FirmID,P.RegTempNo,P.CouncilRegNum,  " + "EX.GPFNumber, EX.Domicile, EX.LICPolicyNo, EX.CasteId, Ex.Birthdate,Ex.BirthLocationId, P.LanguagesKnown," + " (P.Password) as Password,EX.GPFSeriesId,P.PostID,P.NamePrefix,EX.DateofJoining" + ", IsNull(D.DesignationName,'') DesignationName, IsNull(D.DesignationShortName,'') DesignationShortName, P.ValidUpTo  FROM Person$Expert EX" + " INNER JOIN Person P ON P.PersonId = EX.ExpId "+ " Left Outer Join Designation D on P.DesignID = D.DesignationId" + " WHERE(EX.ExpId = " + Convert.ToString(plExpertID) + ")";
			// psDataSource is passed as the fourth argument to GetData, with an empty string and
			// null for the two before it.
			dtbl = clsDataAccessFunctions.GetData(psSQL, "", null, psDataSource).Tables[0];
			// When no row matches, the instance is not reinitialised and is still returned. A
			// non-null result therefore does not mean the expert exists.
			if (dtbl.Rows.Count != 0) {
				Expert oExpert = this;
				Initialise_Expert(ref oExpert, dtbl);
			}

			// Return data this
			return this;

		} catch (Exception ex) {
		} finally
{
		}
		// Reached only after an exception, which is swallowed without logging or setting VErr.
		return null;
	}

	/// <summary>
	/// Loads into this instance the expert whose Person.PostID equals plPostID. Nothing is returned
	/// and no error is reported.
	/// </summary>
	public void GetExpertByPostID(long plPostID)
	{
		// Loads the expert holding the given post
		DataTable dtbl = default(DataTable);
		try {
			// There is no OrgID filter here, so a post id matching people in several organisations
			// returns all of them to Initialise_Expert.
			string psSQL = "SELECT EX.ExpId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category,EX.DeputationID, P.LoginNm,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, " + "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, P.ModifiedByClsID,P.ModifiedByID, P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, P.PermanentAddress, P.PermanentLocationId, " + "P.PermanentAddressPincode, P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, P.BloodGroup, P.Height, P.IdentificationMark,P.Qualification," + " P.VerificationCode, P.IsMobileVerified, P.Initials,  P.IsApplicant , P.IsEmpaneled , P.ImageName , P.PublicKey, P.AadharNo,P.FirmID,P.RegTempNo,P.CouncilRegNum, " + "EX.GPFNumber, EX.Domicile, EX.LICPolicyNo, EX.CasteId, Ex.Birthdate,Ex.BirthLocationId, P.LanguagesKnown," + " (P.Password) as Password,EX.GPFSeriesId, P.PostID,P.NamePrefix,EX.DateofJoining, P.ValidUpTo  FROM Person$Expert EX" + " INNER JOIN Person P ON P.PersonId = EX.ExpId" + " WHERE(p.PostID = " + Convert.ToString(plPostID) + ")";
			dtbl = clsDataAccessFunctions.GetData(psSQL).Tables[0];
			// With no matching row the instance keeps its previous values, so callers cannot tell
			// a missing post from an earlier load.
			if (dtbl.Rows.Count > 0) {
				Expert oExpert = this;
				Initialise_Expert(ref oExpert, dtbl);
			}
		} catch (Exception ex) {
		} finally
{
		}
	}

	/// <summary>
	/// Marks the holder of one post as the last assignee for a designation, and clears the flag for
	/// everyone else with that designation.
	/// </summary>
	public void UpdateLastAssignee(int piPostID, int piDesignationId)
	{
		string psSql = "";
		long lErrorNo = 0;
		try {
			// Both statements run as one batch, and their order matters. For designation 12 and
			// post 40, every person with DesignID 12 is first set to 0, then the person or people
			// with PostID 40 and DesignID 12 are set to 1. Reversing them would clear the new
			// flag.
			psSql = " UPDATE PERSON SET SiteVisitLastAssignee = 0 where DesignID=" + piDesignationId.ToString() + " UPDATE PERSON SET SiteVisitLastAssignee = 1 WHERE PostID=" + piPostID.ToString() + " AND DesignID=" + piDesignationId.ToString();
			// No transaction is opened here, so the batch runs under whatever transaction
			// ModVariables already holds, if any.
			clsDataAccessFunctions.UpdateData(psSql);
		} catch (Exception ex) {
			clsFunctions.ErrorLog(System.DateTime.Today, "Expert", "Expert", "UpdateLastAssignee", ex.Message);
			VErr = new VError();
			string sErrorMsg = Convert.ToString(ex.Message);
			// lErrorNo is never changed, so VErr always receives error number 0 and the message
			// GetErrorMessage returns for 0.
			VErr.SetErrorMsg(lErrorNo, ModVariables.GetErrorMessage(lErrorNo));
		} finally
{
		}
	}

	/// <summary>
	/// Saves this instance's expert fields and then its person fields in one transaction, keyed by
	/// ExpertID.
	/// </summary>
	public void UpdateExpert()
	{
		// This Function updates person
		bool bBeginTranCalled = false;

		try {
			string sSQL = "";
			// The flag from BeginTransaction reaches CommitTransaction or RollBackTransaction by
			// ref, as in CreateExpert.
			bBeginTranCalled = ModVariables.BeginTransaction();
			// The zero-to-NULL rule matches CreateExpert. For example, DeputaionID 0 writes
			// DeputationID = NULL, while the strings and dates go through GetQuote. An ExpertID
			// with no row updates nothing and raises no error here.
			sSQL = "UPDATE Person$Expert SET " + " GPFSeriesId = " + Convert.ToString(Interaction.IIf(Convert.ToDouble(GPFSeriesId) == 0, "NULL", System.Convert.ToString(GPFSeriesId))) + ", GPFNumber = " + Convert.ToString(clsFunctions.GetQuote(GPFNumber)) + ", Birthdate= " + Convert.ToString(clsFunctions.GetQuote(Birthdate)) + " , " + " BirthLocationId= " + Convert.ToString(Interaction.IIf(Convert.ToDouble(BirthLocationId) == 0, "NULL", System.Convert.ToString(BirthLocationId))) + ", " + " CasteId= " + Convert.ToString(Interaction.IIf(Convert.ToDouble(CasteId) == 0, "NULL", System.Convert.ToString(CasteId))) + ", DeputationID = " + Convert.ToString(Interaction.IIf(Convert.ToDouble(DeputaionID) == 0, "NULL", System.Convert.ToString(DeputaionID)))  + ", LICPolicyNo = " + Convert.ToString(clsFunctions.GetQuote(LICPolicyNumber)) + ", Domicile = " + Convert.ToString(clsFunctions.GetQuote(Domicile)) + ", DateofJoining = " + Convert.ToString(clsFunctions.GetQuote(DateofJoin)) + " WHERE ExpId = " + Convert.ToString(ExpertID) + " ";
			clsDataAccessFunctions.UpdateData(sSQL);
			// The expert row is written before UpdatePerson, and a failure in either rolls both
			// back.
			UpdatePerson();

			// Commit Transaction
			ModVariables.CommitTransaction(ref  bBeginTranCalled);
			return;
		} catch (Exception ex) {
			long nErrorNo = 0;
			string sError = null;

			clsFunctions.ErrorLog(DateAndTime.Today, "Expert", "Expert", "Create Expert", ex.Message);
			// RollBack Transaction
			ModVariables.RollBackTransaction(ref  bBeginTranCalled);

			VErr = new VError();

			// Unlike CreateExpert, the message is matched as received, without stripping quotes or
			// trimming.
			sError = ex.Message;

			// Because the text is not unquoted here, the post case below includes the quotes in
			// its label, while the foreign-key cases must match the bare message exactly.
			switch (sError) {
				case "FK_Person$Expert_Organisation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
					break;
				case "FK_Person$Expert_Person":
					nErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
					break;
				case "FK_Person$Expert_Deputation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
					break;
				case "FK_Person_Record$Location":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Record$Location_Created":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Department":
					nErrorNo = ModVariables.ERROR_NO_SUCH_DEPARTMENT_EXIST;
					break;
				case "FK_Person_Designation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_DESIGNATION_EXIST;
					break;
				case "FK_Person_Organisation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
					string sErrorMsg = ModVariables.GetErrorMessage(nErrorNo);

					break;
				case "ERROR_DUPLICATE_PERSONSHORTNAME":
					nErrorNo = ModVariables.ERROR_DUPLICATE_SHORTNAME;
					break;
				case "ERROR_DUPLICATE_PERSONNAME":
					nErrorNo = ModVariables.ERROR_DUPLICATE_NAME;
					break;
				case "FK_Person_Record$LocationMapping_CurrentAddressLocation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Record$LocationMapping_HomeTownLocation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person_Record$LocationMapping_PermanentAddressLocation":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person$Expert_Record$LocationMapping":
					nErrorNo = ModVariables.ERROR_NO_SUCH_LOCATION_EXIST;
					break;
				case "FK_Person$Expert_Record$Religion":
					nErrorNo = ModVariables.ERROR_NO_SUCH_RELIGION_EXIST;
					break;
				case "FK_Person_Role":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ROLE;
					break;
				case "FK_Person_Role_Mapping_Person$Expert":
					nErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
					break;
				case "FK_Person_Role_Mapping_Role":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ROLE;
					break;
				// Matches only a message that is exactly the quoted key text. It maps to the
				// update variant of the post-filled error, not the create variant.
				case "'Unique Key OrgId,PostID'":
					nErrorNo = ModVariables.ERROR_UPDATE_PERSON_POST_FILLED_WITH_EMPLOYEE;
					break;
				default:
					nErrorNo = ModVariables.ERROR_UNKNOWN;
					break;
			}
			// Failures are reported only through VErr, as in CreateExpert.
			VErr.SetErrorMsg(nErrorNo, ModVariables.GetErrorMessage(nErrorNo));
		} finally
{
		}
	}
	/// <summary>
	/// Deletes the expert's role mappings, expert row and person row in that order in one
	/// transaction, so child rows go before the Person row they reference.
	/// </summary>
	public void DeleteExpert()
	{
		// This Function Deletes Expert
		bool bBeginTranCalled = false;

		try {
			string sSQL = null;
			bBeginTranCalled = ModVariables.BeginTransaction();
			// Role mappings are removed first, because they reference the expert and would
			// otherwise block the next delete.
			sSQL = "DELETE FROM Person_Role_Mapping WHERE PersonId = " + Convert.ToString(ExpertID) + "";
			clsDataAccessFunctions.DeleteData(sSQL);
			// Rows in other tables that still reference the expert, such as service or exam
			// details, make this delete or DeletePerson fail, and the switch below reports which
			// reference blocked it.
			sSQL = "DELETE FROM Person$Expert WHERE ExpId = " + Convert.ToString(ExpertID) + "";
			clsDataAccessFunctions.DeleteData(sSQL);
			// Any failure up to here rolls back all three deletes together.
			DeletePerson();

			// Commit Transaction
			ModVariables.CommitTransaction(ref  bBeginTranCalled);
		} catch (Exception ex) {
			long nErrorNo = 0;
			string sError = null;

			// RollBack Transaction
			ModVariables.RollBackTransaction(ref  bBeginTranCalled);

			VErr = new VError();

			// The message is matched raw, as in UpdateExpert. Unlike CreateExpert, no ErrorLog
			// entry is written.
			sError = ex.Message;

			// Most cases map a blocking foreign key to a ERROR_REFERENCE_WITH_ number naming the
			// related data.
			switch (sError) {
				case "FK_Exp_AnnualReturns_Person$Expert":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_ANNUALRETURNS;
					break;
				case "FK_Person$Expert_Person":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_EXISTING_PERSON;
					break;
				case "FK_Exp_OfficePreferences_Person$Expert":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_OFFICEPREFERENCES;
					break;

				case "FK_Exp_VerificationDetails_Person$Expert":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_VERIFICATION_DETAILS;
					break;
				case "FK_Exp_ExamDetails_Person$Expert":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_EXAMDETAILS;
					break;
				case "FK_Exp_ServiceDetails_Person$Expert":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_SERVICEDETAILS;
					break;

				case "FK_Exp_PayScaleDetails_Person$Expert":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_PAYSCALEDETAILS;
					break;
				case "FK_Person_Qualification_Person":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_QUALIFICATION;
					break;
				case "FK_Person_FamilyDetails_Person":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_FAMILYDETAILS;
					break;
				case "FK_Location_InChargeDetails_Person":
					nErrorNo = ModVariables.ERROR_REFERENCE_WITH_LOCATIONINCHARGE;
					break;
				case "FK_Person_Role_Mapping_Person$Expert":
					nErrorNo = ModVariables.ERROR_NO_SUCH_PERSON_EXIST;
					break;
				case "FK_Person_Role_Mapping_Role":
					nErrorNo = ModVariables.ERROR_NO_SUCH_ROLE;
					break;

				// Unlisted messages, including an ExpertID that matches nothing if DeletePerson
				// raises for it, become ERROR_UNKNOWN.
				default:
					nErrorNo = ModVariables.ERROR_UNKNOWN;
					break;
			}
			string sErrorMsg = ModVariables.GetErrorMessage(nErrorNo);
			VErr.SetErrorMsg(nErrorNo, sErrorMsg);
		} finally
{
		}
	}


	/// <summary>
	/// Returns the role mappings of one person with role names, or null on failure.
	/// </summary>
	public DataTable GetExpertRoles(long plEmpID)
	{
		//This function gets roles for Employee

		try {
			// The inner join drops mappings whose RoleId has no Role row. The rows come back
			// ordered by RoleID ascending.
			string psSQL = " SELECT PRM.PersonRoleId,PRM.PersonId,PRM.RoleId,R.RoleName" + " FROM Person_Role_Mapping PRM " + " INNER JOIN Role R ON R.RoleId = PRM.RoleId " + " WHERE(PRM.PersonId = " + Convert.ToString(plEmpID) + ")";
			psSQL = psSQL + " Order by " + "PRM.RoleID" + " ASC ";

			return clsDataAccessFunctions.GetData(psSQL).Tables[0];
		} catch (Exception ex) {
		} finally
{
		}
		return null;
	}

	/// <summary>
	/// Lists people of one class and subclass with their roles, designation, office and GPF number.
	/// The defaults select the expert class and subclass.
	/// </summary>
	public DataTable GetRoleDetails(int piPersonClsID = CnstClsIDPerson, int piPersonSubClsId = (int)CnstSubClassIDExpert, string psSortOn = "LocationName,DsgOPT.OptLevel", bool pbSortAssending = true, string psDesinationID = "", string psOfficeID = "", bool pbChild = false, string piSrNo = "", string psName = "", bool pbStartWith = false, int piDepartmentID = 0)
	{
		// This function returns data from the tables depending on the criteria specified.
		DataSet dsSet = new DataSet();
		DataTable dsSet1 = default(DataTable);
		System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
		// NoOfCounts is the number of role mappings for the person, or 0 when there are none. A
		// person with three roles appears in three rows, each with NoOfCounts 3. A person with no
		// roles appears in one row with NULL role columns and a count of 0.
		sbSQL.Append("SELECT P.PersonId, P.Name,P.Status, R.RoleId, R.RoleName, R.ConsoleName ").Append(" , ISNULL((SELECT COUNT(PersonId) FROM Person_Role_Mapping PM1 WHERE ").Append(" PM1.PersonId = PM.PersonId GROUP BY PersonId),0) AS NoOfCounts,  ")
		.Append(" P.ShortName, ISNULL(Dsg.DesignationID,0) AS DesignationID, ").Append(" ISNULL(Dsg.DesignationName,'') AS DesignationName, ").Append(" ISNULL(Loc.LocationID,0) AS LocationID,ISNULL(Loc.LocationName,'') AS LocationName, ").Append(" ISNULL(PE.GPFNumber,'') AS GPFNumber ")
		.Append(" FROM Person P ").Append(" LEFT OUTER JOIN Person_Role_Mapping PM ").Append(" ON P.PersonId = PM.PersonId ").Append(" LEFT OUTER JOIN Role R ").Append(" ON PM.RoleId = R.RoleId ").Append(" LEFT OUTER JOIN Designation Dsg ")
		.Append(" ON P.DesignID = Dsg.DesignationID ").Append(" LEFT OUTER JOIN DesignationOPT DsgOPT ON DsgOPT.ID = Dsg.DesignationID " + " and DsgOPT.ID = DsgOPT.ParentID ").Append(" LEFT OUTER JOIN Record$Location Loc ").Append(" ON P.OfficeID = Loc.LocationID ").Append(" LEFT OUTER JOIN Person$Expert PE ")
		.Append(" ON PE.ExpId = P.PersonId ")
		.Append(Interaction.IIf(piDepartmentID > 0, "LEFT OUTER JOIN mst_postdept MstPost on MstPost.PostId=P.PostID ", ""));
		// The SQL is built outside the try, so an exception while building it, including one from
		// MkSortClause, reaches the caller instead of becoming null.
		sbSQL.Append(" WHERE PersonClsID = ").Append(Convert.ToString(piPersonClsID)).Append(" AND PersonSubClsID = ").Append(Convert.ToString(piPersonSubClsId));
		if (string.Compare(psDesinationID, "") != 0)
			sbSQL.Append(" And P.DesignID  in (" + psDesinationID + ")");
		// Without pbChild the office list is matched directly. With pbChild, offices whose
		// parentid equals psOfficeID are matched instead, so psOfficeID must then hold a single
		// id.
		if (!pbChild) {
			if (string.Compare(psOfficeID, "") != 0)
				sbSQL.Append(" And P.OfficeID  in (" + psOfficeID + ")");
		} else {
			if (string.Compare(psOfficeID, "") != 0)
				sbSQL.Append(" And P.OfficeID in( Select id from Record$Locationopt").Append(" Where parentid=" + psOfficeID + ")");
		}
		// When both a GPF number and a name are given, they are ORed inside one parenthesised
		// group. For example, 501 and Asha keep rows with GPFNumber 501 or with a name containing
		// Asha.
		if (string.Compare(piSrNo, "") != 0 && string.Compare(psName, "") != 0) {
			sbSQL.Append(" And (GPFNumber='" + Strings.Replace(piSrNo, "'", "''") + "'");
			if (pbStartWith)
				sbSQL.Append(" or replace(name,'$','') like '" + Strings.Replace(psName, "'", "''") + "%')");
			else {
				sbSQL.Append(" or replace(name,'$','') like '%" + Strings.Replace(psName, "'", "''") + "%')");
			}
		} else if (string.Compare(piSrNo, "") != 0) {
			// When only the GPF number is given, the match is exact, with its single quotes
			// doubled.
			sbSQL.Append(" And GPFNumber='" + Strings.Replace(piSrNo, "'", "''") + "'");
		} else if (string.Compare(psName, "") != 0) {
			// The '$' separators are removed before the LIKE test, so Asha Rao written as AshaRao
			// matches Asha$Rao. pbStartWith chooses a prefix match over a contains match.
			if (pbStartWith)
				sbSQL.Append(" And replace(name,'$','') like '" + Strings.Replace(psName, "'", "''") + "%'");
			else {
				sbSQL.Append(" And replace(name,'$','') like '%" + Strings.Replace(psName, "'", "''") + "%'");
			}
		}
		// This filter relies on the MstPost join added above under the same piDepartmentID > 0
		// test. The two must change together, or the alias is undefined.
		if (piDepartmentID > 0)
			sbSQL.Append(" And MstPost.DeptID=" + Convert.ToString(piDepartmentID));
		// MkSortClause builds the ORDER BY from psSortOn and the direction flag. The default sorts
		// by location name and then by DsgOPT.OptLevel.
		sbSQL.Append(clsFunctions.MkSortClause(psSortOn, pbSortAssending));
		// Only the query itself is guarded. On failure the method returns null.
		try {
			dsSet1 = clsDataAccessFunctions.GetData(sbSQL.ToString()).Tables[0];
			return dsSet1;
		} catch (Exception ex) {
		} finally
{
			dsSet1 = null;
			sbSQL = null;
		}
		return null;
	}
	#region  IDisposable Support

	/// <summary>
	/// Only suppresses finalisation. Nothing is released here, so calling it has no effect on
	/// database state or on this instance's values.
	/// </summary>
	public void Dispose()
	{
		GC.SuppressFinalize(this);
	}
	#endregion
	#region Validaion
	/// <summary>
	/// Returns true when the login name is free. It returns false when the name is taken, and also
	/// false when the query fails.
	/// </summary>
	public static bool ChkLoginName(int IPersonId, string lLogInName)
	{
		//validate login name
		bool bLogInData = false;
		string sSql = "";

		try {
			// A negative id means a new person, so every person is checked. For an existing
			// person, the person's own row is excluded, letting them keep their current name.
			if (IPersonId < 0) {
				sSql = "SELECT PersonId,LoginNm FROM " + clsDataAccessFunctions.DBUser + "Person WHERE(LoginNm LIKE  '" + Strings.Replace(lLogInName, "'", "''") + "' )";
			} else {
				// LIKE is used without added wildcards, so a plain name must match whole. Any % or
				// _ inside the name still act as patterns. Single quotes are doubled.
				sSql = "SELECT PersonId,LoginNm FROM " + clsDataAccessFunctions.DBUser + "Person WHERE(PersonId != " + Convert.ToString(IPersonId) + " AND LoginNm LIKE  '" + Strings.Replace(lLogInName, "'", "''") + "' )";
			}
			DataTable dtLogin = clsDataAccessFunctions.GetData(sSql).Tables[0];
			// Any matching row, even one, means the name is already in use.
			if (dtLogin.Rows.Count != 0) {
				//User name exists in the system
				bLogInData = false;
			} else {
				//User name doesn't exist
				bLogInData = true;
			}
			return bLogInData;
		} catch (Exception ex) {
			clsFunctions.ErrorLog(System.DateTime.Now, "HRMS", "Expert", "ChkLoginName", ex.Message);
		} finally
{
		}
		// Reached only after an exception has been logged; the failure reads the same as a taken
		// name.
		return false;
	}

	/// <summary>
	/// Returns true when any Person$Expert row already has this GPF number, and false when none
	/// does or when the query fails.
	/// </summary>
	public static bool ChkDuplicateGPFNo(int nSRNo)
	{
		//This function is used to check the duplicate GPF No
		//It checks the record whether the GPFNo number is used or not, if any recod is found on giving perticular GPF No
		//then it will return true if record not found and GPFNo is OK then returns false

		bool bChkDuplicate = false;
		DataTable dtSet = default(DataTable);
		string sSql = "";
		dtSet = null;
		try {
			//*****************************************  Check for Duplicate record ***************************
			//This is to check the duplicate entry of Expert, if duplicate entry is found -
			// then return back with a specified message
			sSql = "SELECT GPFNumber FROM Person$Expert " + "WHERE GPFNumber = " + Convert.ToString(nSRNo);
			// The number is inserted unquoted, so the comparison is numeric text. For example, 501
			// becomes WHERE GPFNumber = 501.
			dtSet = clsDataAccessFunctions.GetData(sSql).Tables[0];

			//if any of the record found returns true
			if (dtSet.Rows.Count > 0) {
				// A single match is enough to report a duplicate; the count itself is not
				// returned.
				bChkDuplicate = true;
			} else {
				bChkDuplicate = false;
			}
			return bChkDuplicate;
		} catch (Exception ex) {

		} finally
{
			if (dtSet != null)
				dtSet.Dispose();
			dtSet = null;
		}
		// An exception also yields false, the same as "no duplicate", so callers cannot tell the
		// two apart.
		return false;
	}
	/// <summary>
	/// Like GetExperts but with separate class and subclass lists, rate-card and residence-phone
	/// columns, and a choice between prefix and exact registration-number matching. Returns null on
	/// failure.
	/// </summary>
	public DataTable GetExpertDetails(long plOrgID, string psExpertId = "", string psPersonClsID = "", string psPersonSubClsID = "", string psName = "", string psShortName = "", string psDepartmentID = "", string psDesignationID = "", string psDeputationID = "", string psRoleID = "", string psOfficeID = "", string psSortOn = "P.Name", bool pbSortOrder = true, string psLoginName = "",
	int piCreatedOfficeId = -1, string psGPFSeriesId = "", string psGPFNumber = "", string psDesginationNames = "", string psPostID = "", string psFirstNameLike = "", string psMiddleNameLike = "", string psLastNameLike = "", string psRegistrationNoLike = "", bool pbWithPostID = false, string psStatus = "", bool pbRegNoLike = true)
	{
		//This function returns data from the Person, and Person$Expert tables depending on the criteria specified.
		//**Added Column  - 'DateOfJoining', 'PostName', 'DesignationShortName' on 14/07/2010
		//**Added Column  - 'DepartmentName' on 19/07/2010

		DataTable dsSet = default(DataTable);
		try {
			// Get Data
			string psSQL = "SELECT EX.ExpId,P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category,EX.DeputationID, P.LoginNm,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, "
			+ "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, P.ModifiedByClsID,P.ModifiedByID, P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, P.PermanentAddress, P.PermanentLocationId, " + "P.PermanentAddressPincode, P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, P.BloodGroup, P.Height, P.IdentificationMark, P.Qualification, P.VerificationCode, " + "P.IsMobileVerified, P.Initials, P.AadharNo,P.FirmID,P.RegTempNo,P.CouncilRegNum,  EX.GPFNumber, EX.Domicile, EX.LICPolicyNo, EX.CasteId,RR.ReligionName,  EX.BirthLocationId,EX.Birthdate, P.LanguagesKnown," + " (P.Password) as Password,EX.GPFSeriesId, RG.GPFSeriesName, DESG.DesignationName,RL.LocationName, P.PostID,P.NamePrefix,EX.DateofJoining, isNULL(Post.PostName,'') as PostName, IsNull(DESG.DesignationShortName,'') DesignationShortName" + " ,isnull(DP.DeptName,'') as DepartmentName,P.ValidUpTo " + ", RC.Rate, RC.ValidFrom as RateValidFrom, RC.ValidTo as RateValidTo" + " , P.ResPhone " + "  FROM Person$Expert EX" + " INNER JOIN Person P ON P.PersonId = EX.ExpId" + " LEFT OUTER JOIN Mst_Post Post ON Post.ID = P.PostId" + " LEFT OUTER JOIN Record$Religion RR ON RR.ReligionID = EX.CasteId" + " LEFT OUTER JOIN Record$GPFSeries RG ON RG.GPFSeriesID = EX.GPFSeriesId " + " LEFT OUTER JOIN Designation DESG ON P.DesignID = DESG.DesignationID"+ " LEFT OUTER JOIN Record$Location RL ON P.OfficeID = RL.LocationID" + " LEFT OUTER JOIN Department DP ON DP.DeptID = P.DeptID" +  " LEFT OUTER JOIN Person_RateCard RC ON RC.PersonId = P.PersonId " + " WHERE(P.OrgID = " + Convert.ToString(plOrgID) + ")";
			// The LEFT JOIN to Person_RateCard returns one row per rate card, so an expert with
			// two rate cards appears twice in the table given to Initialise_Expert.
			if (string.Compare(psExpertId, "") != 0)
				psSQL = psSQL + " AND  EX.ExpId IN (" + psExpertId + ")";
			// Class and subclass ids come as two separate lists inserted as given, instead of one
			// combined argument split by GetSplit.
			if (string.Compare(psPersonClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonClsID IN (" + psPersonClsID + ")";
			if (string.Compare(psPersonSubClsID, "") != 0)
				psSQL = psSQL + " AND  P.PersonSubClsID IN (" + psPersonSubClsID + ")";
			if (string.Compare(psName, "") != 0)
				psSQL = psSQL + " AND  P.Name IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psName)) + ")";
			if (string.Compare(psShortName, "") != 0)
				psSQL = psSQL + " AND  P.ShortName IN (" + Convert.ToString(clsFunctions.GetQuoteForIn(psShortName)) + ")";
			if (string.Compare(psDepartmentID, "") != 0)
				psSQL = psSQL + " AND  P.DeptID IN (" + psDepartmentID + ")";
			if (string.Compare(psDesignationID, "") != 0)
				psSQL = psSQL + " AND  P.DesignID IN (" + psDesignationID + ")";
			if (string.Compare(psDeputationID, "") != 0)
				psSQL = psSQL + " AND  EX.DeputationID IN (" + psDeputationID + ")";
			if (string.Compare(psRoleID, "") != 0)
				psSQL = psSQL + " AND  P.RoleID in (" + psRoleID + ") ";
			if (string.Compare(psOfficeID, "") != 0)
				psSQL = psSQL + " AND  P.OfficeID in (" + psOfficeID + ") ";
			if (string.Compare(psLoginName, "") != 0)
				psSQL = psSQL + " AND  P.LoginNm in (" + Convert.ToString(clsFunctions.GetQuote(psLoginName)) + ") ";

			if (piCreatedOfficeId != -1)
				psSQL = psSQL + " AND  P.CreatedOfficeId = " + Convert.ToString(piCreatedOfficeId) + " ";
			if (string.Compare(psGPFSeriesId, "") != 0)
				psSQL = psSQL + " AND  EX.GPFSeriesId IN (" + clsFunctions.GetQuoteForIn(psGPFSeriesId) + ") ";
			if (string.Compare(psGPFNumber, "") != 0)
				psSQL = psSQL + " AND  EX.GPFNumber IN (" + clsFunctions.GetQuoteForIn(psGPFNumber) + ") ";
			if (string.Compare(psDesginationNames, "") != 0)
				psSQL = psSQL + " AND  DESG.DesignationName IN (" + clsFunctions.GetQuoteForIn(psDesginationNames) + ") ";
			if (string.Compare(psPostID, "") != 0)
				psSQL = psSQL + " AND  P.PostID IN (" + psPostID + ") ";

			if (string.Compare(Strings.Trim(psStatus), "") != 0)
				psSQL = psSQL + " AND  P.Status IN (" + psStatus + ")";

			//For Like Criteria
			if (string.Compare(psFirstNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '" + Strings.Replace(psFirstNameLike, "'", "''") + "%'";
			if (string.Compare(psMiddleNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '%$" + Strings.Replace(psMiddleNameLike, "'", "''") + "%'";
			if (string.Compare(psLastNameLike, "") != 0)
				psSQL = psSQL + " AND   P.Name LIKE '%$%$" + Strings.Replace(psLastNameLike, "'", "''") + "%'";
			// With pbRegNoLike true, the registration number is a prefix match. For example, AB12
			// finds AB123.
			if (pbRegNoLike) {
				if (string.Compare(psRegistrationNoLike, "") != 0)
					psSQL = psSQL + " AND   P.RegistrationNo LIKE '" + Strings.Replace(psRegistrationNoLike, "'", "''") + "%'";
			} else {
				// With pbRegNoLike false, only an exact registration number matches. For example,
				// AB12 finds only AB12.
				if (string.Compare(psRegistrationNoLike, "") != 0)
					psSQL = psSQL + " AND   P.RegistrationNo ='" + Strings.Replace(psRegistrationNoLike, "'", "''") + "'";
			}
			if (pbWithPostID)
				psSQL = psSQL + " AND P.PostID <> 0 ";

			psSQL = psSQL + " Order by " + psSortOn + "  ";
			psSQL = psSQL + Convert.ToString(Interaction.IIf(pbSortOrder, "Asc", "DESC"));
			dsSet = clsDataAccessFunctions.GetData(psSQL).Tables[0];
			Expert oExpert = this;
			Initialise_Expert(ref oExpert, dsSet);
			return dsSet;
		} catch (Exception ex) {
		} finally
{
			if (dsSet != null)
				dsSet.Dispose();
			dsSet = null;
		}
		return null;
	}
	#endregion
} // class
} // namespace
