/*
 * Stores attendance check-in and check-out points in a local SQLite table, using one connection
 * that is opened per instance and shared by every method. Callers create the table first and then
 * add rows, with IsOffline defaulting to 0. Reads and deletes split rows by that flag: rows marked
 * 1 are read or removed as a group, and the date-range read returns only rows marked 0. Most
 * methods catch their own exceptions, print the message, and return null or leave StatusMessage
 * unchanged instead of throwing.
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
    /// <summary>
    /// Local store for the BralerenCheckInOut table; unlike the SilverCheckInOut store it keeps no
    /// TempDate, remark or image.
    /// </summary>
    public class BralerenCheckInOutRepository
    {

        SQLiteConnection dbConn;

        /// <summary>
        /// The add methods set this on success and on failure, but the delete methods set it only
        /// on success. After a failed delete it still holds the earlier message.
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// The connection opens against dbPath here, and a failure to open is not caught, so it
        /// reaches the caller.
        /// </summary>
        public BralerenCheckInOutRepository(string dbPath)
        {
            if (dbConn == null)
            {
                dbConn = new SQLiteConnection(dbPath);
            }
        }
        public void CreateBralerenCheckInOutTable()
        {
            dbConn.CreateTable<BralerenCheckInOut>();
        }

        /// <summary>
        /// Each call inserts a new row with nothing checked for duplicates. Leaving IsOffline at 0
        /// keeps the row out of GetFilteredCheckInOut and makes it visible to
        /// GetDataCheckInOutByDate.
        /// </summary>
        public void AddNewCheckInOut(string dateTime, double latitute, double longitude, string empCode, string deviceID, string placeName, string siteid, string InOut_status, double sitelatitute, double sitelongitude, String siteRad, bool IsInside, int IsOffline = 0)
        {
            try
            {
                dbConn.Insert(new BralerenCheckInOut { Datetime = dateTime, Latitude = latitute, Longitude = longitude, EmpCd = empCode, DeviceID = deviceID, PlaceName = placeName, SiteId = siteid, CheckInOut_status = InOut_status, Site_Latitude = sitelatitute, Site_Longitude = sitelongitude, SiteRadius = siteRad, IsInside = IsInside, IsOffline = IsOffline });
                StatusMessage = string.Format("Check In Out Data added with latitude {0} and longitude {1}.", latitute, longitude);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StatusMessage = string.Format("Failed to add Data");
            }
        }
        public List<BralerenCheckInOut> GetAllCheckInOut()
        {
            try
            {
                //get all data
                return (dbConn.Table<BralerenCheckInOut>().ToList());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null means the read failed, whereas an empty table gives an empty list, so
                // callers have to tell the two apart.
                return null;
            }
        }

        // READ ALL OFFLINE CHECK IN OUT
        public List<BralerenCheckInOut> GetFilteredCheckInOut()
        {

            try
            {
                return dbConn.Query<BralerenCheckInOut>("SELECT * FROM [BralerenCheckInOut] WHERE IsOffline=1");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }


        public void UpdateCheckInOut(string empCode, string deviceId)
        {
            try
            {
                // Loads every row into memory and writes each one back with a separate Update,
                // matched by primary key. With no rows, or a failed read, the loop is skipped.
                var data = GetAllCheckInOut();
                if (data != null && data.Count > 0)
                {
                    foreach (var item in data)
                    {
                        item.EmpCd = empCode;
                        item.DeviceID = deviceId;
                        dbConn.Update(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void DropCheckInOutTable()
        {
            // Removes the table with all its rows, so CreateBralerenCheckInOutTable must run again
            // before any other method can work.
            dbConn.DropTable<BralerenCheckInOut>();
        }

        //Remove all check in out records
        public void RemoveCheckInOut()
        {
            try
            {

                // Query runs the DELETE statement, which yields no rows, so the typed result is
                // empty and is discarded.
                dbConn.Query<LocationTracking>("DELETE FROM [BralerenCheckInOut]");
                StatusMessage = string.Format("Location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }
        public void RemoveFilteredCheckInOut()
        {
            try
            {

                dbConn.Query<BralerenCheckInOut>("DELETE FROM [BralerenCheckInOut] WHERE IsOffline=1");
                StatusMessage = string.Format("Offline Location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        public void RemoveCheckInOutByDate(string date, string date1)
        {
            try
            {
                // Deletes rows whose Datetime lies between the two bounds inclusive, whatever
                // their IsOffline value. The comparison is on text, so the bounds must use the
                // stored Datetime format.
                dbConn.Query<BralerenCheckInOut>("DELETE FROM [BralerenCheckInOut] WHERE Datetime BETWEEN ? AND ?", date, date1);
                StatusMessage = string.Format("Offline Location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public List<BralerenCheckInOut> GetData_CheckInout()
        {
            try
            {
                // Reads the whole table, then sorts it in memory by the Datetime text in
                // descending order. Later dates come first only if that text sorts in date order,
                // as a year-first format does.
                return dbConn.Table<BralerenCheckInOut>().ToList().OrderByDescending(x => x.Datetime).ToList();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public List<BralerenCheckInOut> GetDataCheckInOutByDate(string FdT, string TdT)
        {
            try
            {


                // Filters in SQL: it returns rows at IsOffline=0 whose Datetime text falls between
                // FdT and TdT inclusive, with the highest text first.
                return dbConn.Query<BralerenCheckInOut>("SELECT * FROM [BralerenCheckInOut] WHERE IsOffline=0 and Datetime BETWEEN ? AND ? ORDER BY Datetime DESC", FdT, TdT);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }


        }
    }
}
