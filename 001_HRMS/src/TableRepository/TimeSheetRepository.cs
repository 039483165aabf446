/*
 * Keeps TimeSheet rows in a local SQLite file through one sqlite-net connection, which the
 * constructor opens from the given path. CreateTable has to run before Save, Update or the reads
 * on a new database; otherwise those calls fail with a missing-table error that is caught. Every
 * method catches all exceptions, prints the message to the console and, where it has a result,
 * returns a fallback of 0, false or null, so failures show only in those values. If the connection
 * cannot be opened, dbConn stays null and each later call ends in a caught NullReferenceException.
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
    public class TimeSheetRepository
    {
        SQLiteConnection dbConn;
        private string dbpath;
        /// <summary>
        /// These fields keep the row counts from the last Insert and the last Update, and they
        /// persist between calls on the same instance.
        /// </summary>
        private int totalInsertedData;
        private int totalupdatedData;

        #region CreateDB
        public TimeSheetRepository(string dbPath)
        {
            dbpath = dbPath;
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
                dbConn.CreateTable<TimeSheet>();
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
                // Removes the table together with its rows, so CreateTable must run again before
                // any other call works.
                dbConn.DropTable<TimeSheet>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DropTable

        #region SaveData
        /// <summary>
        /// Saves the specified object list tim sheet dtl.
        /// </summary>
        /// <returns>
        /// 1- Data Save
        /// 0- Error in Data Save
        /// </returns>
        public int Save(LstTimeSheetDtl objLstTimeSheetDtl)
        {
            try
            {
                if (objLstTimeSheetDtl != null)
                {
                    // Copies each field of the incoming detail into a new TimeSheet row.
                    // sqlite-net's Insert returns the number of rows added, which is 1 on success.
                    totalInsertedData = dbConn.Insert(new TimeSheet()
                    {
                        dailyId = objLstTimeSheetDtl.dailyId,
                        ActivityDate = objLstTimeSheetDtl.ActivityDate,
                        ActivityTypeCd = objLstTimeSheetDtl.ActivityTypeCd,
                        ActivityTypeNm = objLstTimeSheetDtl.ActivityTypeNm,
                        Flag = objLstTimeSheetDtl.Flag,
                        FromTime = objLstTimeSheetDtl.FromTime,
                        SelfActivityCd = objLstTimeSheetDtl.SelfActivityCd,
                        SelfActivityNm = objLstTimeSheetDtl.SelfActivityNm,
                        ToTime = objLstTimeSheetDtl.ToTime,
                        WorkDetail = objLstTimeSheetDtl.WorkDetail,
                        WorkHr = objLstTimeSheetDtl.WorkHr
                    });
                }
                // With a null argument no insert runs, and the value kept from the previous Save
                // is returned; on a fresh instance that value is 0.
                return totalInsertedData;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return 0;
            }
        }
        #endregion SaveData

        #region UpdateTimeSheetDtl
        /// <summary>
        /// Updates the specified object list tim sheet dtl.
        /// </summary>
        /// <returns>
        /// 1 - Data Update
        /// 0 - Error in Data Update
        /// </returns>
        public int Update(LstTimeSheetDtl objLstTimeSheetDtl)
        {
            try
            {
                if (objLstTimeSheetDtl != null)
                {
                    // Update finds the stored row by TimeSheet's primary key and overwrites all
                    // its other columns with these values. It returns how many rows changed, so 0
                    // means no row had that key; a caught exception also gives 0.
                    totalupdatedData = dbConn.Update(new TimeSheet()
                    {
                        dailyId = objLstTimeSheetDtl.dailyId,
                        ActivityDate = objLstTimeSheetDtl.ActivityDate,
                        ActivityTypeCd = objLstTimeSheetDtl.ActivityTypeCd,
                        ActivityTypeNm = objLstTimeSheetDtl.ActivityTypeNm,
                        Flag = objLstTimeSheetDtl.Flag,
                        FromTime = objLstTimeSheetDtl.FromTime,
                        SelfActivityCd = objLstTimeSheetDtl.SelfActivityCd,
                        SelfActivityNm = objLstTimeSheetDtl.SelfActivityNm,
                        ToTime = objLstTimeSheetDtl.ToTime,
                        WorkDetail = objLstTimeSheetDtl.WorkDetail,
                        WorkHr = objLstTimeSheetDtl.WorkHr
                    });
                }
                // As in Save, a null argument returns the count left over from the last Update.
                return totalupdatedData;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return 0;
            }
        }
        #endregion UpdateTimeSheetDtl

        #region CheckDailyIdExists
        public bool IsUniqueDailyIdExist(string dailyId)
        {
            try
            {
                // Reads the whole table into memory and compares dailyId with ordinal string
                // equality, so "D1" and "d1" differ. An empty table or a caught error gives false.
                var data = dbConn.Table<TimeSheet>().ToList();
                if (data != null)
                {
                    if (data.Count > 0)
                    {
                        return data.Any(s => s.dailyId == dailyId);
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return false;
            }
        }
        #endregion CheckDailyIdExists

        #region GetData
        /// <summary>
        /// Gets the data.
        /// </summary>
        public List<TimeSheet> GetData(string activityDate)
        {
            try
            {
                // ActivityDate is matched as exact text, so the caller must pass the same format
                // the rows were saved with. No match gives an empty list, while null signals a
                // caught error.
                var data = dbConn.Table<TimeSheet>().Where((s => s.ActivityDate == activityDate)).ToList();
                return data;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
        #endregion GetData

        /// <summary>
        /// Deletes all data.
        /// </summary>
        public void DeleteAllData()
        {
            try
            {
                // Deletes every row but keeps the table, unlike DropTable, so no CreateTable call
                // is needed afterwards.
                dbConn.DeleteAll<TimeSheet>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
    }
}
