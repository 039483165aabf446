/*
 * Holds one court-case record in memory and moves it to and from the C_CourtDetails table by
 * building SQL text. A caller fills the properties, then calls CreateCourtDetails,
 * UpdateCourtDetails or DeleteCourtDetails. Each of these runs its single statement inside a
 * ModVariables transaction and, on failure, rolls back and leaves a coded message in VErr instead
 * of throwing. GetCourtDetails builds a filtered, sorted query joined twice to C_MstCourtName and
 * returns a DataTable, while GetCourtDetailsByID reads one row and copies it into a new instance
 * through Initialise_CourtDetails. The four optional foreign-key ids use 0 to mean "none" on both
 * the write and read sides, and SafeIdList and SafeSortOn limit what numeric filters and the sort
 * clause may put into the query text.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using RALNETEC.DataAccess;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace HRMS;

/// <summary>
/// Represents a single CourtDetails
/// </summary>
public class CourtDetails : IDisposable
{
    /// <summary>
    /// Primary key, set from a read row or by the caller before UpdateCourtDetails or
    /// DeleteCourtDetails, both of which target the row WHERE CourtId equals this value.
    /// </summary>
    private int _miCourtId;
    /// <summary>
    /// Kept as text even though CaseId is exposed as int; the property converts on every get and
    /// set, so setting 42 stores "42" and reading gives 42 back.
    /// </summary>
    private string _miCaseId;
    private string _msCourtNo;
    private DateTime _mdtDateOfFiling;
    private string _msFinancialYear;
    private DateTime _mdtDateOfJudgement;
    /// <summary>
    /// Single-precision amount, written into the SQL through Conversions.ToString and read back
    /// with Conversions.ToSingle.
    /// </summary>
    private float _msngCompensationAmount;
    private string _msJudgement;
    /// <summary>
    /// Byte flags and codes (this one, CaseType and Status) are written into the statements as bare
    /// numbers, not through GetQuote.
    /// </summary>
    private byte _mbtCanAppealToUpperCourt;
    /// <summary>
    /// The petitioner and respondent court-name ids and party ids treat 0 as "not set": writes
    /// leave their columns out unless positive, and reads map DBNull to 0.
    /// </summary>
    private int _miPetitionerCourtNameId;
    private string _msPetitionerCourtType;
    private int _miPetitionerId;
    private DateTime _mdtRespondentAffidavitDate;
    private int _miRespondentCourtNameId;
    private string _msRespondentCourtType;
    private int _miRespondentId;
    private string _msActionTaken;
    private int _miTimeForAppeal;
    private byte _mbtCaseType;
    private string _msRemarks;
    private byte _mbtStatus;
    private string _msPetitionerName;
    private string _msRespondentName;
    /// <summary>
    /// Error result of the last failed create, update or delete; it is assigned only inside their
    /// catch blocks, so a later success does not reset it on a reused instance.
    /// </summary>
    public VError VErr;

    public CourtDetails()
    {
    }

    /// <summary>
    /// Property CourtId (int, ReadWrite)
    /// </summary>
    public int CourtId
    {
        get
        {
            return _miCourtId;
        }

        set
        {
            _miCourtId = value;
        }
    }

    /// <summary>
    /// Property CaseId (int, ReadWrite)
    /// </summary>
    public int CaseId
    {
        get
        {
            // Converts the stored text back to an integer on every read.
            return Conversions.ToInteger(_miCaseId);
        }

        set
        {
            _miCaseId = Conversions.ToString(value);
        }
    }

    /// <summary>
    /// Property CourtNo (string, ReadWrite)
    /// </summary>
    public string CourtNo
    {
        get
        {
            return _msCourtNo;
        }

        set
        {
            _msCourtNo = value;
        }
    }

    /// <summary>
    /// Property DateOfFiling (DateTime, ReadWrite)
    /// </summary>
    public DateTime DateOfFiling
    {
        get
        {
            return _mdtDateOfFiling;
        }

        set
        {
            _mdtDateOfFiling = value;
        }
    }

    /// <summary>
    /// Property FinancialYear (string, ReadWrite)
    /// </summary>
    public string FinancialYear
    {
        get
        {
            return _msFinancialYear;
        }

        set
        {
            _msFinancialYear = value;
        }
    }

    /// <summary>
    /// Property DateOfJudgement (DateTime, ReadWrite)
    /// </summary>
    public DateTime DateOfJudgement
    {
        get
        {
            return _mdtDateOfJudgement;
        }

        set
        {
            _mdtDateOfJudgement = value;
        }
    }

    /// <summary>
    /// Property CompensationAmount (float, ReadWrite)
    /// </summary>
    public float CompensationAmount
    {
        get
        {
            return _msngCompensationAmount;
        }

        set
        {
            _msngCompensationAmount = value;
        }
    }

    /// <summary>
    /// Property Judgement (string, ReadWrite)
    /// </summary>
    public string Judgement
    {
        get
        {
            return _msJudgement;
        }

        set
        {
            _msJudgement = value;
        }
    }

    /// <summary>
    /// Property CanAppealToUpperCourt (byte, ReadWrite)
    /// </summary>
    public byte CanAppealToUpperCourt
    {
        get
        {
            return _mbtCanAppealToUpperCourt;
        }

        set
        {
            _mbtCanAppealToUpperCourt = value;
        }
    }

    /// <summary>
    /// Property PetitionerCourtNameId (int, ReadWrite)
    /// </summary>
    public int PetitionerCourtNameId
    {
        get
        {
            return _miPetitionerCourtNameId;
        }

        set
        {
            _miPetitionerCourtNameId = value;
        }
    }

    /// <summary>
    /// Property PetitionerCourtType (string, ReadWrite)
    /// </summary>
    public string PetitionerCourtType
    {
        get
        {
            return _msPetitionerCourtType;
        }

        set
        {
            _msPetitionerCourtType = value;
        }
    }

    /// <summary>
    /// Property RespondentCourtType (string, ReadWrite)
    /// </summary>
    public string RespondentCourtType
    {
        get
        {
            return _msRespondentCourtType;
        }

        set
        {
            _msRespondentCourtType = value;
        }
    }

    /// <summary>
    /// Property PetitionerId (int, ReadWrite)
    /// </summary>
    public int PetitionerId
    {
        get
        {
            return _miPetitionerId;
        }

        set
        {
            _miPetitionerId = value;
        }
    }

    /// <summary>
    /// Property ActionTaken (string, ReadWrite)
    /// </summary>
    public string ActionTaken
    {
        get
        {
            return _msActionTaken;
        }

        set
        {
            _msActionTaken = value;
        }
    }

    /// <summary>
    /// Property TimeForAppeal (int, ReadWrite)
    /// </summary>
    public int TimeForAppeal
    {
        get
        {
            return _miTimeForAppeal;
        }

        set
        {
            _miTimeForAppeal = value;
        }
    }

    /// <summary>
    /// Property CaseType (byte, ReadWrite)
    /// </summary>
    public byte CaseType
    {
        get
        {
            return _mbtCaseType;
        }

        set
        {
            _mbtCaseType = value;
        }
    }

    /// <summary>
    /// Property Remarks (string, ReadWrite)
    /// </summary>
    public string Remarks
    {
        get
        {
            return _msRemarks;
        }

        set
        {
            _msRemarks = value;
        }
    }

    /// <summary>
    /// Property Status (byte, ReadWrite)
    /// </summary>
    public byte Status
    {
        get
        {
            return _mbtStatus;
        }

        set
        {
            _mbtStatus = value;
        }
    }
    /// <summary>
    /// Property RespondentAffidavitDate (DateTime, ReadWrite)
    /// </summary>
    public DateTime RespondentAffidavitDate
    {
        get
        {
            return _mdtRespondentAffidavitDate;
        }

        set
        {
            _mdtRespondentAffidavitDate = value;
        }
    }

    /// <summary>
    /// Property RespondentCourtNameId (int, ReadWrite)
    /// </summary>
    public int RespondentCourtNameId
    {
        get
        {
            return _miRespondentCourtNameId;
        }

        set
        {
            _miRespondentCourtNameId = value;
        }
    }

    /// <summary>
    /// Property RespondentId (int, ReadWrite)
    /// </summary>
    public int RespondentId
    {
        get
        {
            return _miRespondentId;
        }

        set
        {
            _miRespondentId = value;
        }
    }

    /// <summary>
    /// Starts at 0, which is not one of the named members below; the write methods store its
    /// integer value, so an unset type is written as 0.
    /// </summary>
    private PitionerCaseTypes miPitionerCaseType;

    /// <summary>
    /// Stored in the PitionerCaseType column as its integer; Initialise_CourtDetails casts the
    /// column straight back to this type.
    /// </summary>
    public enum PitionerCaseTypes
    {
        ESHTABLISHMENT = 1,
        CLAIMS = 2,
        LANDACQUISITIONS = 3,
        OTHERS = 4
    }
    /// <summary>
    /// Property PitionerCaseType 
    /// </summary>
    public PitionerCaseTypes PitionerCaseType
    {
        get
        {
            return miPitionerCaseType;
        }

        set
        {
            miPitionerCaseType = value;
        }
    }
    /// <summary>
    /// Property PetitionerName  (string, ReadWrite)
    /// </summary>
    public string PetitionerName
    {
        get
        {
            return _msPetitionerName;
        }

        set
        {
            _msPetitionerName = value;
        }
    }
    /// <summary>
    /// Property RespondentName  (string, ReadWrite)
    /// </summary>
    public string RespondentName
    {
        get
        {
            return _msRespondentName;
        }

        set
        {
            _msRespondentName = value;
        }
    }

    /// <summary>
    /// Method for creating a new CourtDetails.
    /// </summary>
    /// <returns>Returns Void</returns>
    public void CreateCourtDetails()
    {
        // Flag returned by BeginTransaction; the same variable is passed by reference to
        // CommitTransaction on success or RollBackTransaction on failure.
        bool lbIsTransacting = false;
        try
        {
            // Begin Transaction
            lbIsTransacting = ModVariables.BeginTransaction();

            // The column list and the VALUES list are built by the same four id checks in the same
            // order; changing one without the other misaligns columns and values.
            string strInsert = "INSERT INTO C_CourtDetails(CaseId,CourtNo,DateOfFiling,FinancialYear,DateOfJudgement, CompensationAmount,Judgement,CanAppealToUpperCourt, ";
            // Each optional id is included only when positive, so 0 leaves its column out of the
            // INSERT entirely. Example: PetitionerCourtNameId 5 and PetitionerId 0 give
            // "PCourtNameId, PCourtType, ResAffDate, ..." with values "5,<type>,<date>,..." and no
            // PetitionerId at all.
            if (PetitionerCourtNameId > 0)
                strInsert += " PCourtNameId, ";
            strInsert += " PCourtType, ";
            if (PetitionerId > 0)
                strInsert += " PetitionerId, ";
            strInsert += " ResAffDate, ActionTaken, ";
            if (RespondentCourtNameId > 0)
                strInsert += " RCourtNameId, ";
            strInsert += " RCourtType, ";
            if (RespondentId > 0)
                strInsert += " RespondentId, ";
            // Closes the column list and opens VALUES; strings and dates go through
            // clsFunctions.GetQuote, numbers go in through Conversions.ToString.
            strInsert += "TimeForAppeal,CaseType,Remarks,Status,PitionerCaseType,PetitionerName,RespondentName) VALUES (" + Conversions.ToString(CaseId) + "," + clsFunctions.GetQuote(CourtNo, false) + ", " + clsFunctions.GetQuote(DateOfFiling, false) + ", " + 
                        clsFunctions.GetQuote(FinancialYear, false) + ", " + clsFunctions.GetQuote(DateOfJudgement, false) + ", " + Conversions.ToString(CompensationAmount) + ", " + clsFunctions.GetQuote(Judgement, false) + ", " + Conversions.ToString(CanAppealToUpperCourt) + ", ";
            if (PetitionerCourtNameId > 0)
                strInsert += Conversions.ToString(PetitionerCourtNameId) + ",";
            strInsert += clsFunctions.GetQuote(PetitionerCourtType, false) + ",";
            if (PetitionerId > 0)
                strInsert += Conversions.ToString(PetitionerId) + ",";
            strInsert += clsFunctions.GetQuote(RespondentAffidavitDate, false) + "," + clsFunctions.GetQuote(ActionTaken, false) + ",";
            if (RespondentCourtNameId > 0)
                strInsert += Conversions.ToString(RespondentCourtNameId) + ",";
            strInsert += clsFunctions.GetQuote(RespondentCourtType, false) + ",";
            if (RespondentId > 0)
                strInsert += Conversions.ToString(RespondentId) + ",";
            // PitionerCaseType is cast to int so the enum's number, not its name, goes into the
            // statement.
            strInsert += Conversions.ToString(TimeForAppeal) + ", " + Conversions.ToString(CaseType) + ", " + clsFunctions.GetQuote(Remarks, false) + ", " + 
                       Conversions.ToString(Status) + ", " + Conversions.ToString((int)PitionerCaseType) + ", " + clsFunctions.GetQuote(PetitionerName, false) + ", " + clsFunctions.GetQuote(RespondentName, false) + " )";

            //Add data to database
            clsDataAccessFunctions.AddData(strInsert, "C_CourtDetails", "DataSource");
            // Commit Transaction
            ModVariables.CommitTransaction(ref lbIsTransacting);
        }
        catch (System.Exception exc)
        {
            // Only the create path writes an error log; the update and delete handlers go straight
            // to rollback.
            clsFunctions.ErrorLog(DateAndTime.Today, "CourtDetails", "CourtDetails", "Create CourtDetails", exc.Message);
            // ROLLBACK TRANSACTION
            ModVariables.RollBackTransaction(ref lbIsTransacting);
            // Failures are reported through VErr rather than rethrown, so callers must check VErr
            // after the call returns.
            VErr = new VError();
            long lnErrNum;
            string strErrMsg;
            string strException;
            strException = exc.Message;
            // The whole exception message is compared with foreign-key constraint names; only an
            // exact match gets a specific code, and any other text, including a null message,
            // falls to ERROR_UNKNOWN.
            switch (strException ?? "")
            {
                case "FK_C_CourtDetails_C_CaseDetails":
                    {
                        lnErrNum = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                // Both court-name constraints map to the same code, so the number alone does not
                // tell the caller whether the petitioner or respondent court was missing.
                case "FK_C_CourtDetails_C_MstCourtName_Petitioner":
                    {
                        lnErrNum = ModVariables.ERROR_NO_SUCH_COURTNAME_EXIST;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                case "FK_C_CourtDetails_C_MstCourtName_Respondent":
                    {
                        lnErrNum = ModVariables.ERROR_NO_SUCH_COURTNAME_EXIST;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                default:
                    {
                        lnErrNum = ModVariables.ERROR_UNKNOWN;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }
            }
            // Stores the code together with its text from GetErrorMessage so the caller gets both.
            VErr.SetErrorMsg(lnErrNum, strErrMsg);
        }
    }

    /// <summary>
    /// Method for fetching one or more Courts.
    /// </summary>
    /// <returns>Returns DataTable object</returns>
    public DataTable GetCourtDetails([Optional, DefaultParameterValue("")] string psCourtId, [Optional, DefaultParameterValue("")] string psCaseId, [Optional, DefaultParameterValue("")] string psCourtNo, [Optional, DefaultParameterValue("")] string psPetitionerCourtNameId, [Optional, DefaultParameterValue("")] string psPetitionerCourtType, [Optional, DefaultParameterValue("")] string psPetitionerId, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtRespondentAffidavitDateFrom, [Optional, DateTimeConstant(599266080000000000L)] DateTime pdtRespondentAffidavitDateTo, string psRespondentCourtNameId = "", string psRespondentCourtType = "", string psRespondentId = "", string psSortOn = "CourtId", bool pbSortOrder = true)
    {
        // Every filter is optional: a null or empty string, or a date equal to 1 January 1900,
        // adds nothing, and each given filter appends one AND clause. Comma-separated values act
        // as IN lists, so psCourtId "3,7" returns both records.
        string strSQLMain;
        // Stays null if building or running the query throws, because the catch swallows the
        // exception; callers then receive null, not a table.
        DataTable dtblRecords = default;
        try
        {
            // Both joins are LEFT OUTER, so rows with NULL court-name ids still come back with
            // PCourtName or RCourtName as NULL; WHERE(1=1) lets every filter start with " AND".
            strSQLMain = "SELECT CCD.CourtId,CCD.CaseId,CCD.CourtNo,CCD.DateOfFiling,CCD.FinancialYear,CCD.DateOfJudgement,CCD.CompensationAmount,CCD.Judgement,CCD.CanAppealToUpperCourt,CCD.PCourtNameId,CCD.PCourtType, CCD.PetitionerId,CCD.ResAffDate,CCD.RCourtNameId,CCD.RCourtType,CCD.RespondentId, CCD.ActionTaken,CCD.TimeForAppeal,CCD.CaseType,CCD.Remarks,CCD.Status,  " + 
                        " CNM1.CourtName AS PCourtName, CNM2.CourtName AS RCourtName,  CCD.PitionerCaseType , CCD.PetitionerName , CCD.RespondentName  " + 
                        " FROM C_CourtDetails CCD  LEFT OUTER JOIN C_MstCourtName CNM1 ON CCD.PCourtNameId = CNM1.CourtNameId  LEFT OUTER JOIN C_MstCourtName CNM2 ON CCD.RCourtNameId = CNM2.CourtNameId  WHERE(1=1) ";
            // Numeric-id filters pass through SafeIdList, so "3, 7" gives "CourtId IN (3, 7)"
            // while a list with any other character gives IN (NULL), which matches no rows.
            if ((psCourtId ?? "") != "")
                strSQLMain += " AND  CourtId IN (" + SafeIdList(psCourtId) + ")";
            // Text-valued filters are handed to clsFunctions.GetQuoteForIn to form their IN list.
            if ((psCaseId ?? "") != "")
                strSQLMain += " AND  CaseId IN (" + clsFunctions.GetQuoteForIn(psCaseId) + ")";
            if ((psCourtNo ?? "") != "")
                strSQLMain += " AND  CourtNo IN (" + clsFunctions.GetQuoteForIn(psCourtNo) + ")";
            if ((psPetitionerCourtNameId ?? "") != "")
                strSQLMain += " AND  PCourtNameId IN (" + SafeIdList(psPetitionerCourtNameId) + ")";
            if ((psPetitionerCourtType ?? "") != "")
                strSQLMain += " AND  PCourtType IN (" + clsFunctions.GetQuoteForIn(psPetitionerCourtType) + ")";
            // PetitionerId and RespondentId carry the CCD prefix; the other filters use bare
            // column names.
            if ((psPetitionerId ?? "") != "")
                strSQLMain += " AND  CCD.PetitionerId IN (" + SafeIdList(psPetitionerId) + ")";
            if ((psRespondentCourtType ?? "") != "")
                strSQLMain += " AND  RCourtType IN (" + clsFunctions.GetQuoteForIn(psRespondentCourtType) + ")";
            // The two dates form an inclusive range on ResAffDate, and either bound may be given
            // alone.
            if (DateTime.Compare(pdtRespondentAffidavitDateFrom, new DateTime(1900, 1, 1)) != 0)
                strSQLMain += " AND  ResAffDate >= " + clsFunctions.GetQuote(pdtRespondentAffidavitDateFrom, false) + " ";
            if (DateTime.Compare(pdtRespondentAffidavitDateTo, new DateTime(1900, 1, 1)) != 0)
                strSQLMain += " AND  ResAffDate <= " + clsFunctions.GetQuote(pdtRespondentAffidavitDateTo, false) + " ";
            if ((psRespondentCourtNameId ?? "") != "")
                strSQLMain += " AND  RCourtNameId IN (" + SafeIdList(psRespondentCourtNameId) + ")";
            if ((psRespondentId ?? "") != "")
                strSQLMain += " AND  CCD.RespondentId IN (" + SafeIdList(psRespondentId) + ")";
            // SafeSortOn falls back to CourtId for a clause with unexpected characters;
            // pbSortOrder true sorts Asc and false sorts DESC.
            strSQLMain = strSQLMain + " Order by " + SafeSortOn(psSortOn) + "  " + Interaction.IIf(pbSortOrder, "Asc", "DESC");

            //Get Data from Database
            dtblRecords = clsDataAccessFunctions.GetData(strSQLMain, "", null, "DataSource").Tables[0];
        }
        catch (System.Exception)
        {
            // No TRANSACTION TO ROLLBACK
        }
        return dtblRecords;
    }

    /// <summary>
    /// Method for fetching one CourtDetails based on the primary key Id.
    /// </summary>
    /// <returns>Returns Single CourtDetails object</returns>
    public CourtDetails GetCourtDetailsByID(long plCourtId)
    {
        // Stays null when no row matches, so a missing id yields null rather than an empty object.
        CourtDetails rCourtDetails = default;
        try
        {
            // Selects by name exactly the columns Initialise_CourtDetails reads; the court-name
            // joins of GetCourtDetails are not part of this query.
            string strCourtDetailsGet = "SELECT CourtId,CaseId,CourtNo,DateOfFiling,FinancialYear,DateOfJudgement,CompensationAmount,Judgement,CanAppealToUpperCourt,PCourtNameId,PCourtType, PetitionerId,ResAffDate, ActionTaken,RCourtNameId,RCourtType,RespondentId, TimeForAppeal,CaseType,Remarks,Status, PitionerCaseType, PetitionerName, RespondentName " + 
                                                    "FROM C_CourtDetails  WHERE(CourtId = " + Conversions.ToString(plCourtId) + ")";

            DataTable dtblCourtDetails = clsDataAccessFunctions.GetData(strCourtDetailsGet, "", null, "DataSource").Tables[0];
            
            // Initialise_CourtDetails reads only row 0, so with CourtId as the filter at most that
            // one row is used.
            if (dtblCourtDetails.Rows.Count != 0)
            {
                rCourtDetails = new CourtDetails();
                // Fills the newly created instance, not the one this method is called on, which
                // stays unchanged.
                Initialise_CourtDetails(ref rCourtDetails, dtblCourtDetails);
            }
            return rCourtDetails;
        }
        catch (System.Exception)
        {
            // No TRANSACTION TO ROLLBACK
        }
        // Reached only when the query throws; the caller sees null, the same result as for a
        // missing id.
        return default;
    }

    /// <summary>
    /// Method for updating a CourtDetails.
    /// </summary>
    /// <returns>Returns Void</returns>
    public void UpdateCourtDetails()
    {
        bool lbIsTranscating = false;
        try
        {
            // Begin Transaction
            lbIsTranscating = ModVariables.BeginTransaction();
            //Create Update script dynamically
            string strUpdate = "UPDATE C_CourtDetails SET CaseId = " + Conversions.ToString(CaseId) + ", " + " CourtNo = " + clsFunctions.GetQuote(CourtNo, false) + ", " + " DateOfFiling = " + clsFunctions.GetQuote(DateOfFiling, false) + ", " + 
                                " FinancialYear = " + clsFunctions.GetQuote(FinancialYear, false) + ", " + " DateOfJudgement = " + clsFunctions.GetQuote(DateOfJudgement, false) + ", " + " CompensationAmount = " + Conversions.ToString(CompensationAmount) + ", " + 
                                " Judgement = " + clsFunctions.GetQuote(Judgement, false) + ", " + " CanAppealToUpperCourt = " + Conversions.ToString(CanAppealToUpperCourt) + ", ";
            // Same positive-id rule as the insert: an id of 0 omits that SET clause, so the stored
            // value stays as it was rather than being cleared.
            if (PetitionerCourtNameId > 0)
                strUpdate += " PCourtNameId = " + Conversions.ToString(PetitionerCourtNameId) + ", ";
            strUpdate += " PCourtType = " + clsFunctions.GetQuote(PetitionerCourtType, false) + ", ";
            if (PetitionerId > 0)
                strUpdate += " PetitionerId = " + Conversions.ToString(PetitionerId) + ", ";
            strUpdate += " ResAffDate = " + clsFunctions.GetQuote(RespondentAffidavitDate, false) + ", ";
            if (RespondentCourtNameId > 0)
                strUpdate += " RCourtNameId = " + Conversions.ToString(RespondentCourtNameId) + ", ";
            strUpdate += " RCourtType = " + clsFunctions.GetQuote(RespondentCourtType, false) + ", ";
            if (RespondentId > 0)
                strUpdate += " RespondentId = " + Conversions.ToString(RespondentId) + ", ";
            // The WHERE clause uses CourtId, so the instance must carry the key of the row to
            // change; every other column is overwritten from the current properties.
            strUpdate += " ActionTaken = " + clsFunctions.GetQuote(ActionTaken, false) + ", " + " TimeForAppeal = " + Conversions.ToString(TimeForAppeal) + ", " + " CaseType = " + Conversions.ToString(CaseType) + ", " + " Remarks = " + clsFunctions.GetQuote(Remarks, false) + ", " + 
                         " Status = " + Conversions.ToString(Status) +  ", " + " PitionerCaseType = " + Conversions.ToString((int)PitionerCaseType) + ", " + " PetitionerName = " + clsFunctions.GetQuote(PetitionerName, false) + ", " + " RespondentName = " + clsFunctions.GetQuote(RespondentName, false) + 
                         " WHERE CourtId = " + Conversions.ToString(CourtId) + " ";

            //Update record
            clsDataAccessFunctions.UpdateData(strUpdate, "DataSource");
            // Commit Transaction
            ModVariables.CommitTransaction(ref lbIsTranscating);
        }
        catch (System.Exception exc)
        {
            // ROLLBACK TRANSACTION
            ModVariables.RollBackTransaction(ref lbIsTranscating);
            // Unlike CreateCourtDetails this handler calls no ErrorLog; the same constraint-name
            // mapping fills VErr.
            VErr = new VError();
            long lnErrNum;
            string strErrMsg;
            string strException;
            strException = exc.Message;
            switch (strException ?? "")
            {
                case "FK_C_CourtDetails_C_CaseDetails":
                    {
                        lnErrNum = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                case "FK_C_CourtDetails_C_MstCourtName_Petitioner":
                    {
                        lnErrNum = ModVariables.ERROR_NO_SUCH_COURTNAME_EXIST;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                case "FK_C_CourtDetails_C_MstCourtName_Respondent":
                    {
                        lnErrNum = ModVariables.ERROR_NO_SUCH_COURTNAME_EXIST;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                default:
                    {
                        lnErrNum = ModVariables.ERROR_UNKNOWN;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }
            }
            VErr.SetErrorMsg(lnErrNum, strErrMsg);
        }
    }

    /// <summary>
    /// Method for Deleting a CourtDetails to Delete.
    /// </summary>
    /// <returns>Returns Void</returns>
    public void DeleteCourtDetails()
    {
        bool lbIsTransaction = false;
        try
        {
            // Begin Transaction
            lbIsTransaction = ModVariables.BeginTransaction();

            // Deletes by CourtId alone; no other property takes part.
            string strDelete = "DELETE FROM C_CourtDetails WHERE CourtId = " + Conversions.ToString(CourtId) + "";

            //Delete record
            clsDataAccessFunctions.DeleteData(strDelete, "DataSource");

            // Commit Transaction
            ModVariables.CommitTransaction(ref lbIsTransaction);
        }
        catch (System.Exception exc)
        {
            // ROLLBACK TRANSACTION
            ModVariables.RollBackTransaction(ref lbIsTransaction);
            VErr = new VError();
            long lnErrNum;
            string strErrMsg;
            string strException;
            strException = exc.Message;
            switch (strException ?? "")
            {
                // A delete refused because an OIC details row still references this court record
                // gets its own code; any other message becomes ERROR_UNKNOWN.
                case "FK_C_OICDetails_C_CourtDetails":
                    {
                        lnErrNum = ModVariables.ERROR_REFERENCE_WITH_OICDETAILS;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }

                default:
                    {
                        lnErrNum = ModVariables.ERROR_UNKNOWN;
                        strErrMsg = ModVariables.GetErrorMessage(lnErrNum);
                        break;
                    }
            }
            VErr.SetErrorMsg(lnErrNum, strErrMsg);
        }
    }

    /// <summary>
    /// This function fills the CourtDetails object from the first row of the passed table.
    /// </summary>
    /// <param name="pyCourtDetails">The CourtDetails Object to fill</param>
    /// <param name="pdtCourtDetails">The table holding the CourtDetails record</param>
    /// <returns></returns>
    private void Initialise_CourtDetails(ref CourtDetails pyCourtDetails, DataTable pdtCourtDetails)
    {
        // Properties are filled in order and any conversion failure is swallowed, leaving that
        // property and all later ones at their defaults; since CourtId is set near the end, a bad
        // earlier column leaves CourtId at 0.
        try
        {
            pyCourtDetails.CaseId  = Conversions.ToInteger (pdtCourtDetails.Rows[0]["CaseId"]);
            pyCourtDetails.CourtNo  = Conversions.ToString (pdtCourtDetails.Rows[0]["CourtNo"]);
            pyCourtDetails.DateOfFiling  = Conversions.ToDate (pdtCourtDetails.Rows[0]["DateOfFiling"]);
            pyCourtDetails.FinancialYear  = Conversions.ToString (pdtCourtDetails.Rows[0]["FinancialYear"]);
            pyCourtDetails.DateOfJudgement  = Conversions.ToDate (pdtCourtDetails.Rows[0]["DateOfJudgement"]);
            pyCourtDetails.CompensationAmount  = Conversions.ToSingle(pdtCourtDetails.Rows[0]["CompensationAmount"]);
            pyCourtDetails.Judgement  = Conversions.ToString(pdtCourtDetails.Rows[0]["Judgement"]);
            pyCourtDetails.CanAppealToUpperCourt  = Conversions.ToByte(pdtCourtDetails.Rows[0]["CanAppealToUpperCourt"]);
            // The four nullable id columns map DBNull to 0, matching the write methods' rule, so
            // reading a record and updating it keeps those columns out of the statement.
            pyCourtDetails.PetitionerCourtNameId  = pdtCourtDetails.Rows[0]["PCourtNameId"] is DBNull ? 0 : Conversions.ToInteger( pdtCourtDetails.Rows[0]["PCourtNameId"]);
            pyCourtDetails.PetitionerCourtType  = Conversions.ToString(pdtCourtDetails.Rows[0]["PCourtType"]);
            pyCourtDetails.PetitionerId  = pdtCourtDetails.Rows[0]["PetitionerId"] is DBNull ? 0 : Conversions.ToInteger(pdtCourtDetails.Rows[0]["PetitionerId"]);
            pyCourtDetails.RespondentAffidavitDate  = Conversions.ToDate(pdtCourtDetails.Rows[0]["ResAffDate"]);
            pyCourtDetails.RespondentCourtNameId  = pdtCourtDetails.Rows[0]["RCourtNameId"] is DBNull ? 0 : Conversions.ToInteger(pdtCourtDetails.Rows[0]["RCourtNameId"]);
            pyCourtDetails.RespondentCourtType  = Conversions.ToString(pdtCourtDetails.Rows[0]["RCourtType"]);
            pyCourtDetails.RespondentId  = pdtCourtDetails.Rows[0]["RespondentId"] is DBNull ? 0 : Conversions.ToInteger(pdtCourtDetails.Rows[0]["RespondentId"]);
            pyCourtDetails.ActionTaken  = Conversions.ToString(pdtCourtDetails.Rows[0]["ActionTaken"]);
            pyCourtDetails.TimeForAppeal  = Conversions.ToInteger(pdtCourtDetails.Rows[0]["TimeForAppeal"]);
            pyCourtDetails.CaseType  = Conversions.ToByte(pdtCourtDetails.Rows[0]["CaseType"]);
            pyCourtDetails.Remarks  = Conversions.ToString(pdtCourtDetails.Rows[0]["Remarks"]);
            pyCourtDetails.Status  = Conversions.ToByte(pdtCourtDetails.Rows[0]["Status"]);
            // Cast with no range check, so a stored 0 or any other integer becomes a
            // PitionerCaseTypes value even when no named member has it.
            pyCourtDetails.PitionerCaseType = (PitionerCaseTypes)Conversions.ToInteger(pdtCourtDetails.Rows[0]["PitionerCaseType"]);
            pyCourtDetails.CourtId  = Conversions.ToInteger(pdtCourtDetails.Rows[0]["CourtId"]);
            pyCourtDetails.PetitionerName  = Conversions.ToString(pdtCourtDetails.Rows[0]["PetitionerName"]);
            pyCourtDetails.RespondentName  = Conversions.ToString(pdtCourtDetails.Rows[0]["RespondentName"]);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Returns the passed list of numeric ids, or NULL when it holds anything else.
    /// </summary>
    private static string SafeIdList(string psList)
    {
        // Each character must be a digit, comma, minus sign or space; the first other character
        // ends the scan. Example: "12,-3" is returned unchanged, "12;1" becomes "NULL". Callers
        // pass only non-empty, non-null lists.
        foreach (char ch in psList)
        {
            if (!(ch >= '0' && ch <= '9') && ch != ',' && ch != '-' && ch != ' ')
                return "NULL";
        }
        return psList;
    }

    /// <summary>
    /// Returns the passed sort column list, or CourtId when it holds anything but column names.
    /// </summary>
    private static string SafeSortOn(string psSortOn)
    {
        // Null or empty is returned unchanged; GetCourtDetails defaults psSortOn to "CourtId", so
        // this case arises only when a caller passes it explicitly.
        if (string.IsNullOrEmpty(psSortOn))
            return psSortOn;
        foreach (char ch in psSortOn)
        {
            // Letters, digits, underscore, dot, comma, space and square brackets are allowed,
            // which covers forms such as "CCD.CourtNo, [Status]"; any other character replaces the
            // whole clause with CourtId.
            if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != ',' && ch != ' ' && ch != '[' && ch != ']')
                return "CourtId";
        }
        return psSortOn;
    }

    /// <summary>
    /// The class holds no unmanaged resources; Dispose only tells the garbage collector to skip
    /// finalization, and every field stays usable after the call.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
