/*
 * Maps locally stored error records, each stamped with employee, device details, method name and
 * time.
 */
using SQLite;
namespace HRMS.TableAttributes
{
    [Table("ErrorLogs")]
    public class ErrorLogs
    {
        /// <summary>
        /// ErrorLogsId is generated on insert, so the same error can be logged any number of times.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int ErrorLogsId { get; set; }
        public string EmpCd { get; set; }
        public string DeviceID { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceOSVersion { get; set; }
        public string MethodEventName { get; set; }
        public string ErrorMessage { get; set; }
        public string Error { get; set; }
        public string Track_DateTime { get; set; }
    }
}
