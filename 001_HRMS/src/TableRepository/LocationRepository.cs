/*
 * Logs GPS track points (time, coordinates, employee code, device ID and place name) in a local
 * SQLite LocationTracking table over one connection per instance. Points are added one per call,
 * can be relabelled in bulk with a new employee code and device ID, and are cleared together. The
 * same connection also reads the tbl_CheckInOut table.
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
    public class LocationRepository
    {

        SQLiteConnection dbConn;

        public string StatusMessage { get; set; }

        /// <summary>
        /// Every method uses the connection opened here, and an open failure is not caught.
        /// </summary>
        public LocationRepository(string dbPath)
        {
            if (dbConn == null)
            {
                dbConn = new SQLiteConnection(dbPath);
            }
        }

        #region Location track
        public void CreateLocationTrackTable()
        {
            dbConn.CreateTable<LocationTracking>();
        }

        // CREATE NEW LOCATION TRACK
        public void AddNewLocationAsync(string dateTime, double latitute, double longitude, string empCode, string deviceID, string placeName)
        {
            try
            {
                // Adds one row per call; StatusMessage echoes the coordinates on success.
                dbConn.Insert(new LocationTracking { GPS_Track_DateTime = dateTime, Latitude = latitute, Longitude = longitude, EmpCd = empCode, DeviceID = deviceID, PlaceName = placeName });
                StatusMessage = string.Format("location added with latitude {0} and longitude {1}.", latitute, longitude);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StatusMessage = string.Format("Failed to add location");
            }
        }


        // READ ALL LOCATION TRACK
        public List<LocationTracking> GetAllLocationAsync()
        {
            try
            {
                //get all data
                return (dbConn.Table<LocationTracking>().ToList());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null marks a failed read, while an empty table gives an empty list.
                return null;
            }
        }

        public void UpdateLocationAsync(string empCode, string deviceId)
        {
            try
            {
                // Reads all points, then updates each row by primary key with the same employee
                // code and device ID.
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
            dbConn.DropTable<LocationTracking>();
        }

        //Remove all location tracking
        public void RemoveLocationAsync()
        {
            try
            {

                // Query runs the DELETE and returns no rows. The table itself stays in place.
                dbConn.Query<LocationTracking>("DELETE FROM [LocationTracking]");
                StatusMessage = string.Format("location records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        public List<tbl_CheckInOut> GetData_CheckInout()
        {
            try
            {
                // Reads tbl_CheckInOut, which no method here creates, and sorts it in memory by
                // Datetime text descending. Any failure returns null without being printed.
                return dbConn.Table<tbl_CheckInOut>().ToList().OrderByDescending(x => x.Datetime).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

    }
}
