/*
 * Holds one row of the C_ActionDetails table as properties and moves it to and from the database
 * as SQL text built by string concatenation. Create, Update and Delete each open a transaction
 * through ModVariables and pass its flag by reference to commit or roll back. They report failure
 * by assigning VErr instead of throwing, so a caller sets the properties, calls the method, then
 * checks VErr. GetCourtActionDetails returns a filtered, sorted DataTable, while
 * GetCourtActionDetailsByID reads one row and copies it into a fresh instance through
 * Initialise_CourtActionDetails. Both read methods return null when anything inside them throws.
 */
using System;
using System.Linq;

namespace HRMS
{
    public class CourtActionDetails:IDisposable
    {
        /// <summary>
        /// Filled from the ActionId column on load. Create leaves ActionId out of its column list,
        /// so only Update and Delete use this value, as the key in their WHERE clauses.
        /// </summary>
        private int _miActionId;
        /// <summary>
        /// Case and court ids are kept as strings although their properties are int. A new object
        /// holds null here, and CaseId then reads as 0, because Convert.ToInt32 of a null string
        /// returns 0.
        /// </summary>
        private string _miCaseId;
        private string _miCourtId;
        private string _msAppDemand;
        private string _msOrderNo;
        private DateTime _mdtOrderDate;
        private Double _mdAmtInInstallments;
        /// <summary>
        /// Loaded through Convert.ToInt16, so a stored count above 32767 makes the load fail.
        /// </summary>
        private Int16 _mstNoInstallments;
        private Double _mdInstallmentAmt;
        private Double _mdTotalPaid;
        /// <summary>
        /// Written to and read from the ActionMode column; the SQL text and the psActionMode filter
        /// use that column name, not Mode.
        /// </summary>
        private Byte _mbtMode;
        private string _msChequeNo;
        /// <summary>
        /// Stays default(DateTime) after a load when the row's cheque date is null.
        /// </summary>
        private DateTime _mdtDateofCheque;
        private string _msBankName;
        private string _msRemarks;
        private Byte _mbtAppealToUpperCourt;

        /// <summary>
        /// Assigned only inside the catch blocks of Create, Update and Delete; the success paths
        /// never touch it, so it is null until a write fails.
        /// </summary>
        public VError VErr;

        public CourtActionDetails()
        {
        }

        public int ActionId
        {
            get
            {
                return _miActionId;
            }
            set
            {
                _miActionId = value;
            }
        }

        public int CaseId
        {
            get
            {
                return Convert.ToInt32(_miCaseId);
            }
            set
            {
                _miCaseId =Convert.ToString(value);
            }
        }

        public int CourtId
        {
            get
            {
                return Convert.ToInt32(_miCourtId);
            }
            set
            {
                _miCourtId = Convert.ToString(value);
            }
        }

        public string AppDemand
        {
            get
            {
                return _msAppDemand;
            }
            set
            {
                _msAppDemand = value;
            }
        }

        public string OrderNo
        {
            get
            {
                return _msOrderNo;
            }
            set
            {
                _msOrderNo = value;
            }
        }

        public Double InstallmentAmt
        {
            get
            {
                return _mdInstallmentAmt;
            }
            set
            {
                _mdInstallmentAmt = value;
            }
        }

        public Double TotalPaid
        {
            get
            {
                return _mdTotalPaid;
            }
            set
            {
                _mdTotalPaid = value;
            }
        }

        public Byte Mode
        {
            get
            {
                return _mbtMode;
            }
            set
            {
                _mbtMode = value;
            }
        }

        public string ChequeNo
        {
            get
            {
                return _msChequeNo;
            }
            set
            {
                _msChequeNo = value;
            }
        }

        public DateTime DateofCheque
        {
            get
            {
                return _mdtDateofCheque;
            }
            set
            {
                _mdtDateofCheque = value;
            }
        }

        public string BankName
        {
            get
            {
                return _msBankName;
            }
            set
            {
                _msBankName = value;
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
                _msRemarks = value;
            }
        }

        public Byte AppealToUpperCourt
        {
            get
            {
                return _mbtAppealToUpperCourt;
            }
            set
            {
                _mbtAppealToUpperCourt = value;
            }
        }

        public DateTime OrderDate
        {
            get
            {
                return _mdtOrderDate;
            }
            set
            {
                _mdtOrderDate = value;
            }
        }

        public double AmtInInstallments
        {
            get
            {
                return _mdAmtInInstallments;
            }
            set
            {
                _mdAmtInInstallments = value;
            }
        }

        public short NoInstallments
        {
            get
            {
                return _mstNoInstallments;
            }
            set
            {
                _mstNoInstallments = value;
            }
        }

        //----------------------------------------------------
		//Type			: Public Function
		//Name			: Create
		//Created On	: 12-Apr-2006
		//Description	: Used to Insert Records Into C_ActionDetails
		//Parameters	: 
		//Return Values	: 
		//---------------------------------------------------

        public void CreateCourtActionDetails()
        {
	        // Receives the value BeginTransaction returns and is passed by reference to
	        // CommitTransaction or RollBackTransaction. It stays false if BeginTransaction throws
	        // before the assignment.
	        bool blnTrans = false; 

	        try {

                blnTrans = ModVariables.BeginTransaction();

		        // The fifteen columns here must line up one to one, in this order, with the
		        // fifteen values appended below; ActionId is not among them.
		        string tempVar2 = "INSERT INTO C_ActionDetails(" + "CaseId,CourtId,AppDemand,OrderNo,OrderDate,AmtInInstallments,NoInstallments,InstallmentAmt,TotalPaid," + "ActionMode,ChequeNo,DateofCheque,BankName,Remarks,AppealToUpperCourt) VALUES (";

		        // Numeric fields are concatenated unquoted; the amounts are written in the invariant
		        // culture's number format. Text and date fields go through GetQuote.
		        tempVar2 += ((CaseId)) + ",";
		        tempVar2 += ((CourtId)) + ",";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote(AppDemand, false) + ",";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote( OrderNo, false) + ",";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote( OrderDate, false) + ",";
		        // Example: 1500.5 is written as 1500.5 even where the current culture writes
		        // 1500,5. That comma would otherwise split one value into two and shift every
		        // later value by a column.
		        tempVar2 += Convert.ToString(AmtInInstallments, System.Globalization.CultureInfo.InvariantCulture) + ",";
		        tempVar2 += ((NoInstallments)) + ",";
		        tempVar2 += Convert.ToString(InstallmentAmt, System.Globalization.CultureInfo.InvariantCulture) + ",";
		        tempVar2 += Convert.ToString(TotalPaid, System.Globalization.CultureInfo.InvariantCulture) + ",";
		        // Mode fills ActionMode, the tenth column in the list.
		        tempVar2 += ((Mode)) + ",";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote( ChequeNo, false) + ",";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote( DateofCheque, false) + ",";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote( BankName, false) + ", ";
		        tempVar2 += RALNETEC.DataAccess.clsFunctions.GetQuote( Remarks, false) + ", ";
		        tempVar2 += ((AppealToUpperCourt)) + " )";
		        string sSQLStr = tempVar2;
                // AddData runs the statement; if it throws, the commit is skipped and control goes
                // to the catch below.
                RALNETEC.DataAccess.clsDataAccessFunctions.AddData(sSQLStr, "C_ActionDetails", "DataSource");

		        ModVariables.CommitTransaction(ref blnTrans);
	        } catch(Exception e){
                // The exception message is logged with today's date before the rollback; Update
                // and Delete make no such log call.
                RALNETEC.DataAccess.clsFunctions.ErrorLog(System.DateTime.Today, "CourtActionDetails", "CourtActionDetails", "Create CourtActionDetails", e.Message);
                ModVariables.RollBackTransaction(ref blnTrans);
		        VErr = new VError();
		        long nErrNumber;
		        string sErrMsg; 

		        String tempVar = e.Message.ToString();


		        // The message is compared for exact equality with each foreign key name. Only a
		        // message that is exactly that name maps to a specific code; any other text,
		        // including a longer message containing the name, falls to ERROR_UNKNOWN.
		        if( tempVar == "FK_C_ActionDetails_C_CaseDetails") {
		        nErrNumber = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        } else if( tempVar == "FK_C_ActionDetails_C_CourtDetails") {
		        nErrNumber = ModVariables.ERROR_NO_SUCH_COURT_EXIST;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        } else {
		        nErrNumber = ModVariables.ERROR_UNKNOWN;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        }

		        // The number and its message are stored on VErr and the method returns normally,
		        // so the caller sees the failure only through VErr.
		        VErr.SetErrorMsg(nErrNumber, sErrMsg);
	        } // Error Handling Exit Point
	        finally
	        {
	        } // Cleanup Exit Point

        }

        //----------------------------------------------------
        //Type			: Public Function
        //Name			: GetCourtActionDetails
        //Created On	: 10-Apr-2006
        //Description	: Used to fetch all Court Action details
        //Parameters	: 
        //Return Values	: 
        //----------------------------------------------------

        public System.Data.DataTable GetCourtActionDetails(string psActionId = "", string psCaseId = "", string psCourtId = "", string psSortOn = "OrderDate", bool pbSortOrder = true, string psActionMode = "-1")
        {

            System.Data.DataTable functionReturnValue = default(System.Data.DataTable);

            try
            {
                string sSQLStr = null;

                // WHERE(1=1) is always true, which lets each optional filter below be appended
                // with a leading AND whether or not an earlier filter was added.
                sSQLStr = "SELECT " + "ActionId,CaseId,CourtId,AppDemand,OrderNo, OrderDate,AmtInInstallments,NoInstallments, " + "InstallmentAmt,TotalPaid,ActionMode,ChequeNo,DateofCheque,BankName,Remarks,AppealToUpperCourt " + " FROM " + "C_ActionDetails " + " WHERE(1=1) ";

                // An empty string means no filter. Otherwise the value is a comma-separated list
                // such as " 4, 09" that ToIdList turns into 4,9 for the IN list.
                if (psActionId != "")
                {

                    sSQLStr = sSQLStr + " AND " + " ActionId IN (" + ToIdList(psActionId) + ")";
                }

                if (psCaseId != "")
                {

                    sSQLStr = sSQLStr + " AND " + " CaseId IN (" + ToIdList(psCaseId) + ")";
                }

                if (psCourtId != "")
                {

                    sSQLStr = sSQLStr + " AND " + " CourtId IN (" + ToIdList(psCourtId) + ")";
                }

                // The mode filter skips on "-1", not on an empty string. Passing "" here reaches
                // ToIdList, where the empty entry fails to parse and the method returns null.
                if (psActionMode != "-1")
                {

                    sSQLStr = sSQLStr + " AND " + " ActionMode IN (" + ToIdList(psActionMode) + ")";
                }

                // Example: psSortOn "OrderDate, CaseId" with pbSortOrder true gives "Order by
                // OrderDate,CaseId  Asc". The direction keyword applies only to the last listed
                // column.
                string tempVar3 = sSQLStr + " Order by " + ToSortColumns(psSortOn) + "  ";
                object tempVar4 = pbSortOrder == true ? "Asc" : "DESC";
                sSQLStr = Convert.ToString(tempVar3 + tempVar4);

                // Only the first table of the result is returned.
                functionReturnValue = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(sSQLStr, "", null, "DataSource").Tables[0];

            }
            catch (Exception)
            {

            }

            // Stays null when any step above throws, such as a bad id list or an unknown sort
            // column, because the catch block is empty.
            return functionReturnValue;

        }

        /// <summary>
        /// Parses each comma-separated entry as a long in the invariant culture and prints it back,
        /// so " 007,12" becomes "7,12". An empty or non-numeric entry throws FormatException, and a
        /// number beyond long range throws OverflowException.
        /// </summary>
        private static string ToIdList(string psIds)
        {
            return string.Join(",", psIds.Split(',').Select(s => long.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Accepts only names from the fixed column list, compared case-insensitively, and returns
        /// the trimmed names as the caller spelled them, so "orderdate, caseid" comes back as
        /// "orderdate,caseid". An empty string splits to one empty name and is rejected.
        /// </summary>
        private static string ToSortColumns(string psSortOn)
        {
            string[] columns = { "ActionId", "CaseId", "CourtId", "AppDemand", "OrderNo", "OrderDate", "AmtInInstallments", "NoInstallments", "InstallmentAmt", "TotalPaid", "ActionMode", "ChequeNo", "DateofCheque", "BankName", "Remarks", "AppealToUpperCourt" };
            string[] sortOn = psSortOn.Split(',').Select(s => s.Trim()).ToArray();
            if (sortOn.Any(s => !columns.Contains(s, StringComparer.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("Unknown sort column.", "psSortOn");
            }
            return string.Join(",", sortOn);
        }
        //----------------------------------------------------
		//Type			: Public Function
		//Name			: GetCourtActionDetailsByID
		//Created On	: 10-Apr-2006
		//Description	: Used to fetch the Court Action Details of one ActionId
		//Parameters	: 
		//Return Values	: 
		//----------------------------------------------------

        public CourtActionDetails GetCourtActionDetailsByID(long plActionId)
        {

            CourtActionDetails functionReturnValue = default(CourtActionDetails);

            try
            {
                // The long id is concatenated directly into the WHERE clause.
                string sSQLStr = "SELECT " + "ActionId,CaseId,CourtId,AppDemand,OrderNo, OrderDate,AmtInInstallments,NoInstallments, " + "InstallmentAmt,TotalPaid,ActionMode,ChequeNo,DateofCheque, " + "BankName,Remarks,AppealToUpperCourt " + "FROM " + "C_ActionDetails " + " WHERE(ActionId = " + (plActionId) + ")";
                System.Data.DataTable dtCourtActionDetails = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(sSQLStr, "", null, "DataSource").Tables[0];

                // No matching row returns null at once. A row that fails to convert throws from
                // Initialise_CourtActionDetails and also ends as null through the empty catch, so
                // null does not tell the two cases apart.
                if (dtCourtActionDetails.Rows.Count != 0)
                {

                    // A new object is filled rather than this one, so calling the method leaves
                    // the current instance's fields unchanged.
                    CourtActionDetails pyCourtActionDetails = new CourtActionDetails();

                    Initialise_CourtActionDetails(ref pyCourtActionDetails, dtCourtActionDetails);

                    functionReturnValue = pyCourtActionDetails;

                }
                else
                {

                    return null;

                }

            }
            catch (Exception)
            {

            }

            return functionReturnValue;

        }
        //----------------------------------------------------
		//Type			: Public Function
		//Name			: Update
		//Created On	: 12-Apr-2006
		//Description	: Used to Update Records Into C_ActionDetails
		//Parameters	: 
		//Return Values	: 
		//---------------------------------------------------

        public void UpdateCourtActionDetails()
        {
	        bool blnTrans = false; 

	        try{

                blnTrans = ModVariables.BeginTransaction();

                // Every column except ActionId is overwritten from the current properties, so an
                // unset numeric property writes its default, such as 0 for CaseId. An object whose
                // ActionId was never set matches ActionId 0.
                string tempVar2 = "UPDATE C_ActionDetails SET " + "CaseId = " + ((CaseId)) + ",  CourtId = " + ((CourtId)) + ",  AppDemand = " + RALNETEC.DataAccess.clsFunctions.GetQuote( AppDemand, false) + ",  OrderNo = " + RALNETEC.DataAccess.clsFunctions.GetQuote( OrderNo, false) + ",  OrderDate = " + RALNETEC.DataAccess.clsFunctions.GetQuote( OrderDate, false) + ",  AmtInInstallments = " + Convert.ToString(AmtInInstallments, System.Globalization.CultureInfo.InvariantCulture) + ",  NoInstallments = " + ((NoInstallments)) + ",  InstallmentAmt = " + Convert.ToString(InstallmentAmt, System.Globalization.CultureInfo.InvariantCulture) + ",  TotalPaid = " + Convert.ToString(TotalPaid, System.Globalization.CultureInfo.InvariantCulture) + ",  " + "ActionMode = " + ((Mode)) + ",  ChequeNo = " + RALNETEC.DataAccess.clsFunctions.GetQuote( ChequeNo, false) + ",  DateofCheque = " + RALNETEC.DataAccess.clsFunctions.GetQuote( DateofCheque, false) + ",  BankName = " + RALNETEC.DataAccess.clsFunctions.GetQuote( BankName, false) + ",  Remarks = " + RALNETEC.DataAccess.clsFunctions.GetQuote( Remarks, false) + ",  AppealToUpperCourt = " + ((AppealToUpperCourt)) + "  WHERE " + "ActionId = " + ((ActionId)) + " ";
		        string sSQLStr = tempVar2;

                RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(sSQLStr, "DataSource");

		        ModVariables.CommitTransaction(ref blnTrans);
	        } catch(Exception e){
                // Rolls back without the ErrorLog call that Create makes; the message-to-code
                // mapping below is the same as in Create.
                ModVariables.RollBackTransaction(ref blnTrans);
		        VErr = new VError();
		        long nErrNumber;
		        string sErrMsg; 
                String tempVar = e.Message.ToString();


		        if( tempVar == "FK_C_ActionDetails_C_CaseDetails") {
		        nErrNumber = ModVariables.ERROR_NO_SUCH_CASE_PRESENT;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        } else if( tempVar == "FK_C_ActionDetails_C_CourtDetails") {
		        nErrNumber = ModVariables.ERROR_NO_SUCH_COURT_EXIST;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        } else {
		        nErrNumber = ModVariables.ERROR_UNKNOWN;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        }

		        VErr.SetErrorMsg(nErrNumber, sErrMsg);

	        } // Error Handling Exit Point
	        finally
	        {
	        } // Cleanup Exit Point

        }

        //----------------------------------------------------
		//Type			: Public Function
		//Name			: Delete
		//Created On	: 12-Apr-2006
		//Description	: Used to delete Records from C_ActionDetails on the basis of ActionId
		//Parameters	: 
		//Return Values	: 
		//---------------------------------------------------

        public void DeleteCourtActionDetails()
        {
	        bool blnTrans = false; 

	        try {

                blnTrans = ModVariables.BeginTransaction();

		        // Rows are matched by ActionId alone, so an unset ActionId of 0 targets ActionId
		        // 0.
		        string tempVar2 = "DELETE FROM C_ActionDetails" + " WHERE ActionId = " + ((ActionId)) + "";
		        string sSQLStr = tempVar2;
                RALNETEC.DataAccess.clsDataAccessFunctions.DeleteData(sSQLStr, "DataSource");

		        ModVariables.CommitTransaction(ref blnTrans);
	        } catch(Exception){
                ModVariables.RollBackTransaction(ref blnTrans);
		        VErr = new VError();
		        long nErrNumber;
		        string sErrMsg; 

		        // The exception is not inspected here, so every delete failure, whatever its
		        // cause, is reported as ERROR_UNKNOWN.
		        nErrNumber = ModVariables.ERROR_UNKNOWN;
		        sErrMsg = ModVariables.GetErrorMessage(nErrNumber);
		        VErr.SetErrorMsg(nErrNumber, sErrMsg);
	        } // Error Handling Exit Point
	        finally
	        {
	        } // Cleanup Exit Point

        }
        //----------------------------------------------------
		//Type			: Private Function
		//Name			: Initialise CourtActionDetails
		//Created On	: 10-Apr-2006
		//Description	: Fills the CourtActionDetails object from the first row of the DataTable.
		//Parameters	: ByRef pyCourtActionDetails --> CourtActionDetails Class object, pdtCourtActionDetails --> DataTable
		//Return Values	: 
		//----------------------------------------------------

        private void Initialise_CourtActionDetails(ref CourtActionDetails pyCourtActionDetails, System.Data.DataTable pdtCourtActionDetails)
        {
            try
            {

                // Only the first row is read. A null cheque date (no cheque) stays the default
                // date. Any other conversion failure, such as a value too large for Int16 or Byte,
                // is raised to the caller, so no partly filled object comes back.
                pyCourtActionDetails.ActionId = Convert.ToInt32(pdtCourtActionDetails.Rows[0]["ActionId"]);
                // Convert.ToInt32 of a DBNull throws InvalidCastException, so a null id column
                // fails the load.
                pyCourtActionDetails.CaseId = Convert.ToInt32(pdtCourtActionDetails.Rows[0]["CaseId"]);
                pyCourtActionDetails.CourtId = Convert.ToInt32(pdtCourtActionDetails.Rows[0]["CourtId"]);

                // Convert.ToString turns a DBNull text column into an empty string, so text
                // properties loaded here are never null.
                pyCourtActionDetails.AppDemand = Convert.ToString(pdtCourtActionDetails.Rows[0]["AppDemand"]);
                pyCourtActionDetails.OrderNo = Convert.ToString(pdtCourtActionDetails.Rows[0]["OrderNo"]);
                pyCourtActionDetails.OrderDate = Convert.ToDateTime(pdtCourtActionDetails.Rows[0]["OrderDate"]);

                pyCourtActionDetails.AmtInInstallments = Convert.ToDouble(pdtCourtActionDetails.Rows[0]["AmtInInstallments"]);
                pyCourtActionDetails.NoInstallments = Convert.ToInt16(pdtCourtActionDetails.Rows[0]["NoInstallments"]);
                pyCourtActionDetails.InstallmentAmt = Convert.ToDouble(pdtCourtActionDetails.Rows[0]["InstallmentAmt"]);
                pyCourtActionDetails.TotalPaid = Convert.ToDouble(pdtCourtActionDetails.Rows[0]["TotalPaid"]);

                pyCourtActionDetails.Mode = Convert.ToByte(pdtCourtActionDetails.Rows[0]["ActionMode"]);
                pyCourtActionDetails.ChequeNo = Convert.ToString(pdtCourtActionDetails.Rows[0]["ChequeNo"]);
                pyCourtActionDetails.DateofCheque = pdtCourtActionDetails.Rows[0]["DateofCheque"] == DBNull.Value ? default(DateTime) : Convert.ToDateTime(pdtCourtActionDetails.Rows[0]["DateofCheque"]);
                pyCourtActionDetails.BankName = Convert.ToString(pdtCourtActionDetails.Rows[0]["BankName"]);
                pyCourtActionDetails.Remarks = Convert.ToString(pdtCourtActionDetails.Rows[0]["Remarks"]);
                pyCourtActionDetails.AppealToUpperCourt = Convert.ToByte(pdtCourtActionDetails.Rows[0]["AppealToUpperCourt"]);

                return;
            }
            catch (Exception)
            {

                // Rethrows with the original stack trace; GetCourtActionDetailsByID swallows it
                // and returns null.
                throw;

            }

        }
        #region IDisposable Support
        /// <summary>
        /// No resources are released here. The method only calls GC.SuppressFinalize, and this
        /// class declares no finalizer, so disposing leaves the object's state unchanged.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
