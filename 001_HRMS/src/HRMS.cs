/*
 * Holds training records for the HRMS module and moves them to and from the TrainingDetails table
 * on the "DataSource" connection. TrainingDetails keeps one record in private fields behind plain
 * properties. AddTraining and UpdateTraining build SQL from those fields and run it inside a
 * transaction that is rolled back on any exception. GetMyDetail and Ini_Training fill the fields
 * from a row, and GetListOfTraining returns rows as a DataSet. Failures are written through
 * clsFunctions.ErrorLog; the write methods also return a VError carrying
 * ModVariables.ERROR_UNKNOWN.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RALNETEC.DataAccess;

namespace HRMS
{
    /// <summary>
    /// Error object returned by the write methods in place of null when they fail; callers test the
    /// returned object for a VError to detect failure.
    /// </summary>
    [Serializable]
    public class VError : IDisposable
    {
        public long Code;
        public string Description;
        /// <summary>
        /// Solution is never assigned by the code in this class.
        /// </summary>
        public string Solution;
        /// <summary>
        /// Only suppresses finalization; the class holds no resources of its own to release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Stores plID in Code and psDescription in Description, then always returns null because
        /// xReturn is never assigned.
        /// </summary>
        public object SetErrorMsg(long plID, string psDescription)
        {
            object xReturn = default;
            try
            {
                Code = plID;
                Description = psDescription;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                ProjectData.ClearProjectError();
            }
            finally
            {
            }

            return xReturn;
        }
    }



    /// <summary>
    /// One training record; set the properties first, then call AddTraining or UpdateTraining, or
    /// call GetMyDetail to load a record by Id.
    /// </summary>
    [Serializable()]
    public class TrainingDetails
    {
        #region "Class Level Variables"
        /// <summary>
        /// Row key: set by AddTraining from the inserted row, by Ini_Training from a loaded row, or
        /// through the Id property, and used by UpdateTraining's WHERE clause.
        /// </summary>
        private int miId;
        private string msTrainingType;
        private DateTime mdtStartDate;
        private string msDuration;
        private double mdCharges;
        private string msRemarks;
        #endregion

        #region "Class Constructor"
        public TrainingDetails()
        {
        }
        #endregion
        #region "Class Level Properties"
        public int Id
        {
            get
            {
                return miId;
            }
            set
            {
                miId = value;
            }
        }
        public string TrainingType
        {
            get
            {
                return msTrainingType;
            }
            set
            {
                msTrainingType = value;
            }
        }
        public System.DateTime StartDate
        {
            get
            {
                return mdtStartDate;
            }
            set
            {
                mdtStartDate = value;
            }
        }
        public string Duration
        {
            get
            {
                return msDuration;
            }
            set
            {
                msDuration = value;
            }
        }
        public double Charges
        {
            get
            {
                return mdCharges;
            }
            set
            {
                mdCharges = value;
            }
        }
        public string Remarks
        {
            get
            {
                return msRemarks;
            }
            set
            {
                msRemarks = value;
            }
        }
        #endregion

        #region "Class Methods"
        /// <summary>
        /// Inserts the current field values inside a "DataSource" transaction and, on success, sets
        /// Id to the new row's number. Returns null on success and a VError on failure.
        /// </summary>
        public object AddTraining()
        {
            object xReturn = default;
            try
            {
                bool lbCommitTrans;
                string lsSql;
                bool lbTRue;

                lbCommitTrans = clsDataAccessFunctions.BeginTrans("DataSource");
                lsSql = "INSERT INTO TrainingDetails ( TrainingType,StartDate,Duration,Charges, Remarks ";
                lsSql += ")\r\nVALUES(";
                // Charges is formatted with the invariant culture so the decimal separator is
                // always a point, e.g. 1234.5 becomes 1234.5 rather than 1234,5, and it is
                // inserted unquoted as a number.
                lsSql = lsSql + clsFunctions.GetQuote(msTrainingType, false) + ",\r\n" + clsFunctions.GetQuote(mdtStartDate, false) + ",\r\n" + clsFunctions.GetQuote(msDuration, false) + "," + mdCharges.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + clsFunctions.GetQuote(msRemarks, false);
                lsSql += ")\r\n";
                // The checked cast raises OverflowException if AddData returns a value outside the
                // int range; the catch block then rolls the insert back and returns a VError.
                miId = checked((int)clsDataAccessFunctions.AddData(lsSql, "TrainingDetails", "DataSource"));
                lbTRue = true;
                clsDataAccessFunctions.CommitTrans(ref lbTRue, "DataSource");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                bool lbTRue = true;
                clsDataAccessFunctions.RollBackTrans(ref lbTRue, "DataSource");
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "TrainingDetails", "AddTraining", exc.Message);
                xReturn = new VError();
                ((VError)xReturn).SetErrorMsg(ModVariables.ERROR_UNKNOWN, ModVariables.GetErrorMessage(ModVariables.ERROR_UNKNOWN));
                ProjectData.ClearProjectError();
            }
            finally
            {
            }

            return xReturn;
        }


        /// <summary>
        /// Writes every field back to the row whose ID equals miId, inside a "DataSource"
        /// transaction. Id must already identify a row, for example after GetMyDetail or
        /// AddTraining. Returns null on success and a VError on any exception, after rolling back.
        /// </summary>
        public object UpdateTraining()
        {
            object xReturn = default;
            try
            {
                bool lbCommitTrans;
                string lsSql;
                bool lbTRue;

                lbCommitTrans = clsDataAccessFunctions.BeginTrans("DataSource");
                lsSql = "UPDATE TrainingDetails SET ";
                // Unlike AddTraining, Charges is passed through GetQuote here as an
                // invariant-culture string.
                lsSql = lsSql + " TrainingType = " + clsFunctions.GetQuote(msTrainingType, false) + ",\r\n" + " StartDate = " + clsFunctions.GetQuote(mdtStartDate, false) + ",\r\n" + " Duration = " + clsFunctions.GetQuote(msDuration, false) + ",\r\n" + " Charges = " + clsFunctions.GetQuote(mdCharges.ToString(System.Globalization.CultureInfo.InvariantCulture), false) + ",\r\n" + " Remarks = " + clsFunctions.GetQuote(msRemarks, false);
                lsSql = lsSql + " WHERE Id = " + Conversions.ToString(miId);
                clsDataAccessFunctions.UpdateData(lsSql, "DataSource");
                lbTRue = true;
                clsDataAccessFunctions.CommitTrans(ref lbTRue, "DataSource");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                bool lbTRue = true;
                clsDataAccessFunctions.RollBackTrans(ref lbTRue, "DataSource");
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "TrainingDetails", "UpdateTraining", exc.Message);
                xReturn = new VError();
                ((VError)xReturn).SetErrorMsg(ModVariables.ERROR_UNKNOWN, ModVariables.GetErrorMessage(ModVariables.ERROR_UNKNOWN));
                ProjectData.ClearProjectError();
            }
            finally
            {
            }

            return xReturn;
        }

        /// <summary>
        /// Loads the row with ID piId into this object's fields through Ini_Training. It always
        /// returns null. When no row matches, the fields keep their previous values. Errors are
        /// logged under the name "GetMyDetails" and otherwise swallowed.
        /// </summary>
        public object GetMyDetail(int piId)
        {
            object xReturn = default;
            string lsSql;
            System.Data.DataSet ldsDataSet;
            try
            {
                lsSql = "SELECT ID, TrainingType, StartDate, Duration, Charges, Remarks \r\nFROM TrainingDetails where ID = " + Conversions.ToString(piId);
                lsSql += " order by Id ASC";
                ldsDataSet = clsDataAccessFunctions.GetData(lsSql, "", null, "DataSource");
                if (ldsDataSet.Tables[0].Rows.Count > 0)
                    Ini_Training(ldsDataSet.Tables[0].Rows[0]);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "TrainingDetails", "GetMyDetails", exc.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                ldsDataSet = null;
            }

            return xReturn;
        }
        /// <summary>
        /// Copies one row's columns into the properties. The row must contain the columns Id,
        /// TrainingType, StartDate, Duration, Charges and Remarks. The selects return "ID", which
        /// DataRow indexing still matches because column lookup falls back to a case-insensitive
        /// search.
        /// </summary>
        internal void Ini_Training(System.Data.DataRow pyDataRow)
        {
            Id = Conversions.ToInteger(pyDataRow["Id"]);
            TrainingType = Conversions.ToString(pyDataRow["TrainingType"]);
            StartDate = Conversions.ToDate(pyDataRow["StartDate"]);
            Duration = Conversions.ToString(pyDataRow["Duration"]);
            Charges = Conversions.ToDouble(pyDataRow["Charges"]);
            Remarks = Conversions.ToString(pyDataRow["Remarks"]);
        }
        /// <summary>
        /// Returns all training rows, or only the row with ID piId when piId is positive. The
        /// result is sorted by psOrderBy in psSortBy direction. Returns null if the query throws.
        /// </summary>
        public System.Data.DataSet GetListOfTraining(int piId = -1, string psOrderBy = "Id", string psSortBy = "ASC")
        {
            System.Data.DataSet xReturn = default;
            string lsSql;
            System.Data.DataSet ldsDataSet;
            try
            {
                string[] lsColumns = { "ID", "TrainingType", "StartDate", "Duration", "Charges", "Remarks" };
                // psOrderBy is kept only if it matches one of the selected column names, ignoring
                // case; anything else, including null, becomes "Id", so only a known column name
                // reaches the ORDER BY text.
                if (!Array.Exists(lsColumns, lsColumn => string.Equals(lsColumn, psOrderBy, StringComparison.OrdinalIgnoreCase)))
                    psOrderBy = "Id";
                // Any value other than "DESC" (after trimming, any case) becomes "ASC". For
                // example, psOrderBy "charges" with psSortBy " desc " yields "order by  charges
                // DESC", while psSortBy null yields ASC.
                psSortBy = string.Equals(psSortBy == null ? null : psSortBy.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
                // "where 1 = 1" lets the optional ID filter be appended with " And " without
                // checking whether a WHERE clause already exists.
                lsSql = "SELECT ID, TrainingType, StartDate, Duration, Charges, Remarks \r\nFROM TrainingDetails where 1 = 1";
                if (piId > 0)
                    lsSql = lsSql + " And  ID = " + Conversions.ToString(piId);
                lsSql = lsSql + " order by  " + psOrderBy + " " + psSortBy;
                ldsDataSet = clsDataAccessFunctions.GetData(lsSql, "", null, "DataSource");
                xReturn = ldsDataSet;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                clsFunctions.ErrorLog(DateAndTime.Today, "HRMS", "TrainingDetails", "GetListOfTraining", exc.Message);
                ProjectData.ClearProjectError();
            }
            finally
            {
                ldsDataSet = null;
            }

            return xReturn;
        }





        #endregion
    }
}
