/*
 * Declares the row types that sqlite-net maps to local tables. Each class names its table through
 * the Table attribute, and each public property becomes a column when a connection's CreateTable
 * is called for that class. Keys and constraints come from the attributes on the properties. Dates
 * and times are stored as text, as are the leave balances, so ordering or comparing them is
 * textual unless a query rearranges the text first.
 */
using System;
using SQLite;

namespace HRMS.TableAttributes
{
    public class TableStructures
    {
        #region CONSTRUCTOR
        public TableStructures()
        {

        }
        #endregion CONSTRUCTOR
    }

    [Table("StorageList")]
    public class StorageList
    {
        #region TABLE_DECLARATION
        /// <summary>
        /// EmpCode is the primary key, so the table holds at most one row per employee code, and a
        /// plain Insert of a code that is already stored fails with a constraint error.
        /// MaxLength(250) only sets the declared column length.
        /// </summary>
        [PrimaryKey, MaxLength(250)]
        public string EmpCode { get; set; }

        [MaxLength(250)]
        public string EmpName { get; set; }

        public string SLBalance { get; set; }

        public string COFFBalance { get; set; }

        public string CLBalance { get; set; }

        public string PLBalance { get; set; }

        public string Designation { get; set; }
        public string Join_Dt { get; set; }

        public byte[] Photo { get; set; }
        public string RoleID { get; set; }
        public string Unit { get; set; }
        public string ReportingTo { get; set; }

        public string HOD { get; set; }

        public string Grade { get; set; }

        public string StateCd { get; set; }

        public string StateName { get; set; }

        public string CountryCd { get; set; }

        public string CountryName { get; set; }

        public string DeviceId { get; set; }
        public string NewDeviceId { get; set; }

        public string LeaveBalance { get; set; }
        public string LeaveType { get; set; }
        public string DeviceTokenURL { get; set; }
        public bool IsUserLogin { get; set; }
        public bool IsCheckedin { get; set; }
        #endregion
    }

    [Table("LocationTracking")]
    public class LocationTracking
    {
        #region TABLE_DECLARATION
        /// <summary>
        /// With PrimaryKey and AutoIncrement together, SQLite assigns the id on Insert. A new row
        /// can leave it at 0, and sqlite-net writes the generated value back into the inserted
        /// object.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int LocationTrackingId { get; set; }

        public string EmpCd { get; set; }

        public string GPS_Track_DateTime { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string PlaceName { get; set; }

        public string DeviceID { get; set; }

        #endregion
    }

    [Table("CheckInOut")]
    public class tbl_CheckInOut
    {
        #region TABLE_DECLARATION

        /// <summary>
        /// This class declares no PrimaryKey, so sqlite-net's Update and Delete by object cannot
        /// locate its rows. They can only be inserted, queried or cleared.
        /// </summary>
        public string EmpCd { get; set; }

        /// <summary>
        /// NotNull adds a NOT NULL constraint, so inserting a row with a null status or Datetime
        /// fails. On the double columns Lat and Long the constraint is always met, because a double
        /// cannot be null.
        /// </summary>
        [NotNull]
        public string CheckInOut_status { get; set; }

        [NotNull]
        public string Datetime { get; set; }

        [NotNull]
        public double Lat { get; set; }

        [NotNull]
        public double Long { get; set; }

        public string Place { get; set; }


        #endregion
    }

    /// <summary>
    /// Each row pairs a device position with the site it was checked against. The site coordinates
    /// are doubles while SiteRadius is text, IsInside is stored as 0 or 1, and IsOffline is a plain
    /// int that can hold any integer.
    /// </summary>
    [Table("BralerenCheckInOut")]
    public class BralerenCheckInOut
    {
        #region TABLE_DECLARATION

        [PrimaryKey, AutoIncrement]
        public int TrackingId { get; set; }

        public string EmpCd { get; set; }

        public string DeviceID { get; set; }

        public string CheckInOut_status { get; set; }

        public string Datetime { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string PlaceName { get; set; }

        public string SiteId { get; set; }

        public string SiteDetails { get; set; }

        public double Site_Latitude { get; set; }

        public double Site_Longitude { get; set; }

        public string SiteRadius { get; set; }

        public bool IsInside { get; set; }

        public int IsOffline { get; set; }


        #endregion
    }

    /// <summary>
    /// Has the same columns as BralerenCheckInOut plus Remarks, Image and TempDate. Image is text
    /// here, unlike the byte array Photo in StorageList.
    /// </summary>
    [Table("SilverCheckInOut")]
    public class SilverCheckInOut
    {
        #region TABLE_DECLARATION

        [PrimaryKey, AutoIncrement]
        public int TrackingId { get; set; }

        public string EmpCd { get; set; }

        public string DeviceID { get; set; }

        public string CheckInOut_status { get; set; }

        public string Datetime { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string PlaceName { get; set; }

        public string SiteId { get; set; }

        public string SiteDetails { get; set; }

        public double Site_Latitude { get; set; }

        public double Site_Longitude { get; set; }

        public string SiteRadius { get; set; }

        public bool IsInside { get; set; }

        public int IsOffline { get; set; }

        public string Remarks { get; set; }

        public string Image { get; set; }
        public string TempDate { get; set; }

        #endregion
    }

    [Table("CheckInOutRptOuter")]
    public class CheckInOutRptOuter
    {
        #region TABLE_DECLARATION

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string EmpCd { get; set; }

        public string Emp_Nm { get; set; }

        public string TrackDate { get; set; }

        /// <summary>
        /// Latitude and Longitude are text in this table, unlike the double columns in the tracking
        /// tables, so any numeric use needs parsing. The bool and label properties below are mapped
        /// to columns as well.
        /// </summary>
        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public string PlaceName { get; set; }

        public string SiteID { get; set; }

        public string SiteDetails { get; set; }

        public string Track_DateTime { get; set; }

        public string Type { get; set; }

        public string Remarks { get; set; }



        public bool PlaceNameVisible { get; set; }

        public bool RemarkVisible { get; set; }

        public string Track_DateTime_Label { get; set; }

        public string AttachementLink { get; set; }
        public string PositionImage { get; set; }


        #endregion
    }
}
