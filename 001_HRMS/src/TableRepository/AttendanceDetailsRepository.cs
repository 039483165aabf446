/*
 * Keeps one SQLite connection to the AttendanceDetailList table. On a fresh database, CreateTable
 * must run before Save or GetData can work. Save writes one record by updating it, and inserts it
 * when no row was changed. GetData reads one employee's rows for a month and year. Every method
 * catches its own exceptions and writes only the message to the console, so callers never see an
 * error; GetData alone signals failure, by returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using SQLite;
namespace HRMS.TableRepository
{
    public class AttendanceDetailsRepository
    {
        /// <summary>
        /// dbConn is opened once in the constructor and shared by every method; dbpath keeps the
        /// given path, but no method here reads it.
        /// </summary>
        SQLiteConnection dbConn; string dbpath;
        public AttendanceDetailsRepository(string dbPath)
        {
            dbpath = dbPath;
            try
            {
                if (dbConn == null)
                {
                    dbConn = new SQLiteConnection(dbPath);
                }
            }
            catch (Exception ex)
            {
                // If the connection cannot be opened, dbConn stays null, so each later call throws
                // inside its own try block and only logs the message.
                Console.WriteLine(ex.Message);
            }
        }

        //Create AttendanceDetailList Table
        public void CreateTable()
        {
            try
            {
                dbConn.CreateTable<AttendanceDetailList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        // Drop AttendanceDetailList Table
        public void DropTable()
        {
            try
            {
                // Removes the table together with its rows, so CreateTable has to run again before
                // data can be saved.
                dbConn.DropTable<AttendanceDetailList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //Add Data
        public void Save(LstAttendanceDtlDA objLstAttendanceDtl)
        {
            try
            {
                // A null record is skipped without any message.
                if (objLstAttendanceDtl != null)
                {
                    // sqlite-net's Update finds the row by the mapped primary key of
                    // AttendanceDetailList and returns how many rows it changed.
                    int rows = dbConn.Update(new AttendanceDetailList()
                    {
                        AttendanceDt = objLstAttendanceDtl.AttendanceDt,
                        EmpCd = objLstAttendanceDtl.EmpCd,
                        EarlyDeparture = objLstAttendanceDtl.EarlyDeparture,
                        InTime = objLstAttendanceDtl.InTime,
                        LateArrival = objLstAttendanceDtl.LateArrival,
                        OutTime = objLstAttendanceDtl.OutTime,
                        OverTime = objLstAttendanceDtl.OverTime,
                        Reason = objLstAttendanceDtl.Reason,
                        Remark = objLstAttendanceDtl.Remark,
                        Shift = objLstAttendanceDtl.Shift,
                        WorkingHrs = objLstAttendanceDtl.WorkingHrs,
                        month = objLstAttendanceDtl.month,
                        year = objLstAttendanceDtl.year
                    });
                    // Zero changed rows means no stored row had that key, so the same values are
                    // inserted as a new row; any other count means the update has already saved
                    // them.
                    if (rows == 0)
                    {
                        dbConn.Insert(new AttendanceDetailList()
                        {
                            AttendanceDt = objLstAttendanceDtl.AttendanceDt,
                            EmpCd = objLstAttendanceDtl.EmpCd,
                            EarlyDeparture = objLstAttendanceDtl.EarlyDeparture,
                            InTime = objLstAttendanceDtl.InTime,
                            LateArrival = objLstAttendanceDtl.LateArrival,
                            OutTime = objLstAttendanceDtl.OutTime,
                            OverTime = objLstAttendanceDtl.OverTime,
                            Reason = objLstAttendanceDtl.Reason,
                            Remark = objLstAttendanceDtl.Remark,
                            Shift = objLstAttendanceDtl.Shift,
                            WorkingHrs = objLstAttendanceDtl.WorkingHrs,
                            month = objLstAttendanceDtl.month,
                            year = objLstAttendanceDtl.year
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //Get Data by month, year and employee
        public List<AttendanceDetailList> GetData(string month,string year,string empCd)
        {
           
            try
            {
                string qry = string.Empty;
                // month, year and employee are matched as exact values, so they must be in the same
                // format the rows were saved with. A null argument becomes the empty string and
                // matches only empty values.
                qry = "select * from AttendanceDetailList where month=? and year=? and EmpCd=?";
                return dbConn.Query<AttendanceDetailList>(qry, month ?? string.Empty, year ?? string.Empty, empCd ?? string.Empty).ToList();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null, not an empty list, marks a failed query; a query that matches no rows
                // returns an empty list.
                return null;
            }
        }

        //Drop All Data
        public void DeleteAllData()
        {
            try
            {
                // Deletes every row but keeps the table, unlike DropTable, so Save can be called
                // right after.
                dbConn.DeleteAll<AttendanceDetailList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
