/*
 * Stores check-in and check-out tracking records in two local SQLite tables, an outer one keyed by
 * site and date and an inner one filtered by employee and date. Each table has matching create,
 * add, read-all, filtered read, bulk update, drop and delete operations. The add and delete
 * methods report their outcome through the shared StatusMessage property instead of returning a
 * value. Table creation and dropping are not wrapped in try blocks, so their exceptions reach the
 * caller, while the other methods print and swallow errors.
 */
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using static HRMS.ServiceClasses.ServiceClasses;
using SQLite;
namespace HRMS.TableRepository
{
    public class CheckInOutDtlRepository
    {
        SQLiteConnection dbConn;
        /// <summary>
        /// Set to a success text after an add or delete and to a failure text only after a failed
        /// add; a failed delete leaves the previous message unchanged.
        /// </summary>
        public string StatusMessage { get; set; }
        /// <summary>
        /// Shared scratch field that each filtered read overwrites before use, so it holds no state
        /// between calls.
        /// </summary>
        string query = "";

        /// <summary>
        /// No try block here, so a failure to open the database propagates to the caller.
        /// </summary>
        public CheckInOutDtlRepository(string dbPath)
        {
            if (dbConn == null)
            {
                dbConn = new SQLiteConnection(dbPath);
            }
        }

        #region outer sections

        //creating a new table
        public void CreateCheckInOutRptOuterTable()
        {
            dbConn.CreateTable<CheckInOutRptOuter>();
        }

        //add records to database
        public void AddCheckInOutRptOuter(string empCd, string empName, string trackdate, string latitude, string longitude, string placeName, string remark,
            string siteID, string siteDetail, string track_dateTime, string type, bool placeNameVisible, bool remarkVisible, string track_DateTime_Label, string atchmnt,string posimg)
        {
            try
            {
                // Always inserts a new row without looking for an existing one, so repeated calls
                // with the same data store duplicates unless the table's key prevents it.
                dbConn.Insert(new CheckInOutRptOuter()
                {
                    EmpCd = empCd,
                    Emp_Nm = empName,
                    TrackDate = trackdate,
                    Latitude = latitude,
                    Longitude = longitude,
                    PlaceName = placeName,
                    Remarks = remark,
                    SiteID = siteID,
                    SiteDetails = siteDetail,
                    Track_DateTime = track_dateTime,
                    Type = type,
                    PlaceNameVisible = placeNameVisible,
                    RemarkVisible = remarkVisible,
                    Track_DateTime_Label = track_DateTime_Label,
                    AttachementLink =atchmnt,
                    PositionImage = posimg
                });
                StatusMessage = string.Format("Record added Successfully");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StatusMessage = string.Format("Failed to add Record");
            }
        }

        //fecth all records
        public List<CheckInOutRptOuter> GetAllCheckInOutRptOuter()
        {
            try
            {
                return dbConn.Table<CheckInOutRptOuter>().ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        //fecth records by date and site id
        public List<CheckInOutRptOuter> GetFilteredCheckInOutRptOuter(string date, string placeid)
        {
            try
            {
                query = string.Empty;
                // An empty placeid filters by date alone; a null placeid takes the else branch,
                // where SiteID = NULL is never true in SQL, so the result is empty.
                if (placeid == "" || placeid == string.Empty)
                {
                    query = "SELECT * FROM [CheckInOutRptOuter] WHERE TrackDate=?";
                    return dbConn.Query<CheckInOutRptOuter>(query, date ?? string.Empty);
                }
                else
                {
                    query = "SELECT * FROM [CheckInOutRptOuter] WHERE SiteID=? and TrackDate=?";
                }
                return dbConn.Query<CheckInOutRptOuter>(query, placeid, date ?? string.Empty);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        //edit records
        public void UpdateCheckInOutRptOuter(string empCd, string empName, string trackdate)
        {
            try
            {
                // Rewrites EmpCd, Emp_Nm and TrackDate on every stored row, not just matching
                // ones, updating each by its primary key.
                List<CheckInOutRptOuter> lst = GetAllCheckInOutRptOuter();
                if (lst != null && lst.Count > 0)
                {
                    foreach (CheckInOutRptOuter obj in lst)
                    {
                        obj.EmpCd = empCd;
                        obj.Emp_Nm = empName;
                        obj.TrackDate = trackdate;
                        dbConn.Update(obj);
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //drop table
        public void DropCheckInOutRptOuterTable()
        {
            dbConn.DropTable<CheckInOutRptOuter>();
        }

        //clear all records
        public void RemoveCheckInOutRptOuter()
        {
            try
            {
                // The DELETE runs through Query, which returns an empty list that is discarded;
                // the rows are still removed.
                dbConn.Query<CheckInOutRptOuter>("DELETE FROM [CheckInOutRptOuter]");
                StatusMessage = "Records deleted succesfully.";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //clear all records by date
        public void RemoveFilteredCheckInOutRptOuter(string date)
        {
            try
            {
                // A null date is bound as an empty string, so it deletes only rows with an empty
                // TrackDate.
                dbConn.Execute("DELETE FROM [CheckInOutRptOuter] WHERE TrackDate =?", date ?? string.Empty);
                StatusMessage = "Records deleted succesfully.";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region inner sections

        //creating a new table
        public void CreateCheckInOutRptInnerTable()
        {
            dbConn.CreateTable<CheckInOutRptInner>();
        }

        //add records to database
        public void AddCheckInOutRptInner(string checkId, string empCd, string trackDate, string latitude, string longitude, string placeName, string remark,
            string siteDetail, string track_dateTime, string type, string positionImage, string statusColor, string selectedColor, string atchmnt,bool placeNameVisible = false, bool remarkVisible = false)
        {
            try
            {
                // Plain insert with no lookup, so each call adds a new row.
                dbConn.Insert(new CheckInOutRptInner()
                {
                    CheckID = checkId,
                    EmpCd = empCd,
                    TrackDate = trackDate,
                    Latitude = latitude,
                    Longitude = longitude,
                    PlaceName = placeName,
                    Remarks = remark,
                    SiteDetails = siteDetail,
                    Track_DateTime = track_dateTime,
                    Type = type,
                    PositionImage = positionImage,
                    StatusColor = statusColor,
                    SelectedColor=selectedColor,
                    PlaceNameVisible = placeNameVisible,
                    RemarkVisible = remarkVisible,
                    AttachementLink = atchmnt
                });
                StatusMessage = string.Format("Record added Successfully");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StatusMessage = string.Format("Failed to add Record");
            }
        }

        //fecth all records
        public List<CheckInOutRptInner> GetAllCheckInOutRptInner()
        {
            try
            {
                return dbConn.Table<CheckInOutRptInner>().ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        //fecth records by date and employee code
        public List<CheckInOutRptInner> GetFilteredCheckInOutRptInner(string date, string empcd)
        {
            try
            {
                query = string.Empty;
                query = "SELECT * FROM [CheckInOutRptInner] WHERE TrackDate =? AND EmpCd=?";
                // A null empcd becomes EmpCd = NULL, which no row satisfies, so the result is
                // empty; a null date is bound as an empty string.
                return dbConn.Query<CheckInOutRptInner>(query, date ?? string.Empty, empcd);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        //edit records
        public void UpdateCheckInOutRptInner(string empCode, string deviceId)
        {
            try
            {
                // Assigns the same EmpCd and DeviceID to every stored inner row, then writes each
                // back by primary key.
                List<CheckInOutRptInner> lst = GetAllCheckInOutRptInner();
                if (lst != null && lst.Count > 0)
                {
                    foreach (CheckInOutRptInner obj in lst)
                    {
                        obj.EmpCd = empCode;
                        obj.DeviceID = deviceId;
                        dbConn.Update(obj);
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //drop table
        public void DropCheckInOutRptInnerTable()
        {
            dbConn.DropTable<CheckInOutRptInner>();
        }

        //clear all records
        public void RemoveCheckInOutRptInner()
        {
            try
            {
                // Run through Query like the outer delete; the returned empty list is ignored.
                dbConn.Query<CheckInOutRptInner>("DELETE FROM [CheckInOutRptInner]");
                StatusMessage = "Records deleted succesfully.";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //clear all records by date
        public void RemoveFilteredCheckInOutRptInner(string date)
        {
            try
            {
                // Removes only rows whose TrackDate equals the given text exactly.
                dbConn.Execute("DELETE FROM [CheckInOutRptInner] WHERE TrackDate =?", date ?? string.Empty);
                StatusMessage = "Records deleted succesfully.";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

    }
}
