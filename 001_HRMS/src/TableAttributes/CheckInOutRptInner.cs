/*
 * Maps check-in and check-out records to a SQLite table whose rows are numbered locally by an
 * auto-increment Id.
 */
using System;
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("CheckInOutRptInner")]
    public class CheckInOutRptInner
    {
        /// <summary>
        /// Id is assigned by SQLite on insert, so several rows may share a CheckID or TrackDate;
        /// StatusColor, SelectedColor and the two visibility flags are persisted as columns because
        /// none is marked Ignore.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }
        public string CheckID { get; set; }
        public string EmpCd { get; set; }
        public string DeviceID { get; set; }
        public string TrackDate { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string PlaceName { get; set; }
        public string Remarks { get; set; }
        public string SiteDetails { get; set; }
        public string SiteID { get; set; }
        public string SiteShortNm { get; set; }
        public string Track_DateTime { get; set; }
        public string Type { get; set; }
        public string AttachementLink { get; set; }
        public string PositionImage { get; set; }
        public string StatusColor { get; set; }
        public string SelectedColor { get; set; }
        public bool PlaceNameVisible { get; set; }
        public bool RemarkVisible { get; set; } 
    }
}
