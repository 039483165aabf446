/*
 * Maps leave applications awaiting approval, keyed by an integer application number.
 */
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("LeaveApproval")]
    public class LeaveApproval
    {
        [PrimaryKey]
        public int AppNo { get; set; }
        public string EmpNm { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// NoOfleave is a double, so fractional counts such as 0.5 can be stored.
        /// </summary>
        public double NoOfleave { get; set; }
        public string Reason { get; set; }
        public string AppFor { get; set; }
        public string TotalTime { get; set; }
        public string AppType { get; set; }
        public string TypeName { get; set; }
        public string PendingAt { get; set; }
        public string RoleType { get; set; }
    }
}
