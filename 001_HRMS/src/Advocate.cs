/*
 * Stores, loads, updates and deletes advocate records, each being a Person row joined to a
 * Person$Advocate row on PersonId = AdvId. Create, update and delete run their SQL between
 * ModVariables.BeginTransaction and CommitTransaction, with the Person base-class call in the same
 * transaction. They throw nothing to the caller: any failure is rolled back and recorded in VErr,
 * with an error id chosen from the exception message. The readers build one SELECT over both
 * tables; GetAdvocates returns the raw DataTable, and GetAdvocateByID turns the first row into a
 * new Advocate through Initialise_Advocate.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Text;
using System.Data;
using System.Runtime.CompilerServices;
using CoUtility;

using RALNETEC.DataAccess;
namespace HRMS
{
	
	/// <summary>
	/// An advocate is a Person with extra columns (tehsil, affiliated court, created office,
	/// government prosecutor flag) kept in Person$Advocate under the same id.
	/// </summary>
	public class Advocate : Person, IDisposable
	{
		
		/// <summary>
		/// Written to ClassID by the constructor, so every new Advocate starts with this person
		/// class until Initialise_Advocate overwrites it from a loaded row.
		/// </summary>
		private const int CnstClsIDPerson = 5;
		
		private const long CnstSubClassIDAdvocate = 5;
		
		private int _miAdvID;
		
		private string _msTehsil;
		
		private int _miCreatedOfficeID;
		
		private string _msAffiliatedtoCourt;
		
		//Implement error handling
		public VError VErr = null;
		/// <summary>
		/// Saved as 1 or 0 in the GovtProsecutor column, and read back as true for any stored value
		/// greater than 0.
		/// </summary>
		private bool mbGovtProsecutor = false;
		
		/// <summary>
		/// ClassID and SubClassID set here are the values CreatePerson sees for a new advocate;
		/// loading from the database replaces both with the stored ones.
		/// </summary>
		public Advocate()
		{
			//Assign Classification for Person
			ClassID = CnstClsIDPerson;
			SubClassID = PersonType.Advocate;
		}
		
		
		public int AdvocateID
		{
			get
			{
				return _miAdvID;
			}
			set
			{
				_miAdvID = value;
			}
		}
		
		
		public string Tehsil
		{
			get
			{
				return _msTehsil;
			}
			set
			{
				_msTehsil = value;
			}
		}
		
		public string AffiliatedtoCourt
		{
			get
			{
				return _msAffiliatedtoCourt;
			}
			set
			{
				_msAffiliatedtoCourt = value;
			}
		}
		
		
		
		public bool IsGovtProsecutor
		{
			get
			{
				return mbGovtProsecutor;
			}
			set
			{
				mbGovtProsecutor = value;
			}
		}
		
		
		//This Function Creates the new Advocate record
		public void CreateAdvocate()
		{
			// Holds what BeginTransaction returned and is passed by reference to both commit and
			// rollback, so the two calls act on the same flag.
			bool lbStartedTrans = false;
			
			try
			{
				lbStartedTrans = ModVariables.BeginTransaction();
				// Start Transac Processing
				
				//Create Person
				this.CreatePerson();
				
				// IsGovtProsecutor becomes 1 or 0 and the text fields go through GetQuote;
				// CreatedOfficeID and OrgId come from the instance as set before the call.
				string lsSql = "INSERT INTO Person$Advocate" + "(AdvID,CreatedOfficeID,Tehsil," + "AffiliatedtoCourt," + "OrgId, GovtProsecutor)" + " VALUES (" + this.LeafID + "," + this.CreatedOfficeID + "," + clsFunctions.GetQuote(Tehsil, false) + "," + clsFunctions.GetQuote(AffiliatedtoCourt, false) + "," + this.OrgId + ",  " + Interaction.IIf(this.IsGovtProsecutor, 1, 0) + " )";
				
				clsDataAccessFunctions.AddData(lsSql, "Person$Advocate");
				
				ModVariables.CommitTransaction(ref lbStartedTrans);
				//Commit Transaction
				return ;
			}
			catch( Exception ex)
			{
				
				// Every failure is logged with today's date before rollback, so a log entry exists
				// even when the mapping below yields only the generic SQL error.
				clsFunctions.ErrorLog(DateAndTime.Today, "Advocate", "Advocate", "Create Advocate", (ex.Message));
				
				ModVariables.RollBackTransaction(ref lbStartedTrans);
				
				//Create error message
				VErr = new VError();
				long lClsidNo = 0;
				string sErrorMste;
				// The exception message is matched exactly against constraint and error names, so
				// a driver message with any extra text around the name falls through to the
				// default branch.
				switch(ex.Message)
				{
					case "FK_Person$Advocate_Person" : 
						lClsidNo = (long) ENErrorMst.ReferenceExistMessageID;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "FK_Person_Organisation" : 
						lClsidNo = (long) ENErrorMst.ReferenceOrganisation;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "FK_Person$Advocate_Organisation" : 
						lClsidNo = (long) ENErrorMst.ReferenceOrganisation;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "ERROR_DUPLICATE_PERSONSHORTNAME" : 
						lClsidNo = (long) ENErrorMst.NameDuplicate;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "ERROR_DUPLICATE_PERSONNAME" : 
						lClsidNo = (long) ENErrorMst.DuplicateName;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					default:
						// A binary, case-sensitive comparison: only the exact text "Login Name
						// <LoginNm> already exists" gets the duplicate-name id, and its message is
						// built here rather than fetched by id.
						if (StringType.StrCmp(ex.Message, "Login Name " + this.LoginNm + " already exists", false) == 0)
						{
							lClsidNo = (long) ENErrorMst.DuplicateName;
							sErrorMste = "Login Name " + this.LoginNm + "  already Exist";
						}
						else
						{
							lClsidNo = (long) ENErrorMst.SQLError;
							sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						}
						break;
				}
				
				this.VErr.SetErrorMsg(lClsidNo, sErrorMste);
				
			}
			finally
			{
			}
		}
		
		
		//This Function Returns Advocates
		public System.Data.DataTable GetAdvocates(long plOrgID, string psAdvocateId = "", string psPersonClsSubClsID = "", string psName = "", string psShortName = "", string psDepartmentID = "", string psDesignationID = "", string psRoleID = "", string psOfficeID = "", string psSortOn = "P.Name", bool pbSortOrder = true, string psLoginName = "", int piCreatedOfficeId = -1)
		{
			try
			{
				// Person and Person$Advocate are inner-joined, so a Person row without an advocate
				// row, or the reverse, is never returned; OrgID is always filtered.
				string lsSql = "SELECT Adv.AdvId,Adv.Tehsil,Adv.CreatedOfficeID,Adv.AffiliatedtoCourt," + "P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category, " + "P.LoginNm,P.Password,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, " + "P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, " + "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, " + "P.ModifiedByClsID,P.ModifiedByID, " + "P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, " + "P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, " + "P.PermanentAddress, P.PermanentLocationId, P.PermanentAddressPincode, " + "P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, " + "P.BloodGroup, P.Height, P.IdentificationMark, P.LanguagesKnown,dbo.fndecrypt(P.Password), Adv.GovtProsecutor  " + "FROM Person$Advocate Adv " + "INNER JOIN Person P ON P.PersonId = Adv.AdvId " + "WHERE(P.OrgID = " + plOrgID + ")";
				
				
				// Each optional filter is added only when its argument is non-empty, so with all
				// defaults the query returns every advocate of the organisation.
				if (StringType.StrCmp(psAdvocateId, "", false) != 0)
					lsSql += " AND  Adv.AdvId IN (" + GetSafeIdList(psAdvocateId) + ")";
				// The same argument feeds both the class and the subclass filter, split by
				// GetSplit with "L" and with "R" on ','.
				if (StringType.StrCmp(psPersonClsSubClsID, "", false) != 0)
					lsSql += " AND  P.PersonClsID IN (" + GetSafeIdList(clsFunctions.GetSplit(psPersonClsSubClsID, "L", ",")) + ")";
				if (StringType.StrCmp(psPersonClsSubClsID, "", false) != 0)
					lsSql += " AND  P.PersonSubClsID IN (" + GetSafeIdList(clsFunctions.GetSplit(psPersonClsSubClsID, "R", ",")) + ")";
				// Names and short names go through GetQuoteForIn and not GetSafeIdList, since they
				// are text rather than numeric ids.
				if (StringType.StrCmp(psName, "", false) != 0)
					lsSql += " AND  P.Name IN (" + clsFunctions.GetQuoteForIn(psName) + ")";
				if (StringType.StrCmp(psShortName, "", false) != 0)
					lsSql += " AND  P.ShortName IN (" + clsFunctions.GetQuoteForIn(psShortName) + ")";
				if (StringType.StrCmp(psDepartmentID, "", false) != 0)
					lsSql += " AND  P.DeptID IN (" + GetSafeIdList(psDepartmentID) + ")";
				if (StringType.StrCmp(psDesignationID, "", false) != 0)
					lsSql += " AND  P.DesignID IN (" + GetSafeIdList(psDesignationID) + ")";
				if (StringType.StrCmp(psRoleID, "", false) != 0)
					lsSql += " AND  P.RoleID in (" + GetSafeIdList(psRoleID) + ") ";
				if (StringType.StrCmp(psOfficeID, "", false) != 0)
					lsSql += " AND  P.OfficeID in (" + GetSafeIdList(psOfficeID) + ") ";
				if (StringType.StrCmp(psLoginName, "", false) != 0)
					lsSql += " AND  P.LoginNm in (" + clsFunctions.GetQuote(psLoginName, false) + ") ";
				// -1 is the marker for no created-office filter; any other value, 0 included, is
				// compared exactly.
				if (piCreatedOfficeId != -1)
					lsSql += " AND  P.CreatedOfficeId = " + piCreatedOfficeId + " ";
				
				//To sort on column given in the query
				lsSql = lsSql + " Order by " + GetSafeSortColumn(psSortOn) + "  ";
				
				// true gives "Asc" and false "DESC"; this is appended after the column text, so
				// psSortOn holding its own direction would give two.
				lsSql = lsSql + Interaction.IIf(pbSortOrder == true, "Asc", "DESC");
				
				return clsDataAccessFunctions.GetData(lsSql).Tables[0];
			}
			catch( Exception)
			{
			}
			finally
			{
			}
			// Reached only when the try block throws, so any query or connection error turns into
			// a null return with nothing logged.
			return default(System.Data.DataTable);
		}
		
		
		//This Function Returns Advocate information on ID
		public object GetAdvocateByID(long plAdvocateID)
		{
			
			try
			{
				Advocate lyAdvocate = null;
				
				string lsSql = "SELECT Adv.AdvId,Adv.Tehsil,Adv.CreatedOfficeID,Adv.AffiliatedtoCourt," + "P.PersonClsID,P.PersonSubClsID,P.PersonId, P.IdCrDt,P.Name,P.ShortName,P.Address,P.City,P.State,P.Zip,P.Email,P.Phone,P.Fax, " + "P.Mobile,P.Description,P.DeptID,P.DesignID,P.Category, " + "P.LoginNm,P.Password,P.OrgID,P.OfficeID, " + "P.RegistrationNo,P.RegistrationDate,P.RegistrationYear, " + "P.Amount,P.RoleID,P.CreatedOn,P.ModifiedOn, " + "P.CreatedOfficeID,  P.CreatedByClsID,P.CreatedByID, " + "P.ModifiedByClsID,P.ModifiedByID, " + "P.Status,P.Gender,P.MaritalStatus,P.FatherName, " + "P.MotherName, P.HomeTownDeclarationDate,P.HomeTownLocationId, " + "P.Mothertongue,P.Nationality,P.ReleigionId,P.PANNumber, " + "P.PermanentAddress, P.PermanentLocationId, P.PermanentAddressPincode, " + "P.CurrentAddress, P.CurrentAddressLocationId, P.CurrentAddressPinCode, " + "P.BloodGroup, P.Height, P.IdentificationMark, P.LanguagesKnown,dbo.fndecrypt(P.Password), Adv.GovtProsecutor " + "FROM Person$Advocate Adv " + "INNER JOIN Person P ON P.PersonId = Adv.AdvId " + "WHERE(Adv.AdvID = " + plAdvocateID + ")";
				
				
				
				// The query filters on the key, so at most one row is expected;
				// Initialise_Advocate reads only the first row.
				DataTable ldtbAdvocate = clsDataAccessFunctions.GetData(lsSql).Tables[0];
				
				if (ldtbAdvocate.Rows.Count != 0)
				{
					//Initialise
					lyAdvocate = new Advocate();
					// A fresh instance is filled and returned; the instance this method is called
					// on is left unchanged.
					Initialise_Advocate(ref lyAdvocate, ldtbAdvocate);
				}
				
				// null when no row matches; the same null is returned when the query or
				// Initialise_Advocate throws, so callers cannot tell the two apart.
				return lyAdvocate;
			}
			catch( Exception)
			{
			}
			finally
			{
			}
			return default(object);
		}
		
		//This Function Update existing Advocates
		public void UpdateAdvocate()
		{
			bool lbStartedTrans = false;
			try
			{
				
				lbStartedTrans = ModVariables.BeginTransaction();
				
				// Keyed by AdvocateID, not LeafID, so that property must be set before calling;
				// CreatedOfficeID is not part of the update and keeps its stored value.
				string lsSql = "UPDATE Person$Advocate SET Tehsil = " + clsFunctions.GetQuote(Tehsil, false) + ",  AffiliatedtoCourt = " + clsFunctions.GetQuote(AffiliatedtoCourt, false) + ",  OrgId = " + OrgId + ",  GovtProsecutor = " + Interaction.IIf(this.IsGovtProsecutor, 1, 0) + " WHERE AdvID = " + this.AdvocateID + " ";
				
				clsDataAccessFunctions.UpdateData(lsSql);
				
				//Update Person
				UpdatePerson();
				
				ModVariables.CommitTransaction(ref lbStartedTrans);
				
				return ;
			}
			catch( Exception ex)
			{
				ModVariables.RollBackTransaction(ref lbStartedTrans);
				
				VErr = new VError();
				
				string sErrorMste;
				long lClsidNo;
				
				switch(ex.Message)
				{
					case "FK_Person$Advocate_Person" : 
						lClsidNo = (long) ENErrorMst.ReferenceExistMessageID;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "FK_Person_Organisation" : 
						lClsidNo = (long) ENErrorMst.ReferenceOrganisation;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "FK_Person$Advocate_Organisation" : 
						lClsidNo = (long) ENErrorMst.ReferenceOrganisation;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "ERROR_DUPLICATE_PERSONSHORTNAME" : 
						lClsidNo = (long) ENErrorMst.NameDuplicate;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					case "ERROR_DUPLICATE_PERSONNAME" : 
						lClsidNo = (long) ENErrorMst.DuplicateName;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
					// Unlike CreateAdvocate, there is no login-name check here: every unmatched
					// message becomes the generic SQL error.
					default:
						lClsidNo = (long) ENErrorMst.SQLError;
						sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
						break;
				}
				
				this.VErr.SetErrorMsg(lClsidNo, sErrorMste);
			}
			finally
			{
			}
		}
		
		//This Function Deletes existing Advocates
		public void DeleteAdvocate()
		{
			bool lbStartedTrans = false;
			
			try
			{
				lbStartedTrans = ModVariables.BeginTransaction();
				//Check references before deleting in Person$Advocate
				CheckReference("C_CourtDetails", "PetitionerId");
				CheckReference("C_CourtDetails", "RespondentId");
				string lsSql = "DELETE FROM Person$Advocate WHERE AdvID = " + this.AdvocateID + "";
				
				// The advocate row is deleted before the Person row it refers to, so the Person
				// delete is not blocked by that reference.
				clsDataAccessFunctions.DeleteData(lsSql);
				
				DeletePerson();
				
				ModVariables.CommitTransaction(ref lbStartedTrans);
				
				return ;
			}
			catch( Exception ex)
			{
				ModVariables.RollBackTransaction(ref lbStartedTrans);
				
				VErr = new VError();
				
				string sErrorMste;
				long lClsidNo;
				
				switch(ex.Message)
				{
					case "FK_Advocate_Person" : 
						lClsidNo = (long) ENErrorMst.ReferenceExistMessageID;
						break;
					default:
						// This string is exactly what CheckReference throws for C_CourtDetails, so
						// a court-case reference maps to the reffered id and not to the SQL error.
						if (StringType.StrCmp(ex.Message, "Reffered With Courts Case", false) == 0)
						{
							lClsidNo = (long) ENErrorMst.reffered;
						}
						else
						{
							lClsidNo = (long) ENErrorMst.SQLError;
						}
						break;
				}
				
				// Unlike create and update, the message text is always looked up from the chosen
				// id, after the switch.
				sErrorMste = ModVariables.GetErrorMessage(lClsidNo);
				
				VErr.SetErrorMsg(lClsidNo, sErrorMste);
			}
			finally
			{
			}
		}
		
		//This Procedure initialises the Advocate from the given data row
		private void Initialise_Advocate(ref Advocate pyAdvocate, System.Data.DataTable pdtAdvocate)
		{
			// Only used near the end to decrypt the stored password.
			Security loSecurity = new Security();
			
			try
			{
				pyAdvocate.Tehsil = StringType.FromObject(pdtAdvocate.Rows[0]["Tehsil"]);
				pyAdvocate.CreatedOfficeID = IntegerType.FromObject(pdtAdvocate.Rows[0]["CreatedOfficeID"]);
				pyAdvocate.AffiliatedtoCourt = StringType.FromObject(pdtAdvocate.Rows[0]["AffiliatedtoCourt"]);
				
				// ClassID and SubClassID come from the row, replacing what the constructor
				// assigned.
				pyAdvocate.ClassID = ByteType.FromObject(pdtAdvocate.Rows[0]["PersonClsID"]);
				pyAdvocate.SubClassID = (Person.PersonType) IntegerType.FromObject(pdtAdvocate.Rows[0]["PersonSubClsID"]);
				pyAdvocate.CreationDate = DateType.FromObject(pdtAdvocate.Rows[0]["IdCrDt"]);
				pyAdvocate.Name = StringType.FromObject(pdtAdvocate.Rows[0]["Name"]);
				pyAdvocate.ShortName = StringType.FromObject(pdtAdvocate.Rows[0]["ShortName"]);
				pyAdvocate.Address = StringType.FromObject(pdtAdvocate.Rows[0]["Address"]);
				pyAdvocate.City = StringType.FromObject(pdtAdvocate.Rows[0]["City"]);
				pyAdvocate.State = StringType.FromObject(pdtAdvocate.Rows[0]["State"]);
				pyAdvocate.Zip = StringType.FromObject(pdtAdvocate.Rows[0]["Zip"]);
				pyAdvocate.Email = StringType.FromObject(pdtAdvocate.Rows[0]["Email"]);
				pyAdvocate.Phone = StringType.FromObject(pdtAdvocate.Rows[0]["Phone"]);
				pyAdvocate.Fax = StringType.FromObject(pdtAdvocate.Rows[0]["Fax"]);
				pyAdvocate.Mobile = StringType.FromObject(pdtAdvocate.Rows[0]["Mobile"]);
				pyAdvocate.Description = StringType.FromObject(pdtAdvocate.Rows[0]["Description"]);
				
				// DesignID, HomeTownLocationId, ReleigionId, PermanentLocationId,
				// CurrentAddressLocationId, OfficeID and RoleID are the only columns tested for
				// DBNull here; each becomes 0 when the column is null.
				pyAdvocate.DesignationID = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["DesignID"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["DesignID"]))));
				pyAdvocate.Category = StringType.FromObject(pdtAdvocate.Rows[0]["Category"]);
				
				pyAdvocate.LoginNm = StringType.FromObject(pdtAdvocate.Rows[0]["LoginNm"]);
				// This raw value is replaced further down by the decrypted password, so the later
				// assignment is the one that stands.
				pyAdvocate.Password = StringType.FromObject(pdtAdvocate.Rows[0]["Password"]);
				
				pyAdvocate.RegistrationYear = StringType.FromObject(pdtAdvocate.Rows[0]["RegistrationYear"]);
				pyAdvocate.RegistrationNo = StringType.FromObject(pdtAdvocate.Rows[0]["RegistrationNo"]);
				pyAdvocate.RegistrationDate = DateType.FromObject(pdtAdvocate.Rows[0]["RegistrationDate"]);
				pyAdvocate.Amount = StringType.FromObject(pdtAdvocate.Rows[0]["Amount"]);
				
				pyAdvocate.CreatedOn = DateType.FromObject(pdtAdvocate.Rows[0]["CreatedOn"]);
				pyAdvocate.ModifiedOn = DateType.FromObject(pdtAdvocate.Rows[0]["ModifiedOn"]);
				
				pyAdvocate.CreatedByClsID = ByteType.FromObject(pdtAdvocate.Rows[0]["CreatedByClsID"]);
				pyAdvocate.CreatedByID = IntegerType.FromObject(pdtAdvocate.Rows[0]["CreatedByID"]);
				pyAdvocate.ModifiedByClsID = ByteType.FromObject(pdtAdvocate.Rows[0]["ModifiedByClsID"]);
				pyAdvocate.ModifiedByID = IntegerType.FromObject(pdtAdvocate.Rows[0]["ModifiedByID"]);
				
				pyAdvocate.Status = ByteType.FromObject(pdtAdvocate.Rows[0]["Status"]);
				
				pyAdvocate.Gender = BooleanType.FromObject(pdtAdvocate.Rows[0]["Gender"]);
				pyAdvocate.MaritalStatus = ByteType.FromObject(pdtAdvocate.Rows[0]["MaritalStatus"]);
				pyAdvocate.FatherName = StringType.FromObject(pdtAdvocate.Rows[0]["FatherName"]);
				pyAdvocate.MotherName = StringType.FromObject(pdtAdvocate.Rows[0]["MotherName"]);
				
				pyAdvocate.HomeTownDeclarationDate = DateType.FromObject(pdtAdvocate.Rows[0]["HomeTownDeclarationDate"]);
				pyAdvocate.HomeTownLocationId = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["HomeTownLocationId"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["HomeTownLocationId"]))));
				
				pyAdvocate.Mothertongue = StringType.FromObject(pdtAdvocate.Rows[0]["Mothertongue"]);
				pyAdvocate.LanguagesKnown = StringType.FromObject(pdtAdvocate.Rows[0]["LanguagesKnown"]);
				pyAdvocate.Nationality = StringType.FromObject(pdtAdvocate.Rows[0]["Nationality"]);
				pyAdvocate.ReleigionId = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["ReleigionId"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["ReleigionId"]))));
				pyAdvocate.PANNumber = StringType.FromObject(pdtAdvocate.Rows[0]["PANNumber"]);
				
				pyAdvocate.PermanentAddress = StringType.FromObject(pdtAdvocate.Rows[0]["PermanentAddress"]);
				pyAdvocate.PermanentLocationId = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["PermanentLocationId"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["PermanentLocationId"]))));
				pyAdvocate.PermanentAddressPincode = StringType.FromObject(pdtAdvocate.Rows[0]["PermanentAddressPincode"]);
				
				pyAdvocate.CurrentAddress = StringType.FromObject(pdtAdvocate.Rows[0]["CurrentAddress"]);
				pyAdvocate.CurrentAddressLocationId = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["CurrentAddressLocationId"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["CurrentAddressLocationId"]))));
				pyAdvocate.CurrentAddressPinCode = StringType.FromObject(pdtAdvocate.Rows[0]["CurrentAddressPinCode"]);
				pyAdvocate.BloodGroup = StringType.FromObject(pdtAdvocate.Rows[0]["BloodGroup"]);
				pyAdvocate.Height = DecimalType.FromObject(pdtAdvocate.Rows[0]["Height"]);
				pyAdvocate.IdentificationMark = StringType.FromObject(pdtAdvocate.Rows[0]["IdentificationMark"]);
				
				pyAdvocate.OrgId = IntegerType.FromObject(pdtAdvocate.Rows[0]["OrgID"]);
				
				// Decrypt is applied to the stored Password column; the query's dbo.fndecrypt
				// column is not read here.
				pyAdvocate.Password = loSecurity.Decrypt(StringType.FromObject(pdtAdvocate.Rows[0]["Password"]));
				
				pyAdvocate.OfficeID = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["OfficeID"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["OfficeID"]))));
				pyAdvocate.RoleID = IntegerType.FromObject(RuntimeHelpers.GetObjectValue(Interaction.IIf(Information.IsDBNull(RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["RoleID"])), 0, RuntimeHelpers.GetObjectValue(pdtAdvocate.Rows[0]["RoleID"]))));
				
				pyAdvocate.AdvocateID = IntegerType.FromObject(pdtAdvocate.Rows[0]["AdvId"]);
				// ObjTst compares the column with 0, so 1 gives true and 0 gives false, the
				// reverse of the 1/0 written by create and update.
				pyAdvocate.IsGovtProsecutor = ObjectType.ObjTst(pdtAdvocate.Rows[0]["GovtProsecutor"], 0, false) > 0; 
				
				//Assign leaf id for the next level of entity
				pyAdvocate.LeafID = IntegerType.FromObject(pdtAdvocate.Rows[0]["AdvId"]);
				
			}
			catch(Exception)
			{
				// Rethrown to the caller; from GetAdvocateByID it is caught there and becomes a
				// null result.
				throw;
			}
			finally
			{
			}
		}
		
		
		/// <summary>
		/// Only suppresses finalization; there are no held resources released here.
		/// </summary>
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Throws when any row of psCheckWithTable has the advocate id in psCheckWithColumn; the
		/// table and column names are appended to the SQL as given.
		/// </summary>
		private void CheckReference(string psCheckWithTable, string psCheckWithColumn)
		{
			string sRefernceType = null;
			
			StringBuilder lsbCountQuery = new StringBuilder();
			
			DataTable ldtbResult;
			
			//append query to find no. of records for this association(organization) in respective table
			lsbCountQuery.Append("SELECT ").Append(psCheckWithColumn).Append(" FROM ").Append(psCheckWithTable).Append(" WHERE ").Append(psCheckWithColumn).Append("=").Append(this.AdvocateID);
			
			ldtbResult = clsDataAccessFunctions.GetData(lsbCountQuery.ToString()).Tables[0];
			
			// Any count above zero blocks, whether one row or many refer to the advocate.
			if (ldtbResult.Rows.Count > 0)
			{
				//convert the table name to upper case
				string sUTableName = psCheckWithTable.ToUpper();
				
				switch(sUTableName)
				{
						
					case "C_COURTDETAILS" : 
						sRefernceType = "Courts Case";
						break;
				}
				
				// For C_CourtDetails the message becomes "Reffered With Courts Case"; for any
				// other table sRefernceType stays null and the message is just "Reffered With ".
				throw new Exception("Reffered With " + sRefernceType);
			}
		}
		
		//Accepts only a comma separated list of numeric ids
		private static string GetSafeIdList(string psIds)
		{
			foreach (char lcChar in psIds)
			{
				if (!(char.IsDigit(lcChar) || lcChar == ',' || lcChar == ' ' || lcChar == '-'))
					return "NULL";
			}
			// An input made only of allowed characters is returned as is, without checking that
			// the items are well-formed numbers.
			return psIds;
		}
		
		//Accepts only column names for sorting
		private static string GetSafeSortColumn(string psSortOn)
		{
			// A null or empty value is returned as is, which leaves nothing between "Order by" and
			// the sort direction.
			if (string.IsNullOrEmpty(psSortOn))
				return psSortOn;
			foreach (char lcChar in psSortOn)
			{
				if (!(char.IsLetterOrDigit(lcChar) || lcChar == '.' || lcChar == '_' || lcChar == ',' || lcChar == ' '))
					return "P.Name";
			}
			return psSortOn;
		}
	}
}
