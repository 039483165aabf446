/*
 * Maps rows of the C_MstCourtName table to CourtName objects and runs create, read, update and
 * delete as SQL text through clsDataAccessFunctions against the "DataSource" connection. Callers
 * set the nine text properties before CreateCourtName or UpdateCourtName, and UpdateCourtName and
 * DeleteCourtName act on the row whose key equals CourtNameId, so that key must be set first, for
 * example from GetCourtNameByID. The three write methods run inside a ModVariables transaction and
 * do not throw on a failed statement: they roll back and assign VErr a new VError with an error
 * code and message. VErr is assigned only in those catch blocks and never cleared, so a value from
 * an earlier failure on the same instance stays set after a later success. The two read methods
 * return null on failure.
 */
using System;
using System.Linq;
using System.Data;
using RALNETEC.DataAccess;

namespace HRMS
{
    #region DataObjects
    /// <summary>
    /// CourtName
    /// </summary>
    public class CourtName : IDisposable
    {
        /// <summary>
        /// Key used by the WHERE clauses of UpdateCourtName and DeleteCourtName; CreateCourtName
        /// does not supply or set it.
        /// </summary>
        private int _miCourtNameId;
        /// <summary>
        /// Stored in and read from the column CourtName.
        /// </summary>
        private string _msName;
        private string _msCourtType;
        private string _msBenchName;
        private string _msAuthority;
        private string _msAddress;
        private string _msContactNumber;
        private string _msState;
        private string _msDistrict;
        private string _msTehsil;
        /// <summary>
        /// Null until a write method fails on this instance, then holds the error code and message
        /// chosen in that method's catch block.
        /// </summary>
        public VError VErr;

        #region Public Properties

        /// <summary>
        /// Gets and sets the CourtNameId
        /// </summary>
        public int CourtNameId
        {
            get { return _miCourtNameId; }
            set { _miCourtNameId = value; }
        }

        /// <summary>
        /// Gets and sets the Name
        /// </summary>
        public string Name
        {
            get { return _msName; }
            set { _msName = value; }
        }
        /// <summary>
        /// Gets and sets the CourtType
        /// </summary>
        public string CourtType
        {
            get { return _msCourtType; }
            set { _msCourtType = value; }
        }
        /// <summary>
        /// Gets and sets the BenchName
        /// </summary>
        public string BenchName
        {
            get { return _msBenchName; }
            set { _msBenchName = value; }
        }
        /// <summary>
        /// Gets and sets the Authority
        /// </summary>
        public string Authority
        {
            get { return _msAuthority; }
            set { _msAuthority = value; }
        }
        /// <summary>
        /// Gets and sets the Address
        /// </summary>
        public string Address
        {
            get { return _msAddress; }
            set { _msAddress = value; }
        }
        /// <summary>
        /// Gets and sets the ContactNumber
        /// </summary>
        public string ContactNumber
        {
            get { return _msContactNumber; }
            set { _msContactNumber = value; }
        }
        /// <summary>
        /// Gets and sets the State
        /// </summary>
        public string State
        {
            get { return _msState; }
            set { _msState = value; }
        }
        /// <summary>
        /// Gets and sets the District
        /// </summary>
        public string District
        {
            get { return _msDistrict; }
            set { _msDistrict = value; }
        }
        /// <summary>
        /// Gets and sets the Tehsil
        /// </summary>
        public string Tehsil
        {
            get { return _msTehsil; }
            set { _msTehsil = value; }
        }
        #endregion

        #region Public Routines

        /// <summary>
        /// Inserts the nine text properties as a new row; the key column is not in the INSERT list.
        /// </summary>
        public void CreateCourtName()
        {
            bool lbTransaction = false;

            // BeginTransaction
            lbTransaction = ModVariables.BeginTransaction();
            // The transaction is begun above, outside this try, so an exception from
            // BeginTransaction reaches the caller instead of becoming VErr; the flag goes by ref
            // to CommitTransaction or RollBackTransaction, so both share one value.
            try
            {
                string sMessage;
                string sSQL;

                // Values follow the same order as the nine listed columns; a new column must be
                // added at the same position in both lists.
                sSQL = "INSERT INTO C_MstCourtName(CourtName,CourtType,BenchName,Authority,Address,ContactNumber,State,District,Tehsil) VALUES (" +
                clsFunctions.GetQuote(this.Name, false) + "," +
                clsFunctions.GetQuote(this.CourtType, false) + "," +
                clsFunctions.GetQuote(this.BenchName, false) + "," +
                clsFunctions.GetQuote(this.Authority, false) + "," +
                clsFunctions.GetQuote(this.Address, false) + "," +
                clsFunctions.GetQuote(this.ContactNumber, false) + "," +
                clsFunctions.GetQuote(this.State, false) + "," +
                clsFunctions.GetQuote(this.District, false) + "," +
                clsFunctions.GetQuote(this.Tehsil, false) + " )";

                // The return value of AddData is discarded, so this object's CourtNameId is
                // unchanged after the insert.
                clsDataAccessFunctions.AddData(sSQL, "C_MstCourtName", "DataSource");

                ModVariables.CommitTransaction(ref lbTransaction);
            }
            catch (Exception Exc)
            {
                // Only this write method logs to ErrorLog; it records the exception text with
                // today's date, while VErr gets the generic ERROR_UNKNOWN message instead.
                clsFunctions.ErrorLog(DateTime.Today, "CourtName", "CourtName", "Create CourtName", Exc.Message);
                ModVariables.RollBackTransaction(ref lbTransaction);
                VErr = new VError();
                long lId = ModVariables.ERROR_UNKNOWN;
                string sMessage = ModVariables.GetErrorMessage(lId);
                VErr.SetErrorMsg(lId, sMessage);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Builds a filtered SELECT; every filter whose parameter is null or empty is left out, so
        /// a call with no arguments returns all rows sorted by CourtName ascending. WHERE(1=1) lets
        /// each filter start with AND whether or not one came before it.
        /// </summary>
        public DataTable GetCourtNames(string psCourtNameId = "", string psName = "", string psCourtType = "", string psBenchName = "", string psAuthority = "", string psSortOn = "CourtName", bool pbSortOrder = true)
        {
            DataTable dtCourtName = default(DataTable);

            try
            {
                string sSQL;
                sSQL = "SELECT CourtNameId,CourtName,CourtType,BenchName,Authority,Address, ContactNumber,State,District,Tehsil " +
                 " FROM C_MstCourtName  WHERE(1=1) ";
                if (!string.IsNullOrEmpty(psCourtNameId))
                {
                    // Only digits, commas and whitespace pass, so "3, 7" yields CourtNameId IN (3,
                    // 7), while "3;7" returns null at once without querying.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(psCourtNameId, @"^[0-9,\s]+$")) return dtCourtName;
                    sSQL = sSQL + " AND  CourtNameId IN (" + psCourtNameId + ")";
                }
                // Filters on the column CourtName, as the select list and INSERT use.
                if (!string.IsNullOrEmpty(psName)) sSQL = sSQL + " AND  CourtName IN (" + clsFunctions.GetQuoteForIn(psName) + ")";
                // These filters take their IN list from clsFunctions.GetQuoteForIn rather than
                // using the raw parameter as the key filter does.
                if (!string.IsNullOrEmpty(psCourtType)) sSQL = sSQL + " AND  CourtType IN (" + clsFunctions.GetQuoteForIn(psCourtType) + ")";
                if (!string.IsNullOrEmpty(psBenchName)) sSQL = sSQL + " AND  BenchName IN (" + clsFunctions.GetQuoteForIn(psBenchName) + ")";
                if (!string.IsNullOrEmpty(psAuthority)) sSQL = sSQL + " AND  Authority IN (" + clsFunctions.GetQuoteForIn(psAuthority) + ")";
                // A null psSortOn becomes an empty string, which fails this pattern because it
                // needs at least one character, so it falls back to CourtName like any value with
                // other characters; "State, District" passes.
                if (!System.Text.RegularExpressions.Regex.IsMatch(psSortOn ?? "", @"^[A-Za-z0-9_.\[\], ]+$")) psSortOn = "CourtName";
                sSQL = sSQL + " Order by " + psSortOn + "  " + (pbSortOrder == true ? "Asc" : "DESC");

                // Only the first table of the result is used; any exception here, or earlier, ends
                // in the empty catch and the method returns null.
                dtCourtName = clsDataAccessFunctions.GetData(sSQL, "", null, "DataSource").Tables[0];

            }
            catch (Exception Ex)
            {
            }
            finally
            {

            }

            // Null when the key list was rejected or the query failed, so callers must check for
            // null before reading Rows.
            return dtCourtName;
        }

        /// <summary>
        /// To Fetch the single row from CourtName
        /// </summary>

        public CourtName GetCourtNameByID(long plCourtNameId)
        {
            // Returns a new instance and leaves the fields of this one untouched.
            CourtName objReturn = default(CourtName);

            try
            {
                string sSQL = "SELECT CourtNameId,CourtName,CourtType,BenchName,Authority,Address, ContactNumber,State,District,Tehsil" +
                 " FROM C_MstCourtName  WHERE(CourtNameId = " + plCourtNameId + ")";

                // The long key is concatenated as a number; Initialise_CourtName later narrows the
                // stored key with Convert.ToInt32.
                DataTable dt = clsDataAccessFunctions.GetData(sSQL, "", null, "DataSource").Tables[0];

                // No matching row leaves objReturn at its default of null.
                if (dt.Rows.Count > 0)
                {
                    objReturn = new CourtName();
                    // Only row 0 is read. Initialise_CourtName sets properties on the object
                    // objReturn refers to, so objReturn comes back filled.
                    Initialise_CourtName(ref objReturn, dt);
                }

                return objReturn;


            }
            catch (Exception Exc)
            {

            }
            finally
            {

            }
            // Reached only after an exception, so a failed query and a missing row both give null.
            return null;
        }

        /// <summary>
        /// Overwrites all nine columns from the current properties, so every property must hold the
        /// intended value, usually after a load through GetCourtNameByID, or the unchanged columns
        /// are overwritten too.
        /// </summary>
        public void UpdateCourtName()
        {
            bool lbTransaction = false;

            // Here BeginTransaction is inside the try, so a failure to start also ends in rollback
            // and VErr; unlike CreateCourtName, nothing is written to ErrorLog.
            try
            {

                // BeginTransaction
                lbTransaction = ModVariables.BeginTransaction();

                string sMessage, sSQL;

                sSQL = "UPDATE C_MstCourtName SET CourtName = " + clsFunctions.GetQuote(this.Name, false) + "," +
                 " CourtType = " + clsFunctions.GetQuote(this.CourtType, false) + "," +
                 " BenchName = " + clsFunctions.GetQuote(this.BenchName, false) + "," +
                 " Authority = " + clsFunctions.GetQuote(this.Authority, false) + "," +
                 " Address = " + clsFunctions.GetQuote(this.Address, false) + "," +
                 " ContactNumber = " + clsFunctions.GetQuote(this.ContactNumber, false) + "," +
                 " State = " + clsFunctions.GetQuote(this.State, false) + "," +
                 " District = " + clsFunctions.GetQuote(this.District, false) + "," +
                 " Tehsil = " + clsFunctions.GetQuote(this.Tehsil, false) + "  " +
                " WHERE CourtNameId = " + this.CourtNameId + " ";
                // The number of rows changed is not checked, so a CourtNameId matching no row
                // gives no VErr.
                clsDataAccessFunctions.UpdateData(sSQL, "DataSource");

                ModVariables.CommitTransaction(ref lbTransaction);
            }
            catch (Exception Exc)
            {
                ModVariables.RollBackTransaction(ref lbTransaction);
                VErr = new VError();
                long lId = ModVariables.ERROR_UNKNOWN;
                string sMessage = ModVariables.GetErrorMessage(lId);
                VErr.SetErrorMsg(lId, sMessage);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Deletes the row whose key equals CourtNameId and turns a failure into a VErr code chosen
        /// from the exception message.
        /// </summary>
        public void DeleteCourtName()
        {
            bool lbTransaction = false;

            try
            {
                // BeginTransaction
                lbTransaction = ModVariables.BeginTransaction();

                string sSQL;
                string sMessage;

                sSQL = "DELETE FROM C_MstCourtName WHERE CourtNameId = " + this.CourtNameId + "";
                clsDataAccessFunctions.DeleteData(sSQL, "DataSource");

                ModVariables.CommitTransaction(ref lbTransaction);

            }
            catch (Exception Ex)
            {
                ModVariables.RollBackTransaction(ref lbTransaction);
                VErr = new VError();
                string sType = Ex.Message;
                long lId;
                string sMessage;
                // The switch compares the whole message, so a code other than ERROR_UNKNOWN is
                // chosen only when the message is exactly one of the two constraint names; text
                // that merely contains a name goes to default.
                switch (sType)
                {
                    // Petitioner and respondent references map to the same code, so the caller
                    // cannot tell which one blocked the delete.
                    case "FK_C_CourtDetails_C_MstCourtName_Petitioner":
                        {
                            lId = ModVariables.ERROR_REFERENCE_WITH_COURTDETAILS;
                            sMessage = ModVariables.GetErrorMessage(lId);
                            break;
                        }

                    case "FK_C_CourtDetails_C_MstCourtName_Respondent":
                        {
                            lId = ModVariables.ERROR_REFERENCE_WITH_COURTDETAILS;
                            sMessage = ModVariables.GetErrorMessage(lId);
                            break;
                        }

                    default:
                        {
                            lId = ModVariables.ERROR_UNKNOWN;
                            sMessage = ModVariables.GetErrorMessage(lId);
                            break;
                        }
                }
                VErr.SetErrorMsg(lId, sMessage);
            }
            finally
            {
            }
        }
        #endregion
        #region Private Routines

        /// <summary>
        /// Copies row 0 of the table onto the given object. Convert.ToString turns a DBNull into an
        /// empty string, but Convert.ToInt32 throws on DBNull; any exception stops the copy at that
        /// column and is ignored, leaving later properties at their previous values.
        /// </summary>
        private void Initialise_CourtName(ref CourtName pyCourtName, DataTable pdtCourtName)
        {
            try
            {
                CourtName objCourtName = pyCourtName;
                objCourtName.CourtNameId = Convert.ToInt32(pdtCourtName.Rows[0]["CourtNameId"]);
                objCourtName.Name = Convert.ToString(pdtCourtName.Rows[0]["CourtName"]);
                objCourtName.CourtType = Convert.ToString(pdtCourtName.Rows[0]["CourtType"]);
                objCourtName.BenchName = Convert.ToString(pdtCourtName.Rows[0]["BenchName"]);
                objCourtName.Authority = Convert.ToString(pdtCourtName.Rows[0]["Authority"]);
                objCourtName.Address = Convert.ToString(pdtCourtName.Rows[0]["Address"]);
                objCourtName.ContactNumber = Convert.ToString(pdtCourtName.Rows[0]["ContactNumber"]);
                objCourtName.State = Convert.ToString(pdtCourtName.Rows[0]["State"]);
                objCourtName.District = Convert.ToString(pdtCourtName.Rows[0]["District"]);
                objCourtName.Tehsil = Convert.ToString(pdtCourtName.Rows[0]["Tehsil"]);
                // Clears only the local copy; the caller's reference still points to the filled
                // object.
                objCourtName = null;

            }
            catch (Exception Ex)
            {
            }
            finally
            {
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Releases no resources; it only calls GC.SuppressFinalize, so a using block around an
        /// instance does nothing else.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
    #endregion
}
