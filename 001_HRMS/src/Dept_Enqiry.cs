/*
 * Holds one departmental enquiry row from DE_EnqiryDetails, loads it by key, saves it and deletes
 * it, and lists enquiries with the accused employee's name and office location. GetmyDetails fills
 * this instance through FillData; SaveDeptEnquiry inserts when ID is zero or less and then stores
 * the key returned by AddData in ID, otherwise it updates the row with that ID; Delete removes the
 * row with the current ID. Load, save and delete rethrow exceptions to the caller, save after
 * rolling back, while the static list method returns null on failure.
 */
using System;
using System.Data;
using System.Globalization;
using RALNETEC.DataAccess;

namespace HRMS
{
    public class Dept_Enqiry
    {
        /// <summary>
        /// Zero or less means not yet stored and makes SaveDeptEnquiry insert; a positive value
        /// makes it update that row.
        /// </summary>
        private long mlID;
        private int miAccusedEmpId;
        private int miOfficeId;
        private string msLetterRefNo;
        /// <summary>
        /// DateTime fields start at DateTime.MinValue when never set, and SaveDeptEnquiry writes
        /// that value as well.
        /// </summary>
        private DateTime mdtLetterRefDate;
        private int miRefById;
        private string msAppointmentOrderNo;
        private DateTime mdtInspectionDate;
        private string msDeptEnquiryProcess;
        private DateTime mdtDateOfDeptEnqiry;
        private int miStatus;
        private string msReason;
        private string msDisciplinaryAction;
        private string msPunishmentOrder;
        private string msEconomicCrimeInvistigationProcess;
        private string msRemark;
        /// <summary>
        /// Leaves every field at its default, so ID is 0 and a first SaveDeptEnquiry inserts.
        /// </summary>
        public Dept_Enqiry()
        { }
        public long ID
        {
            get { return mlID; }
            set { mlID = value; }
        }
        /// <summary>
        /// Stored as AccusedEmpId and joined to Person.PersonId in getDepartmentalEnquires.
        /// </summary>
        public int AccusedEmployeeId
        {
            get { return miAccusedEmpId; }
            set { miAccusedEmpId = value; }
        }
        public int OfficeId
        {
            get { return miOfficeId; }
            set { miOfficeId = value; }
        }
        public string LetterRefNumber
        {
            get { return msLetterRefNo; }
            set { msLetterRefNo = value; }
        }
        public DateTime LetterRefDate
        {
            get { return mdtLetterRefDate; }
            set { mdtLetterRefDate = value; }
        }
        /// <summary>
        /// Stored in the column RefById.
        /// </summary>
        public int ReferanceById
        {
            get { return miRefById; }
            set { miRefById = value; }
        }
        public string AppointmentOrderNo
        {
            get { return msAppointmentOrderNo; }
            set { msAppointmentOrderNo = value; }
        }
        public DateTime InspectionDate
        {
            get { return mdtInspectionDate; }
            set { mdtInspectionDate = value; }
        }
        public string DepartmentalEnquiryProcess
        {
            get { return msDeptEnquiryProcess; }
            set { msDeptEnquiryProcess = value; }
        }
        public DateTime DateOfDeptEnqiry
        {
            get { return mdtDateOfDeptEnqiry; }
            set { mdtDateOfDeptEnqiry = value; }
        }
        public int Status
        {
            get { return miStatus; }
            set { miStatus = value; }
        }
        public string Reason
        {
            get { return msReason; }
            set { msReason = value; }
        }
        public string DisciplinaryAction
        {
            get { return msDisciplinaryAction; }
            set { msDisciplinaryAction = value; }
        }
        /// <summary>
        /// Stored in the column EconomiccrimeInvesProcess.
        /// </summary>
        public string CrimeInvistigationProcess
        {
            get { return msEconomicCrimeInvistigationProcess; }
            set { msEconomicCrimeInvistigationProcess = value; }
        }
        public string PunishmentOrder
        {
            get { return msPunishmentOrder; }
            set { msPunishmentOrder = value; }
        }
        public string Remark
        {
            get { return msRemark; }
            set { msRemark = value; }
        }

        //'' To get the detail of complete  Enquiry
        public void GetmyDetails(Int64 piID)
        {
            // When no row has the key, this instance keeps all its previous values, ID included,
            // and no error is raised; only row 0 is copied.
            try
            {
                string sSQL = "SELECT * FROM DE_EnqiryDetails WHERE ID = " + piID;
                DataTable dtDeptEnquiry = clsDataAccessFunctions.GetData(sSQL, "", null, "DataSource").Tables[0];
                if (dtDeptEnquiry.Rows.Count > 0) FillData(dtDeptEnquiry.Rows[0]);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Convert.ToString turns DBNull into an empty string, while Convert.ToInt32 and
        /// Convert.ToDateTime throw on DBNull. On a throw, the properties copied before that column
        /// hold the new row's values and the rest keep old ones, and the exception goes to the
        /// caller.
        /// </summary>
        private void FillData(DataRow pdtDeptEnquiry)
        {
            try
            {
                ID = Convert.ToInt64(pdtDeptEnquiry["ID"]);
                AccusedEmployeeId = Convert.ToInt32(pdtDeptEnquiry["AccusedEmpId"]);
                OfficeId = Convert.ToInt32(pdtDeptEnquiry["OfficeId"]);
                LetterRefNumber = Convert.ToString(pdtDeptEnquiry["LetterRefNo"]);
                LetterRefDate = Convert.ToDateTime(pdtDeptEnquiry["LetterRefDate"]);
                ReferanceById = Convert.ToInt32(pdtDeptEnquiry["RefById"]);
                AppointmentOrderNo = Convert.ToString(pdtDeptEnquiry["AppointmentOrderNo"]);
                InspectionDate = Convert.ToDateTime(pdtDeptEnquiry["InspectionDate"]);
                DepartmentalEnquiryProcess = Convert.ToString(pdtDeptEnquiry["DeptEnquiryProcess"]);
                DateOfDeptEnqiry = Convert.ToDateTime(pdtDeptEnquiry["DateOfDeptEnqiry"]);
                Status = Convert.ToInt32(pdtDeptEnquiry["Status"]);
                Reason = Convert.ToString(pdtDeptEnquiry["Reason"]);
                DisciplinaryAction = Convert.ToString(pdtDeptEnquiry["DisciplinaryAction"]);
                CrimeInvistigationProcess = Convert.ToString(pdtDeptEnquiry["EconomiccrimeInvesProcess"]);
                PunishmentOrder = Convert.ToString(pdtDeptEnquiry["PunishmentOrder"]);
                Remark = Convert.ToString(pdtDeptEnquiry["Remark"]);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Always returns null; the outcome shows through ID and through an exception on failure.
        /// </summary>
        public object SaveDeptEnquiry()
        {
            {
                bool lbTransaction = default(bool);
                // BeginTransaction
                lbTransaction = clsDataAccessFunctions.BeginTrans("DataSource");
                try
                {

                    string sSQL;

                    // The branch is chosen only by ID, so an object loaded by GetmyDetails updates
                    // its row and a new object inserts.
                    if (ID <= 0)
                    {
                        // Dates are written as the .Date part inside quotes, so the time of day is
                        // dropped and the text uses the culture-independent yyyyMMdd form.
                        sSQL = "INSERT INTO DE_EnqiryDetails (AccusedEmpId,OfficeId,LetterRefNo,LetterRefDate,RefById,AppointmentOrderNo," +
                           "InspectionDate,DeptEnquiryProcess,DateOfDeptEnqiry,Status,Reason,DisciplinaryAction,EconomiccrimeInvesProcess,PunishmentOrder,Remark) VALUES (" +
                           this.AccusedEmployeeId + "," + this.OfficeId + "," + clsFunctions.GetQuote(this.LetterRefNumber, false) + ",'" + this.LetterRefDate.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'," + this.ReferanceById + "," +
                           clsFunctions.GetQuote(this.AppointmentOrderNo, false) + ",'" + this.InspectionDate.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'," + clsFunctions.GetQuote(this.DepartmentalEnquiryProcess, false) + ",'" + this.DateOfDeptEnqiry.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'," +
                           this.Status + "," + clsFunctions.GetQuote(this.Reason, false) + "," + clsFunctions.GetQuote(this.DisciplinaryAction, false) + "," +
                           clsFunctions.GetQuote(this.CrimeInvistigationProcess, false) + "," + clsFunctions.GetQuote(this.PunishmentOrder, false) + "," + clsFunctions.GetQuote(this.Remark, false) + ")";

                        // ID takes whatever AddData returns; when that is positive, a second call
                        // on the same object runs the UPDATE branch instead of inserting again.
                        this.ID = clsDataAccessFunctions.AddData(sSQL, "DE_EnqiryDetails", "DataSource");
                    }
                    else
                    {
                        // Writes every column from the current properties, matched on ID; fields
                        // never set are written with their defaults, such as 0 for the ids and
                        // DateTime.MinValue for the dates.
                        sSQL = "UPDATE DE_EnqiryDetails SET AccusedEmpId=" + this.AccusedEmployeeId + ",OfficeId=" + this.OfficeId + "" +
                                  ",LetterRefNo=" + clsFunctions.GetQuote(this.LetterRefNumber, false) + ",LetterRefDate='" + this.LetterRefDate.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "',RefById=" + this.ReferanceById +
                                  ",AppointmentOrderNo=" + clsFunctions.GetQuote(this.AppointmentOrderNo, false) + ",InspectionDate='" + this.InspectionDate.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "',DeptEnquiryProcess=" + clsFunctions.GetQuote(this.DepartmentalEnquiryProcess, false) +
                                  ",DateOfDeptEnqiry='" + this.DateOfDeptEnqiry.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "',Status=" + this.Status + ",Reason=" + clsFunctions.GetQuote(this.Reason, false) + ",DisciplinaryAction=" + clsFunctions.GetQuote(this.DisciplinaryAction, false) +
                                  ",EconomiccrimeInvesProcess=" + clsFunctions.GetQuote(this.CrimeInvistigationProcess, false) + ",PunishmentOrder=" + clsFunctions.GetQuote(this.PunishmentOrder, false) +
                                  ",Remark=" + clsFunctions.GetQuote(this.Remark, false) + " WHERE ID=" + this.ID;

                        clsDataAccessFunctions.UpdateData(sSQL, "DataSource");
                    }

                    // Reached only after the insert or update statement returned without an
                    // exception.
                    ModVariables.CommitTransaction(ref lbTransaction);
                }
                catch (Exception Exc)
                {
                    // A failed save is rolled back and the exception is rethrown; ID stays
                    // unchanged, at 0 for a failed insert.
                    clsDataAccessFunctions.RollBackTrans(ref lbTransaction, "DataSource");
                    throw;
                }
                finally
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Fetching employee Enquiries
        /// </summary>
        public static DataTable getDepartmentalEnquires(int piEmployeeId = 0, string psSortOn = "P.Name", bool pbSortOrder = true)
        {
            // Static, so it reads no instance state. The INNER JOIN to Person leaves out enquiries
            // whose AccusedEmpId has no Person row, while the LEFT OUTER JOIN keeps rows whose
            // OfficeId has no location, with LocationName null.
            DataTable odtEmployeeEnquiries = null;
            string sSQL;
            try
            {
                // Sort text must refer to columns through the query's aliases, such as P.Name or
                // DE.LetterRefDate; a null or non-matching value falls back to P.Name.
                if (!System.Text.RegularExpressions.Regex.IsMatch(psSortOn ?? "", @"^[A-Za-z0-9_.\[\], ]+$")) psSortOn = "P.Name";
                sSQL = "SELECT DE.ID,DE.AccusedEmpId,DE.OfficeId,DE.LetterRefNo,DE.LetterRefDate,DE.RefById,DE.AppointmentOrderNo," +
                   " DE.InspectionDate, DE.DeptEnquiryProcess,DE.DateOfDeptEnqiry,DE.Status,DE.Reason,DE.DisciplinaryAction,DE.EconomiccrimeInvesProcess,DE.PunishmentOrder,DE.Remark,P.Name as EmployeeName,RL.LocationName " +
                   "FROM DE_EnqiryDetails DE INNER JOIN Person P ON P.PersonId=DE.AccusedEmpId LEFT OUTER JOIN Record$Location RL ON RL.LOcationID=DE.OfficeId";
                // Zero or a negative id returns all enquiries; 15 adds WHERE AccusedEmpId=15.
                if (piEmployeeId > 0)
                    sSQL = sSQL + " WHERE AccusedEmpId=" + piEmployeeId;
                sSQL = sSQL + " Order by " + psSortOn + "  " + (pbSortOrder == true ? "Asc" : "DESC");
                odtEmployeeEnquiries = clsDataAccessFunctions.GetData(sSQL, "", null, "DataSource").Tables[0];
            }
            catch (Exception Ex)
            {

            }
            // Null when the query failed, since the catch leaves the variable unassigned.
            return odtEmployeeEnquiries;
        }

        /// <summary>
        /// Delete By Enquiry Id 
        /// </summary>
        public object Delete()
        {
            {
                // Runs without a transaction, unlike SaveDeptEnquiry, and with ID 0 still sends
                // the statement; this object keeps its values and ID afterwards, so a later save
                // runs the UPDATE branch for the removed key.
                try
                {
                    string sSQL;

                    sSQL = "DELETE FROM DE_EnqiryDetails WHERE Id = " + ID + " ";
                    clsDataAccessFunctions.DeleteData(sSQL, "DataSource");
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                }
            }
            // Always null; failures reach the caller as the rethrown exception.
            return null;
        }
    }
}
