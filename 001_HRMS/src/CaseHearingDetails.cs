/*
 * Maps one row of the C_HearingDetails table to an object and runs insert, select, update and
 * delete statements for it. The create, update and delete methods build SQL from the current
 * property values and run it inside a ModVariables transaction. They roll back on failure and
 * report the error through VErr instead of throwing. CourtId is optional throughout: a value of
 * zero or less leaves the court column out of the insert and update, and a null court column is
 * read back as 0. Reads return either a filtered DataTable or a new instance filled from one row.
 */
using System;
using System.Data;
using RALNETEC.DataAccess;
using RALNETEC.Verification;
namespace HRMS
{
public class CaseHearingDetails : IDisposable
{
    /// <summary>
    /// Key of the row: update and delete use it in their WHERE clause, and the insert does not
    /// write it.
    /// </summary>
    int _miHearingId;
    /// <summary>
    /// Private auto-properties, used only as storage behind CaseId and CourtId.
    /// </summary>
    int  _miCaseId{get;set;}
    int  _miCourtId{get;set;}
    DateTime  _mdtTrialDate;
    string  _msTrialDecision;
    DateTime  _mdtNextTrialDate;
    double  _mdComensationAmt;
    string  _msRemarks;
    
    /// <summary>
    /// Assigned only in the catch blocks of create, update and delete, so it stays null until one
    /// of those calls fails on this instance.
    /// </summary>
    public VError VErr;
    public CaseHearingDetails()
    { 
    }
    public int HearingId
    {
        get
        {
            return _miHearingId;
        }
        set
        {
            _miHearingId= value;
        }
    }
    public int CaseId
    {
        get
        {
            return _miCaseId; 
        }
        set
        {
            _miCaseId= value;
        }
    }
    public int CourtId
    {
        get
        {
            return _miCourtId; 
        }
        set
        {
            _miCourtId= value;
        }
    }
    public string TrialDecision
    {
        get
        {
            return _msTrialDecision;
        }
        set
        {
            _msTrialDecision= value;
        }
    }
    public DateTime NextTrialDate
    {
        get
        {
            return _mdtNextTrialDate;
        }
        set
        {
            _mdtNextTrialDate= value;
        }
    }
    public double ComensationAmt
    {
        get
        {
            return _mdComensationAmt;
        }
        set
        {
            _mdComensationAmt= value;
        }
    }
        public string Remarks
    {
        get
        {
            return _msRemarks;
        }
        set
        {
            _msRemarks= value;
        }
    }
    #region CaseHearingDetails Database Function's
    public DateTime TrialDate
    {
        get
        {
            return _mdtTrialDate;
        }
        set
        {
            _mdtTrialDate = value;
        }
    }
    /// <summary>
    /// Inserts the current values as a new row, adding the court column only when CourtId is above
    /// zero.
    /// </summary>
    public void CreateCaseHearingDetails() 

    {
        bool boolIsTransaction = false;
        try 
        {
            boolIsTransaction = ModVariables.BeginTransaction();
            string sqlQrystr = "";
            sqlQrystr = "INSERT INTO C_HearingDetails(CaseId,";
            // For CaseId 5 and CourtId 0, the column list becomes "(CaseId,
            // TrialDate,TrialDecision,...)" and the values start "(5,", so the court column gets
            // whatever the database supplies.
            if (CourtId > 0)
                sqlQrystr += " CourtId,";
                // Runs whether or not the court column was added; only the two if statements
                // depend on CourtId.
                sqlQrystr +=" TrialDate,TrialDecision,NextTrialDate,ComensationAmt,Remarks) VALUES ("+ CaseId + ",";
            // This test must match the one above, or the number of values would differ from the
            // number of columns.
            if (CourtId > 0)
                sqlQrystr += CourtId + ",";
            sqlQrystr += clsFunctions.GetQuote(TrialDate) 
                    + ","+ clsFunctions.GetQuote(TrialDecision) 
                    + ","+ clsFunctions.GetQuote(NextTrialDate) 
                    + ","+ ComensationAmt 
                    + ","+ clsFunctions.GetQuote(Remarks) 
                    +" )";
            clsDataAccessFunctions.AddData(sqlQrystr, "C_HearingDetails");

            ModVariables.CommitTransaction(ref boolIsTransaction);


        }
        catch (Exception Ex)
        {
            // Only the create path writes to the error log before rolling back.
            clsFunctions.ErrorLog(DateTime.Today, "CaseHearingDetails", "CaseHearingDetails", "Create CaseHearingDetails", Ex.Message);

            ModVariables.RollBackTransaction(ref boolIsTransaction);
            VErr = new VError();
            string sErrorMessage = Ex.Message;
            long lErrorCode = 0;
            string sErrMessage = "";

            // The whole exception message must equal a constraint name for the specific code; any
            // other text gives ERROR_UNKNOWN.
            switch (sErrorMessage)
            {
                    case "FK_C_HearingDetails_C_CaseDetails":
                {
                    lErrorCode = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
                    case "FK_C_HearingDetails_C_CourtDetails":
                {
                    lErrorCode = ModVariables.ERROR_NO_SUCH_COURT_EXIST;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
                default:
                {
                    lErrorCode = ModVariables.ERROR_UNKNOWN;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
            }
            VErr.SetErrorMsg(lErrorCode, sErrMessage);

        }
    }
    /// <summary>
    /// Filters are comma-separated id lists, and each is skipped when empty. With psHearingId "4"
    /// and the defaults, the query ends "AND  HearingId IN (4) Order by TrialDate  Asc".
    /// </summary>
    public DataTable GetCaseHearingDetails(string psHearingId = "", string psCaseId = "", string psCourtId = "", string psSortOn = "TrialDate", bool pbSortOrder = true) 
    {
        DataTable dtCaseHearingDetails = default(DataTable);
        try 
        {
            string sqlQrystr;
            sqlQrystr = "SELECT " 
                    + "HearingId,CaseId,CourtId, TrialDate, TrialDecision,NextTrialDate,ComensationAmt,Remarks " 
                    + " FROM C_HearingDetails " 
                    + " WHERE(1=1) ";
            if (!string.IsNullOrEmpty(psHearingId))
                sqlQrystr = sqlQrystr + " AND " + " HearingId IN (" + CheckIdList(psHearingId) + ")";
            if (!string.IsNullOrEmpty(psCaseId))
                sqlQrystr = sqlQrystr + " AND " + " CaseId IN (" + CheckIdList(psCaseId) + ")";
            if (!string.IsNullOrEmpty(psCourtId))
                sqlQrystr = sqlQrystr + " AND " + " CourtId IN (" + CheckIdList(psCourtId) + ")";

            // A rejected sort text throws, and the catch then makes the method return null.
            sqlQrystr = sqlQrystr + " Order by " + CheckSortColumns(psSortOn) + "  ";
            sqlQrystr = sqlQrystr + Microsoft.VisualBasic.Interaction.IIf((pbSortOrder ), "Asc", "DESC");

            dtCaseHearingDetails = clsDataAccessFunctions.GetData(sqlQrystr).Tables[0];

            return dtCaseHearingDetails;

        }
        catch (Exception Ex)
        {
        }
        // Reached only after an exception, when the variable still holds its null default.
        return dtCaseHearingDetails;
    }

    /// <summary>
    /// Accepts only digits, commas, spaces and hyphens, and returns the list unchanged.
    /// </summary>
    private static string CheckIdList(string psIdList)
    {
        foreach (char c in psIdList)
        {
            if (!char.IsDigit(c) && c != ',' && c != ' ' && c != '-')
                throw new ArgumentException("Invalid id list.");
        }
        return psIdList;
    }

    /// <summary>
    /// Accepts only letters, digits, underscores, commas, spaces and periods, and returns the text
    /// unchanged.
    /// </summary>
    private static string CheckSortColumns(string psSortOn)
    {
        foreach (char c in psSortOn)
        {
            if (!char.IsLetterOrDigit(c) && c != '_' && c != ',' && c != ' ' && c != '.')
                throw new ArgumentException("Invalid sort column.");
        }
        return psSortOn;
    }

    /// <summary>
    /// Returns a new instance built from the row with that id, or null when there is no such row or
    /// the query throws.
    /// </summary>
    public CaseHearingDetails GetCaseHearingDetailsByID(long plHearingId)
    {

        CaseHearingDetails objCaseHearingDetails = default(CaseHearingDetails);
        try
        {
            string sqlQrystr;
            sqlQrystr = "SELECT " 
                    + "HearingId,CaseId,CourtId, TrialDate, TrialDecision,NextTrialDate,ComensationAmt, Remarks" 
                    + " FROM C_HearingDetails " 
                    + " WHERE(HearingId = " + plHearingId + ")";

            DataTable dtCaseHearingDetails = clsDataAccessFunctions.GetData(sqlQrystr).Tables[0];

            if (dtCaseHearingDetails.Rows.Count != 0)
            {
                objCaseHearingDetails = new CaseHearingDetails();
                Initialise_CaseHearingDetails(ref objCaseHearingDetails, ref dtCaseHearingDetails);
            }

            return objCaseHearingDetails;
        }
        catch (Exception Ex)
        {
        }
        return objCaseHearingDetails;
    }

    /// <summary>
    /// Overwrites every column of the row whose key equals HearingId. When CourtId is zero or less,
    /// the court column is left out and keeps its stored value.
    /// </summary>
    public void UpdateCaseHearingDetails() 
    {
        bool boolIsTransaction = false;
        try 
        {
            boolIsTransaction = ModVariables.BeginTransaction();
            string sqlQrystr = "UPDATE C_HearingDetails SET CaseId = "+ CaseId + ", ";
            // A hearing loaded with a null court has CourtId 0, so saving it again leaves that
            // column unchanged.
            if (CourtId > 0)
                sqlQrystr += " CourtId = " + CourtId + ", ";
             sqlQrystr += " TrialDate = " + clsFunctions.GetQuote(TrialDate)
                    +  ",  TrialDecision = " + clsFunctions.GetQuote(TrialDecision)
                    +  ",  NextTrialDate = " + clsFunctions.GetQuote(NextTrialDate)
                    +  ",  ComensationAmt = " + ComensationAmt 
                    +  ",  Remarks = " + clsFunctions.GetQuote(Remarks) + "" 
                    + "  WHERE HearingId = "+ HearingId+" ";
            clsDataAccessFunctions.UpdateData(sqlQrystr);


            ModVariables.CommitTransaction(ref boolIsTransaction);


        }
        catch (Exception Ex)
        {
            ModVariables.RollBackTransaction(ref boolIsTransaction);
            VErr = new VError();
            string sErrorMessage = Ex.Message;
            long lErrorCode = 0;
            string sErrMessage = "";

            switch (sErrorMessage)
            {
                    case "FK_C_HearingDetails_C_CaseDetails":
                {
                    lErrorCode = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
                    case "FK_C_HearingDetails_C_CourtDetails":
                {
                    lErrorCode = ModVariables.ERROR_NO_SUCH_COURT_EXIST;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
                default:
                {
                    lErrorCode = ModVariables.ERROR_UNKNOWN;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
            }
            VErr.SetErrorMsg(lErrorCode, sErrMessage);

        }
    }
    /// <summary>
    /// Removes the row whose key equals HearingId.
    /// </summary>
    public void DeleteCaseHearingDetails() 
    {
        bool boolIsTransaction = false;
        try 
        {
            boolIsTransaction = ModVariables.BeginTransaction();
            string sqlQrystr = "DELETE FROM C_HearingDetails WHERE HearingId = "+ HearingId+"";
            clsDataAccessFunctions.DeleteData(sqlQrystr);


            ModVariables.CommitTransaction(ref boolIsTransaction);

        }
        catch (Exception Ex)
        {
            ModVariables.RollBackTransaction(ref boolIsTransaction);
            VErr = new VError();
            long lErrorCode = 0;
            // Every delete failure is reported as ERROR_UNKNOWN.
            lErrorCode = ModVariables.ERROR_UNKNOWN;
            string sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
            VErr.SetErrorMsg(lErrorCode, sErrMessage);
        }
    }
    /// <summary>
    /// Copies the first row's columns into the given instance in order. If a conversion throws, the
    /// catch ends the copy, and later properties keep their defaults.
    /// </summary>
    private void Initialise_CaseHearingDetails(ref CaseHearingDetails pyCaseHearingDetails, ref DataTable pdtCaseHearingDetails)
    {

        try
        {

            CaseHearingDetails objCaseHearingDetails = pyCaseHearingDetails;
             objCaseHearingDetails.HearingId = Convert.ToInt32(pdtCaseHearingDetails.Rows[0]["HearingId"]);
             objCaseHearingDetails.CaseId = Convert.ToInt32(pdtCaseHearingDetails.Rows[0]["CaseId"]);
             // A null court is turned into 0, the value that the create and update paths treat as
             // "no court".
             objCaseHearingDetails.CourtId = pdtCaseHearingDetails.Rows[0]["CourtId"] == DBNull.Value ? 0 : Convert.ToInt32(pdtCaseHearingDetails.Rows[0]["CourtId"]);
             objCaseHearingDetails.TrialDate = Convert.ToDateTime(pdtCaseHearingDetails.Rows[0]["TrialDate"]);
             objCaseHearingDetails.TrialDecision = pdtCaseHearingDetails.Rows[0]["TrialDecision"].ToString();
             // No DBNull check here: a null NextTrialDate makes Convert.ToDateTime throw, which
             // leaves ComensationAmt and Remarks unset.
             objCaseHearingDetails.NextTrialDate = Convert.ToDateTime(pdtCaseHearingDetails.Rows[0]["NextTrialDate"]);
             objCaseHearingDetails.ComensationAmt = Convert.ToDouble(pdtCaseHearingDetails.Rows[0]["ComensationAmt"]);
             objCaseHearingDetails.Remarks = pdtCaseHearingDetails.Rows[0]["Remarks"].ToString();
        }
        catch (Exception Ex)
        {
        }
    }
    #endregion
#region "IDisposable Support"
    /// <summary>
    /// Dispose only suppresses finalization, which lets instances be used in using statements.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);

    }
#endregion
}
}
