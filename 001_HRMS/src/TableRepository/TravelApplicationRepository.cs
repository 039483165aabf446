/*
 * Stores TravelApplication rows in a local SQLite database, copying them field by field from
 * SbFindMode objects on Save and Update. Reads return either the whole table or, through
 * GetFilterData, a subset chosen by an optional date range and application number, built into one
 * parameterized query. CreateTable must run before the other calls on a new database. Each method
 * catches and prints all exceptions. Save and Update return nothing, so a failed write is
 * invisible to the caller, while the reads return null on failure.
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
    public class TravelApplicationRepository
    {
        SQLiteConnection dbConn;

        #region CreateDB
        /// <summary>
        /// Opens a connection at dbPath. If that throws, dbConn stays null and each later method
        /// fails inside its own try and only logs the error.
        /// </summary>
        public TravelApplicationRepository(string dbPath)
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
                dbConn.CreateTable<TravelApplication>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion CreateTable

        /// <summary>
        /// Drops the table.
        /// </summary>
        public void DropTable()
        {
            try
            {

                // Drops the table with its data, so CreateTable must be called again before
                // further use.
                dbConn.DropTable<TravelApplication>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Saves the specified object sb find mode.
        /// </summary>
        public void Save(SbFindMode objSbFindMode)
        {
            try
            {
                // A null argument is ignored without any message.
                if (objSbFindMode != null)
                {
                    // Insert adds a new row. If the row breaks a key or NOT NULL constraint of
                    // TravelApplication, the error is caught and only printed, and nothing is
                    // written.
                    dbConn.Insert(new TravelApplication()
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
                        TravelTypeNm = objSbFindMode.TravelTypeNm
                    });
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Updates the specified object sb find mode.
        /// </summary>
        public void Update(SbFindMode objSbFindMode)
        {
            try
            {
                if (objSbFindMode != null)
                {
                    // Update matches the stored row by TravelApplication's primary key and
                    // rewrites its other columns. When no row matches, nothing changes and no
                    // error is raised.
                    dbConn.Update(new TravelApplication()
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

        #region GetData
        /// <summary>
        /// Gets the data.
        /// </summary>
        public List<TravelApplication> GetData()
        {
            try
            {
                // Returns every row. An empty table gives an empty list, and a caught error gives
                // null.
                var data = dbConn.Table<TravelApplication>().ToList();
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
                // Removes all rows but keeps the table definition.
                dbConn.DeleteAll<TravelApplication>();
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
        public List<TravelApplication> GetFilterData(string dt_from, string dt_to, string Appno)
        {
            try
            {
                // Builds the SQL and its argument list side by side. Each ? added to strSql gets
                // its value appended to args in the same order, because Query binds them by
                // position, so a new filter must add both together.
                string strSql = string.Empty;
                var args = new List<object>();
                strSql += "Select * from TravelApplication ";
                // The condition TravelAppDate=TravelAppDate only opens the WHERE clause, so each
                // later filter can start with And. It is not true for rows whose TravelAppDate is
                // NULL, so those rows are left out whenever any filter is given. With all three
                // inputs empty no WHERE is added and every row comes back.
                if (!string.IsNullOrEmpty(dt_from) || !string.IsNullOrEmpty(dt_to) || !string.IsNullOrEmpty(Appno))
                {
                    strSql += " where TravelAppDate=TravelAppDate ";
                }
                // When a stored TravelAppDate does not fit the dd?mm?yyyy layout, DATE() yields
                // NULL and the row fails the bound. Such rows therefore drop out of any
                // date-filtered result.
                if (!string.IsNullOrEmpty(dt_from))
                {
                    // TravelAppDate is stored as dd?mm?yyyy text and rearranged into yyyy-mm-dd so
                    // that the dates compare. For example, "25/12/2023" becomes 2023-12-25.
                    // dt_from and dt_to must be passed as yyyy-mm-dd; a missing one is not applied.
                    strSql = strSql + " And DATE(substr(TravelAppDate, 7, 4) || '-' || substr(TravelAppDate, 4, 2) || '-' || substr(TravelAppDate, 1, 2)) >= ? ";
                    args.Add(dt_from);
                }
                if (!string.IsNullOrEmpty(dt_to))
                {
                    strSql = strSql + " And DATE(substr(TravelAppDate, 7, 4) || '-' || substr(TravelAppDate, 4, 2) || '-' || substr(TravelAppDate, 1, 2)) <= ? ";
                    args.Add(dt_to);
                }
                // The application number must equal ApplicationID exactly.
                if (!string.IsNullOrEmpty(Appno))
                {
                    strSql = strSql + " And ApplicationID=? ";
                    args.Add(Appno);
                }
                // Example: with only Appno "A7" set, the query is "Select * from TravelApplication
                // where TravelAppDate=TravelAppDate  And ApplicationID=? " with args ["A7"]. It
                // returns the rows with that ApplicationID that have a non-NULL TravelAppDate.
                return dbConn.Query<TravelApplication>(strSql, args.ToArray()).ToList();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
    }
}
