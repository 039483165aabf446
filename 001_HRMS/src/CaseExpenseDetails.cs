/*
 * Maps one row of the C_ExpenseDetails table to an object and runs insert, select, update and
 * delete statements for it. Callers fill the properties and then call the create, update or delete
 * method. That method builds SQL from the current property values and runs it inside a transaction
 * opened and closed through ModVariables. Failures in these methods are caught, rolled back and
 * reported through VErr instead of being thrown. Reads either return a DataTable filtered by
 * comma-separated id lists, or a new instance filled from the row with one id; both return null if
 * building or running the query throws.
 */
using System;
using System.Data;
using RALNETEC.DataAccess;
using RALNETEC.Verification;
namespace HRMS
{
public class CaseExpenseDetails : IDisposable
{
    /// <summary>
    /// Key of the row: update and delete use it in their WHERE clause, and the insert leaves it
    /// out, so its value comes from the database.
    /// </summary>
    int _miExpenseId;
    /// <summary>
    /// These two are private auto-properties, not plain fields; they serve only as storage behind
    /// CaseId and CourtId.
    /// </summary>
    int  _miCaseId{get;set;}
    int  _miCourtId{get;set;}
    DateTime  _mdtDateOfExpense;
    double  _mdAmount;
    string  _msMajorHead;
    string  _msSubMajorHead;
    string  _msMinorHead;
    string  _msDetailHead;
    string  _msExpenditureFor;
    string  _msRemarks;
    
    /// <summary>
    /// Assigned only in the catch blocks of create, update and delete, so it stays null until one
    /// of those calls fails on this instance.
    /// </summary>
    public VError VErr;
    public CaseExpenseDetails()
    { 
    }
    public int ExpenseId
    {
        get
        {
            return _miExpenseId;
        }
        set
        {
            _miExpenseId= value;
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
    public string MajorHead
    {
        get
        {
            return _msMajorHead;
        }
        set
        {
            _msMajorHead= value;
        }
    }
    public string SubMajorHead
    {
        get
        {
            return _msSubMajorHead;
        }
        set
        {
            _msSubMajorHead= value;
        }
    }
    public string MinorHead
    {
        get
        {
            return _msMinorHead;
        }
        set
        {
            _msMinorHead= value;
        }
    }
    public string DetailHead
    {
        get
        {
            return _msDetailHead;
        }
        set
        {
            _msDetailHead= value;
        }
    }
    public string ExpenditureFor
    {
        get
        {
            return _msExpenditureFor;
        }
        set
        {
            _msExpenditureFor= value;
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
    #region CaseExpenseDetails Database Function's
    public DateTime DateOfExpense
    {
        get
        {
            return _mdtDateOfExpense;
        }
        set
        {
            _mdtDateOfExpense = value;
        }
    }
    public double Amount
    {
        get
        {
            return _mdAmount;
        }
        set
        {
            _mdAmount = value;
        }
    }
    /// <summary>
    /// Inserts the current property values as a new row; it does not set ExpenseId, so the new key
    /// is not known to this instance afterwards.
    /// </summary>
    public void CreateCaseExpenseDetails() 

    {
        bool boolIsTransaction = false;
        try 
        {
            // The transaction is opened before the SQL runs; the flag it returns goes by reference
            // to the commit below or to the rollback in the catch.
            boolIsTransaction = ModVariables.BeginTransaction();
            // CaseId, CourtId and Amount are concatenated as bare numbers, while the date and text
            // values are each passed through clsFunctions.GetQuote first.
            string sqlQrystr = "INSERT INTO C_ExpenseDetails(CaseId,CourtId,DateOfExpense,Amount,MajorHead,SubMajorHead,MinorHead,DetailHead,ExpenditureFor,Remarks) VALUES ("+ CaseId 
                    + ","+ CourtId 
                    + ","+ clsFunctions.GetQuote(DateOfExpense) 
                    + ","+ Amount 
                    + ","+ clsFunctions.GetQuote(MajorHead) 
                    + ","+ clsFunctions.GetQuote(SubMajorHead) 
                    + ","+ clsFunctions.GetQuote(MinorHead) 
                    + ","+ clsFunctions.GetQuote(DetailHead) 
                    + ","+ clsFunctions.GetQuote(ExpenditureFor) 
                    + ","+ clsFunctions.GetQuote(Remarks) 
                    +" )";
            clsDataAccessFunctions.AddData(sqlQrystr, "C_ExpenseDetails");

            ModVariables.CommitTransaction(ref boolIsTransaction);


        }
        catch (Exception Ex)
        {
            // Only the create path writes to the error log; update and delete go straight to the
            // rollback.
            clsFunctions.ErrorLog(DateTime.Today, "CaseExpenseDetails", "CaseExpenseDetails", "Create CaseExpenseDetails", Ex.Message);

            ModVariables.RollBackTransaction(ref boolIsTransaction);
            VErr = new VError();
            string sErrorMessage = Ex.Message;
            long lErrorCode = 0;
            string sErrMessage = "";

            // The whole exception message must equal a constraint name; a message that only
            // contains one of these names among other text falls to the default case.
            switch (sErrorMessage)
            {
                    case "FK_C_ExpenseDetails_C_CaseDetails":
                {
                    lErrorCode = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
                    case "FK_C_ExpenseDetails_C_CourtDetails":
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
    /// Each filter is a comma-separated id list and is skipped when empty. With psCaseId "3,7" and
    /// pbSortOrder false, the query ends "WHERE(1=1)  AND  CaseId IN (3,7) Order by DateOfExpense
    /// DESC".
    /// </summary>
    public DataTable GetCaseExpenseDetails(string psExpenseId = "", string psCaseId = "", string psCourtId = "", string psSortOn = "DateOfExpense", bool pbSortOrder = true) 
    {
        DataTable dtCaseExpenseDetails = default(DataTable);
        try 
        {
            string sqlQrystr;
            // WHERE(1=1) lets each optional filter below start with AND, whether or not an earlier
            // filter was added.
            sqlQrystr = "SELECT " 
                    + "ExpenseId,CaseId,CourtId, DateOfExpense,Amount, MajorHead,SubMajorHead,MinorHead,DetailHead,ExpenditureFor,Remarks " 
                    + " FROM C_ExpenseDetails " 
                    + " WHERE(1=1) ";
            if (!string.IsNullOrEmpty(psExpenseId))
                sqlQrystr = sqlQrystr + " AND " + " ExpenseId IN (" + CheckIdList(psExpenseId) + ")";
            if (!string.IsNullOrEmpty(psCaseId))
                sqlQrystr = sqlQrystr + " AND " + " CaseId IN (" + CheckIdList(psCaseId) + ")";
            if (!string.IsNullOrEmpty(psCourtId))
                sqlQrystr = sqlQrystr + " AND " + " CourtId IN (" + CheckIdList(psCourtId) + ")";

            // The sort text is checked before it is spliced in; a rejected value throws, and the
            // catch then makes the method return null.
            sqlQrystr = sqlQrystr + " Order by " + CheckSortColumns(psSortOn) + "  ";
            // IIf picks the text "Asc" when pbSortOrder is true and "DESC" otherwise; it is
            // appended after the column list.
            sqlQrystr = sqlQrystr + Microsoft.VisualBasic.Interaction.IIf((pbSortOrder ), "Asc", "DESC");

            // Only the first table of the returned DataSet is used.
            dtCaseExpenseDetails = clsDataAccessFunctions.GetData(sqlQrystr).Tables[0];

            return dtCaseExpenseDetails;

        }
        catch (Exception Ex)
        {
        }
        // Reached only after an exception, when the variable still holds its null default.
        return dtCaseExpenseDetails;
    }

    /// <summary>
    /// Returns the list unchanged if every character is a digit, comma, space or hyphen, and throws
    /// ArgumentException otherwise; "1, 2,3" passes, while "1;2" throws.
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
    /// Returns the text unchanged if it holds only letters, digits, underscores, commas, spaces and
    /// periods; "CaseId,Amount" passes, while "Amount;" throws.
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
    /// Leaves this instance untouched and returns a new instance. The result is null when no row
    /// has that id or when the query throws.
    /// </summary>
    public CaseExpenseDetails GetCaseExpenseDetailsByID(long plExpenseId)
    {

        CaseExpenseDetails objCaseExpenseDetails = default(CaseExpenseDetails);
        try
        {
            string sqlQrystr;
            sqlQrystr = "SELECT " 
                    + "ExpenseId,CaseId,CourtId, DateOfExpense,Amount, MajorHead,SubMajorHead,MinorHead,DetailHead,ExpenditureFor, Remarks" 
                    + " FROM C_ExpenseDetails " 
                    + " WHERE(ExpenseId = " + plExpenseId + ")";

            DataTable dtCaseExpenseDetails = clsDataAccessFunctions.GetData(sqlQrystr).Tables[0];

            if (dtCaseExpenseDetails.Rows.Count != 0)
            {
                objCaseExpenseDetails = new CaseExpenseDetails();
                // Copies only the first row; ExpenseId is the key, so at most one row is expected.
                Initialise_CaseExpenseDetails(ref objCaseExpenseDetails, ref dtCaseExpenseDetails);
            }

            return objCaseExpenseDetails;
        }
        catch (Exception Ex)
        {
        }
        return objCaseExpenseDetails;
    }

    /// <summary>
    /// Overwrites every column of the row whose key equals ExpenseId with the current property
    /// values, so every property must be filled, not only the ones that changed.
    /// </summary>
    public void UpdateCaseExpenseDetails() 
    {
        bool boolIsTransaction = false;
        try 
        {
            boolIsTransaction = ModVariables.BeginTransaction();
            string sqlQrystr = "UPDATE C_ExpenseDetails SET CaseId = "+ CaseId 
                    +  ",  CourtId = " + CourtId 
                    +  ",  DateOfExpense = " + clsFunctions.GetQuote(DateOfExpense) 
                    +  ",  Amount = " + Amount 
                    +  ",  MajorHead = " + clsFunctions.GetQuote(MajorHead) 
                    +  ",  SubMajorHead = " + clsFunctions.GetQuote(SubMajorHead) 
                    +  ",  MinorHead = " + clsFunctions.GetQuote(MinorHead) 
                    +  ",  DetailHead = " + clsFunctions.GetQuote(DetailHead) 
                    +  ",  ExpenditureFor = " + clsFunctions.GetQuote(ExpenditureFor) 
                    +  ",  Remarks = " + clsFunctions.GetQuote(Remarks) + "" 
                    + "  WHERE ExpenseId = "+ ExpenseId+" ";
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

            // Uses the same exact-message mapping as the create path.
            switch (sErrorMessage)
            {
                    case "FK_C_ExpenseDetails_C_CaseDetails":
                {
                    lErrorCode = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
                    sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
                    break;
                }
                    case "FK_C_ExpenseDetails_C_CourtDetails":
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
    /// Removes the row whose key equals ExpenseId; no other property is read.
    /// </summary>
    public void DeleteCaseExpenseDetails() 
    {
        bool boolIsTransaction = false;
        try 
        {
            boolIsTransaction = ModVariables.BeginTransaction();
            string sqlQrystr = "DELETE FROM C_ExpenseDetails WHERE ExpenseId = "+ ExpenseId+"";
            clsDataAccessFunctions.DeleteData(sqlQrystr);


            ModVariables.CommitTransaction(ref boolIsTransaction);

        }
        catch (Exception Ex)
        {
            ModVariables.RollBackTransaction(ref boolIsTransaction);
            VErr = new VError();
            long lErrorCode = 0;
            // Every delete failure is reported as ERROR_UNKNOWN, with no mapping by constraint
            // name.
            lErrorCode = ModVariables.ERROR_UNKNOWN;
            string sErrMessage = ModVariables.GetErrorMessage(lErrorCode);
            VErr.SetErrorMsg(lErrorCode, sErrMessage);
        }
    }
    /// <summary>
    /// Copies the first row's columns into the given instance in the order below. If a conversion
    /// throws, for example Convert.ToInt32 on a DBNull value, the catch ends the copy, and the
    /// properties after that column keep their defaults.
    /// </summary>
    private void Initialise_CaseExpenseDetails(ref CaseExpenseDetails pyCaseExpenseDetails, ref DataTable pdtCaseExpenseDetails)
    {

        try
        {

            CaseExpenseDetails objCaseExpenseDetails = pyCaseExpenseDetails;
             objCaseExpenseDetails.ExpenseId = Convert.ToInt32(pdtCaseExpenseDetails.Rows[0]["ExpenseId"]);
             objCaseExpenseDetails.CaseId = Convert.ToInt32(pdtCaseExpenseDetails.Rows[0]["CaseId"]);
             objCaseExpenseDetails.CourtId = Convert.ToInt32(pdtCaseExpenseDetails.Rows[0]["CourtId"]);
             objCaseExpenseDetails.DateOfExpense = Convert.ToDateTime(pdtCaseExpenseDetails.Rows[0]["DateOfExpense"]);
             objCaseExpenseDetails.Amount = Convert.ToDouble(pdtCaseExpenseDetails.Rows[0]["Amount"]);
             // Text columns use ToString, so a DBNull value becomes an empty string rather than
             // null.
             objCaseExpenseDetails.MajorHead = pdtCaseExpenseDetails.Rows[0]["MajorHead"].ToString();
             objCaseExpenseDetails.SubMajorHead = pdtCaseExpenseDetails.Rows[0]["SubMajorHead"].ToString();
             objCaseExpenseDetails.MinorHead = pdtCaseExpenseDetails.Rows[0]["MinorHead"].ToString();
             objCaseExpenseDetails.DetailHead = pdtCaseExpenseDetails.Rows[0]["DetailHead"].ToString();
             objCaseExpenseDetails.ExpenditureFor = pdtCaseExpenseDetails.Rows[0]["ExpenditureFor"].ToString();
             objCaseExpenseDetails.Remarks = pdtCaseExpenseDetails.Rows[0]["Remarks"].ToString();
        }
        catch (Exception Ex)
        {
        }
    }
    #endregion
#region "IDisposable Support"
    /// <summary>
    /// The class holds no unmanaged resources; Dispose only suppresses finalization, which lets
    /// instances be used in using statements.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);

    }
#endregion
}
}
