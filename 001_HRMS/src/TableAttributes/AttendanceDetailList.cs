using SQLite;

namespace HRMS.TableAttributes
{
    [Table("AttendanceDetailList")]
    public class AttendanceDetailList
    {
        /// <summary>
        /// The employee code and the date string together are the key, which allows one row per
        /// employee and date. A second record for the same employee and date replaces the first.
        /// </summary>
        [PrimaryKey]
        public string EmpCdAttendanceDt { get { return EmpCd + AttendanceDt; } set { } }
        public string AttendanceDt { get; set; }
        public string EmpCd { get; set; }
        public string EarlyDeparture { get; set; }
        public string InTime { get; set; }
        public string LateArrival { get; set; }
        public string OutTime { get; set; }
        public string OverTime { get; set; }
        public string Reason { get; set; }
        public string Remark { get; set; }
        public string Shift { get; set; }
        public string WorkingHrs { get; set; }
        public string month { get; set; }
        public string year { get; set; }

    }
}
