/*
 * Keeps check-in and check-out records in a local SQLite SilverCheckInOut table, storing a
 * separate TempDate, a remark and an image string with each one. It uses one connection per
 * instance. Rows are inserted with IsOffline 0 unless told otherwise. Offline reads and deletes
 * target IsOffline=1 rows, while the date-range read returns IsOffline=0 rows matched on TempDate
 * rather than Datetime. Failures are printed and turned into null results or an unchanged
 * StatusMessage instead of exceptions.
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
    public class CheckInOutRepository
    {

        SQLiteConnection dbConn;

        public string StatusMessage { get; set; }

        /// <summary>
        /// Every method runs against the connection opened here. A failure to open is not caught
        /// and goes to the caller.
        /// </summary>
        public CheckInOutRepository(string dbPath)
        {
            if (dbConn == null)
            {
                dbConn = new SQLiteConnection(dbPath);
            }
        }

        #region Silver Location track
        public void CreateLocationTrackTable()
        {
            dbConn.CreateTable<SilverCheckInOut>();
        }

        // CREATE NEW LOCATION TRACK
        public void AddNewLocationAsync(string datetmp, string dateTime, double latitute, double longitude, string empCode, string deviceID, string placeName, string siteid, string InOut_status, double sitelatitute, double sitelongitude, String siteRad,  string remark, bool IsInside, int IsOffline = 0, string img = "")
        {
            try
            {
                // Runs synchronously and adds one row per call. datetmp is stored as TempDate next
                // to dateTime, and TempDate is the value GetDataCheckInOutByDate filters on.
                dbConn.Insert(new SilverCheckInOut { TempDate = datetmp, Datetime = dateTime, Latitude = latitute, Longitude = longitude, EmpCd = empCode, DeviceID = deviceID, PlaceName = placeName,SiteId = siteid, CheckInOut_status = InOut_status,Site_Latitude = sitelatitute,Site_Longitude = sitelongitude, SiteRadius = siteRad, Remarks = remark, IsInside = IsInside, IsOffline = IsOffline, Image = img });
                StatusMessage = string.Format("Check In Out Data added with latitude {0} and longitude {1}.", latitute, longitude);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // The row is not written, and the caller learns this only from StatusMessage.
                StatusMessage = string.Format("Failed to add Data");
            }
        }


        // READ ALL LOCATION TRACK
        public List<SilverCheckInOut> GetAllLocationAsync()
        {
            try
            {
                //get all data
                return (dbConn.Table<SilverCheckInOut>().ToList());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null signals a failed read, distinct from the empty list an empty table returns.
                return null;
            }
        }

        // READ ALL OFFLINE LOCATION
        public List<SilverCheckInOut> GetFilteredLocationAsync()
        {

            try
            {
                // Only rows flagged IsOffline=1 come back, in table order since there is no ORDER
                // BY.
                return dbConn.Query<SilverCheckInOut>("SELECT * FROM [SilverCheckInOut] WHERE IsOffline=1");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }


        public void UpdateLocationAsync(string empCode, string deviceId)
        {
            try
            {
                // Every row is relabelled with the same employee code and device ID, one Update
                // per row by primary key. Nothing runs when the read returns null or no rows.
                var data = GetAllLocationAsync();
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

        public void DropTable()
        {
            // Drops the table and its rows, so CreateLocationTrackTable is needed again before any
            // read or insert.
            dbConn.DropTable<SilverCheckInOut>();
        }

        //Remove all location tracking
        public void RemoveLocationAsync()
        {
            try
            {

                // The DELETE returns no rows, so the typed result of Query is empty and ignored.
                dbConn.Query<LocationTracking>("DELETE FROM [SilverCheckInOut]");
                StatusMessage = string.Format("Location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }
        public void RemoveFilteredLocationAsync()
        {
            try
            {

                // Removes only IsOffline=1 rows and leaves rows at the default 0.
                dbConn.Query<SilverCheckInOut>("DELETE FROM [SilverCheckInOut] WHERE IsOffline=1");
                StatusMessage = string.Format("Offline Location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        public void RemoveLocationByDate(string date, string date1)
        {
            try
            {
                // Matches on Datetime text between the bounds inclusive and deletes regardless of
                // IsOffline, so the bounds must share the stored format.
                dbConn.Query<SilverCheckInOut>("DELETE FROM [SilverCheckInOut] WHERE Datetime BETWEEN ? AND ?", date, date1);
                StatusMessage = string.Format("Offline Location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public List<SilverCheckInOut> GetData_CheckInout()
        {
            try
            {
                // Loads all rows and sorts them in memory by Datetime text descending, which is
                // date order only for a year-first format.
                return dbConn.Table<SilverCheckInOut>().ToList().OrderByDescending(x => x.Datetime).ToList();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }


        #endregion


        public List<SilverCheckInOut> GetDataCheckInOutByDate(string FdT,string TdT)
        {
            try
            {

                
                // Filters on TempDate, not Datetime, keeping IsOffline=0 rows between FdT and TdT
                // inclusive. With no ORDER BY, rows come back in table order.
                return dbConn.Query<SilverCheckInOut>("SELECT * FROM [SilverCheckInOut] WHERE IsOffline=0 and  TempDate between ? and ?", FdT, TdT).ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }


        }






    }
}
