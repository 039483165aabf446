/*
 * Maps daily time-sheet entries, keyed by dailyId, with most fields required.
 */
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("TimeSheet")]
    public class TimeSheet
    {

        /// <summary>
        /// dailyId is both the primary key and unique, so inserting a second row with the same id
        /// fails.
        /// </summary>
        [NotNull]
        [PrimaryKey]
        [Unique]
        public string dailyId { get; set; }
        /// <summary>
        /// Every NotNull column makes an insert fail when that property is null; only
        /// SelfActivityCd, SelfActivityNm and BtnVisibility may be left unset.
        /// </summary>
        [NotNull]
        public string ActivityDate { get; set; }

        [NotNull]
        public string ActivityTypeCd { get; set; }

        [NotNull]
        public string ActivityTypeNm { get; set; }
        public string SelfActivityCd { get; set; }
        public string SelfActivityNm { get; set; }

        [NotNull]
        public string Flag { get; set; }

        [NotNull]
        public string FromTime { get; set; }

        [NotNull]
        public string ToTime { get; set; }

        [NotNull]
        public string WorkHr { get; set; }

        [NotNull]
        public string WorkDetail { get; set; }
        /// <summary>
        /// BtnVisibility is stored as a column because it is not marked Ignore.
        /// </summary>
        public bool BtnVisibility { get; set; }
    }
}
