/*
 * Keeps one login record in memory and reads or writes the Person_LoginDetails table for it
 * through clsDataAccessFunctions. Add and Delete each open a transaction on the "DataSource"
 * connection and run one statement built from the fields. They then commit, or on any exception
 * roll back and write an error log entry instead of rethrowing. GetLogins is a read query that
 * filters on its own arguments rather than on the fields. Callers set the properties first: Add
 * uses OrgID, PersonID, LoginName, LoginDate and IPaddress, and Delete uses only Id.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using RALNETEC.DataAccess;

namespace HRMS
{
    public class Person_LoginDetails
    {
        #region "Class Variables"
        private int miId;
        private int miOrgID;
        private int miPersonID;
        private String msLoginName;
        private DateTime mdtLoginDate;
        private String msIPaddress;
        #endregion

        #region "Data Properties"
        public Person_LoginDetails()
        {
        }

        public int Id
        {
            get { return miId; }
            set { miId = value; }
        }

        public int OrgID
        {
            get { return miOrgID; }
            set { miOrgID = value; }
        }

        public int PersonID
        {
            get { return miPersonID; }
            set { miPersonID = value; }
        }

        public string LoginName
        {
            get { return msLoginName; }
            set { msLoginName = value; }
        }

        public DateTime LoginDate
        {
            get { return mdtLoginDate; }
            set { mdtLoginDate = value; }
        }
        
        public string IPaddress
        {
            get { return msIPaddress; }
            set { msIPaddress = value; }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Inserts the current field values and stores the key that AddData returns in miId, so Id
        /// is filled only after a successful insert. If any step throws, the transaction is rolled
        /// back, the error is logged and miId keeps its previous value.
        /// </summary>
        public object Add()
        {
            object functionReturnValue = null;
            try
            {
                bool loopTrans = false;

                loopTrans = clsDataAccessFunctions.BeginTrans("DataSource");

                string lsSQL = "INSERT INTO Person_LoginDetails(OrgID, PersonID, LoginName, LoginDate, IPaddress )" + "VALUES(" + miOrgID + "," + miPersonID + "," + clsFunctions.GetQuote(msLoginName) + "," + clsFunctions.GetQuote(mdtLoginDate) + "," + clsFunctions.GetQuote(msIPaddress) + ")";
                miId = (int)clsDataAccessFunctions.AddData(lsSQL, "Person_LoginDetails");

                clsDataAccessFunctions.CommitTrans(ref loopTrans);

            }
            catch (Exception ex)
            {
                // RollBackTrans takes its flag by reference, so a local set to true is passed. The
                // log entry is stamped with DateTime.Today, which carries the date only and no
                // time of day.
                bool lbRollBack = true;
                clsDataAccessFunctions.RollBackTrans(ref lbRollBack, "DataSource");
                clsFunctions.ErrorLog(System.DateTime.Today, "HRMS", "Person_LoginDetails", "Add", ex.Message);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Deletes by the Id property alone and ignores the other fields, so Id must be set first,
        /// for example by a successful Add or from the ID column of a GetLogins row.
        /// </summary>
        public object Delete()
        {
            object functionReturnValue = null;
            try
            {
                bool loopTrans = false;

                loopTrans = clsDataAccessFunctions.BeginTrans("DataSource");

                string lsSQL = "DELETE Person_LoginDetails WHERE ID = " + miId + "";
                clsDataAccessFunctions.DeleteData(lsSQL);

                clsDataAccessFunctions.CommitTrans(ref loopTrans);

            }
            catch (Exception ex)
            {
                bool lbRollBack = true;
                clsDataAccessFunctions.RollBackTrans(ref lbRollBack, "DataSource");
                clsFunctions.ErrorLog(System.DateTime.Today, "HRMS", "Person_LoginDetails", "Delete", ex.Message);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// The parameters share the field names and shadow them, so the filter uses only the
        /// arguments, and -1 means no filter on that column. Example: GetLogins(4) appends only
        /// "And OrgID=4" after the always-true 1=1, and rows come back ordered by ID. On an
        /// exception the error is logged and null is returned.
        /// </summary>
        public DataSet GetLogins(int miOrgID = -1, int miPersonID = -1)
        {
            DataSet functionReturnValue = null;
            try
            {
                string lsSQL = "Select ID, OrgID, PersonID, LoginName, LoginDate, IPaddress " 
                + " From Person_LoginDetails Where 1=1 ";
                if (miOrgID != -1)
                    lsSQL = lsSQL + " And OrgID=" + miOrgID;
                if (miPersonID != -1)
                    lsSQL = lsSQL + " And PersonID=" + miPersonID;
                lsSQL = lsSQL + " Order By ID ASC ";
                DataSet dtData = clsDataAccessFunctions.GetData(lsSQL);
                functionReturnValue = dtData;
            }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(System.DateTime.Today, "HRMS", "Person_LoginDetails", "GetLogins", ex.Message);
            }
            return functionReturnValue;
        }
        #endregion
    }
}
