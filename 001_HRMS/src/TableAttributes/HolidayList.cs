/*
 * Maps holiday names and dates to a SQLite table with no key.
 */
using SQLite;
namespace HRMS.TableAttributes
{
    [Table("HolidayList")]
    public class HolidayList
    {
        public string EmpCd { get; set; }
        /// <summary>
        /// Inserting a row with Holiday or HolidayDate null fails the NOT NULL constraint.
        /// </summary>
        [NotNull]
        public string Holiday { get; set; }
        [NotNull]
        public string HolidayDate { get; set; }
    }
}
