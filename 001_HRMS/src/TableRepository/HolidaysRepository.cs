/*
 * Caches holiday entries (employee code, holiday name and date) in a local SQLite HolidayList
 * table. Callers create the table, Save entries one at a time, read them all with GetData and
 * clear them with DeleteAllData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;
using Xamarin.Forms;

namespace HRMS.TableRepository
{
    public class HolidaysRepository
    {
        SQLiteConnection dbConn;
        string dbpath;

        public HolidaysRepository(string dbPath)
        {
            dbpath = dbPath;
            try
            {
                // check whether database already exit
                if (dbConn == null)
                {
                    dbConn = new SQLiteConnection(dbPath);
                }
            }
            catch (Exception ex)
            {
                // An open failure is only printed, and dbConn stays null for the methods below.
                Console.WriteLine(ex.Message);
            }

        }

        //Create Table HolidayList
        public void CreateTable()
        {
            dbConn.CreateTable<HolidayList>();
        }

        //Drop Table
        public void DropTable()
        {
            dbConn.DropTable<HolidayList>();
        }

        //Insert Data in table
        public void Save(ServiceClasses.ServiceClasses.LstHolidayDtl objLstHolidayDtl)
        {
            // A null entry is skipped without notice. Each non-null entry adds a new row, even if
            // the same holiday was saved before.
            if (objLstHolidayDtl != null)
            {
                dbConn.Insert(new HolidayList
                {
                    EmpCd = objLstHolidayDtl.EmpCd,
                    Holiday = objLstHolidayDtl.Holiday,
                    HolidayDate = objLstHolidayDtl.HolidayDate,
                });
            }
        }

        //GET Data
        public List<HolidayList> GetData()
        {

            // There is no try block here, so a read failure reaches the caller, unlike
            // DeleteAllData.
            return dbConn.Table<HolidayList>().ToList();
        }

        //Delete Holidays
        public void DeleteAllData()
        {
            try
            {
                dbConn.DeleteAll<HolidayList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }








    }
}
