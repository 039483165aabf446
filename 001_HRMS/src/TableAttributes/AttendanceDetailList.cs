/*
 * Maps one SQLite row per attendance date, with every time and hour value kept as text.
 */
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("AttendanceDetailList")]
    public class AttendanceDetailList
    {
        /// <summary>
        /// The date string is the key, so only one row per AttendanceDt can exist, whatever month
        /// and year hold.
        /// </summary>
        [PrimaryKey]
        public string AttendanceDt { get; set; }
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
