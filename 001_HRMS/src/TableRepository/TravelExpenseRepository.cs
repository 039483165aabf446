/*
 * Stores TravelExpense rows locally. Save and Update copy fields from SbFindMode into a new row
 * object, and the reads return either the full table or a filtered list. GetFilterData combines an
 * application number, a date range, a flag for whether an expense application id is present, and
 * an approval status; an application number short-circuits the rest. CreateTable must run first on
 * a new database. Every method catches and prints its own exceptions, and the reads return null on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.TableRepository
{
    public class TravelExpenseRepository
    {
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        public int totalCountData { get; set; }

        #region CreateDB
        /// <summary>
        /// A failed open leaves dbConn null, so every later call ends in a caught exception that is
        /// only printed.
        /// </summary>
        public TravelExpenseRepository(string dbPath)
        {
            try
            {
                if (dbConn == null)
                {
                    dbConn = new SQLiteConnection(dbPath);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion CreateDB

        #region CreateTable
        /// <summary>
        /// Creates the table.
        /// </summary>
        public void CreateTable()
        {
            try
            {
                dbConn.CreateTable<TravelExpense>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion CreateTable

        #region DropTable
        /// <summary>
        /// Drops the table.
        /// </summary>
        public void DropTable()
        {
            try
            {
                // Drops the table and all its rows, so CreateTable is needed again afterwards.
                dbConn.DropTable<TravelExpense>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DropTable

        #region SaveData
        /// <summary>
        /// Saves the EXP.
        /// </summary>
        public void Save(SbFindMode objSbFindMode)
        {
            try
            {
                // A null argument is skipped silently. Failures inside Insert are only printed, so
                // the caller cannot tell whether the row was stored.
                if (objSbFindMode != null)
                {
                    dbConn.Insert(new TravelExpense()
                    {
                        Address = objSbFindMode.Address,
                        ApplicationID = objSbFindMode.ApplicationID,
                        ApprovalStatus = objSbFindMode.ApprovalStatus,
                        BudgetAmount = objSbFindMode.BudgetAmount,
                        City = objSbFindMode.City,
                        CityId = objSbFindMode.CityId,
                        Country = objSbFindMode.Country,
                        CountryID = objSbFindMode.CountryID,
                        CurrencyCode = objSbFindMode.CurrencyCode,
                        EmpGrade = objSbFindMode.EmpGrade,
                        Emp_Cd = objSbFindMode.Emp_Cd,
                        Emp_Nm = objSbFindMode.Emp_Nm,
                        GrandTotal = objSbFindMode.GrandTotal,
                        Last_Update = objSbFindMode.Last_Update,
                        Remarks = objSbFindMode.Remarks,
                        State = objSbFindMode.State,
                        StateId = objSbFindMode.StateId,
                        TravelAppDate = objSbFindMode.TravelAppDate,
                        TravelAppId = objSbFindMode.TravelAppId,
                        TravelExpenseApplicationID = objSbFindMode.TravelExpenseApplicationID,
                        TravelFromDate = objSbFindMode.TravelFromDate,
                        TravelPurpose = objSbFindMode.TravelPurpose,
                        TravelPurposeId = objSbFindMode.TravelPurposeId,
                        TravelToDate = objSbFindMode.TravelToDate,
                        TravelTypeId = objSbFindMode.TravelTypeId,
                        TravelTypeNm = objSbFindMode.TravelTypeNm,
                        EditImgVisibility= objSbFindMode.EditImgVisibility,
                        SummaryImgVisibility= objSbFindMode.SummaryImgVisibility                         
                    });
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion SaveData

        #region UpdateData
        /// <summary>
        /// Updates the specified object sb find mode.
        /// </summary>
        public void Update(SbFindMode objSbFindMode)
        {
            try
            {
                if (objSbFindMode != null)
                {
                    // Update locates the existing row by TravelExpense's primary key and rewrites
                    // its other columns from the properties set here. If no row matches, the table
                    // is left unchanged and no error is raised.
                    dbConn.Update(new TravelExpense()
                    {
                        Address = objSbFindMode.Address,
                        ApplicationID = objSbFindMode.ApplicationID,
                        ApprovalStatus = objSbFindMode.ApprovalStatus,
                        BudgetAmount = objSbFindMode.BudgetAmount,
                        City = objSbFindMode.City,
                        CityId = objSbFindMode.CityId,
                        Country = objSbFindMode.Country,
                        CountryID = objSbFindMode.CountryID,
                        CurrencyCode = objSbFindMode.CurrencyCode,
                        EmpGrade = objSbFindMode.EmpGrade,
                        Emp_Cd = objSbFindMode.Emp_Cd,
                        Emp_Nm = objSbFindMode.Emp_Nm,
                        GrandTotal = objSbFindMode.GrandTotal,
                        Last_Update = objSbFindMode.Last_Update,
                        Remarks = objSbFindMode.Remarks,
                        State = objSbFindMode.State,
                        StateId = objSbFindMode.StateId,
                        TravelAppDate = objSbFindMode.TravelAppDate,
                        TravelToDate = objSbFindMode.TravelToDate,
                        TravelTypeId = objSbFindMode.TravelTypeId,
                        TravelTypeNm = objSbFindMode.TravelTypeNm,
                        TravelPurpose = objSbFindMode.TravelPurpose,
                        TravelFromDate = objSbFindMode.TravelFromDate,
                        TravelPurposeId = objSbFindMode.TravelPurposeId,
                        TravelExpenseApplicationID = objSbFindMode.TravelExpenseApplicationID
                    });
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion UpdateData

        #region GetData
        /// <summary>
        /// Gets the data.
        /// </summary>
        public List<TravelExpense> GetData()
        {
            try
            {
                // Returns all rows: an empty list for an empty table, or null after a caught
                // error.
                var data = dbConn.Table<TravelExpense>().ToList();
                return data;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
        #endregion GetData

        #region DeleteTable
        public void DeleteAllData()
        {
            try
            {
                // Clears the rows but keeps the table.
                dbConn.DeleteAll<TravelExpense>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Gets the filter data.
        /// </summary>
        public List<TravelExpense> GetFilterData(string dt_from, string dt_to, string appno, string type, string status)
        {
            try
            {

                // strSql and args grow together. Each ? in the text must have its value added to
                // args in the same order, because Query binds them by position.
                string strSql = string.Empty;
                var args = new List<object>();
                strSql += "Select * from TravelExpense ";
                // Any non-empty input opens the WHERE with TravelAppDate=TravelAppDate, so every
                // later filter can begin with And. That condition is not true for a NULL
                // TravelAppDate, so such rows are dropped whenever a filter is given.
                if (!string.IsNullOrEmpty(dt_from) || !string.IsNullOrEmpty(dt_to) || !string.IsNullOrEmpty(appno) || !string.IsNullOrEmpty(type) || !string.IsNullOrEmpty(status))
                {
                    strSql += " where TravelAppDate=TravelAppDate ";
                }
                // An application number wins over every other filter: the query runs at once with
                // only that condition, and the dates, type and status are ignored. For example,
                // appno "A1" with status "Approved" runs only ApplicationID=? with args ["A1"].
                if (!string.IsNullOrEmpty(appno))
                {
                    strSql = strSql + "And ApplicationID= ?";
                    args.Add(appno);
                    return dbConn.Query<TravelExpense>(strSql, args.ToArray()).ToList();
                }
                // If a stored TravelAppDate does not have the dd?mm?yyyy layout, DATE() returns
                // NULL and the comparison fails. That row is left out whenever a date bound is
                // set.
                if (!string.IsNullOrEmpty(dt_from))
                {
                    // Converts dd?mm?yyyy text to yyyy-mm-dd so the dates compare correctly, for
                    // example "05/01/2024" becomes 2024-01-05. The bounds must be yyyy-mm-dd, and
                    // a missing bound is not applied.
                    strSql = strSql + " And DATE(substr(TravelAppDate, 7, 4) || '-' || substr(TravelAppDate, 4, 2) || '-' || substr(TravelAppDate, 1, 2)) >= ? ";
                    args.Add(dt_from);
                }
                if (!string.IsNullOrEmpty(dt_to))
                {
                    strSql = strSql + " And DATE(substr(TravelAppDate, 7, 4) || '-' || substr(TravelAppDate, 4, 2) || '-' || substr(TravelAppDate, 1, 2)) <= ? ";
                    args.Add(dt_to);
                }
                // Type "Y" keeps rows whose TravelExpenseApplicationID is non-empty, and "N" keeps
                // rows where it is the empty string. Rows holding NULL match neither, and any
                // other value adds no condition. These clauses use no ?, so args is untouched.
                if (!string.IsNullOrEmpty(type))
                {
                    if (type == "Y")
                    {
                        strSql += " And TravelExpenseApplicationID <>''";
                    }
                    else
                    {
                        if (type == "N")
                        {
                            strSql += " And TravelExpenseApplicationID=''";
                        }
                    }
                }
                // Status is compared with ApprovalStatus by SQL equality and bound as the next ?
                // value.
                if (!string.IsNullOrEmpty(status))
                {
                    strSql = strSql + " And ApprovalStatus=? ";
                    args.Add(status);
                }
                // Example: with dt_to set, type "N" and status "Open", args is [dt_to, "Open"] for
                // the two ? marks. The type clause between them carries no argument.
                return dbConn.Query<TravelExpense>(strSql, args.ToArray()).ToList();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
    }
}
