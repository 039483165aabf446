/*
 * Maps job vacancy details keyed by vacancy number, with all values stored as text.
 */
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("VacancyDetail")]
    public class VacancyDetail
    {
        /// <summary>
        /// VcnNo is the key, so only one row per vacancy number can exist.
        /// </summary>
        [PrimaryKey]
        public string VcnNo { get; set; }
        public string DeptNm { get; set; }
        public string DesgNm { get; set; }
        public string EduNm { get; set; }
        public string VcnEdu { get; set; }
        public string VcnExpReq { get; set; }
        /// <summary>
        /// VcnPosts is text, so it must be parsed before it can be used as a count.
        /// </summary>
        public string VcnPosts { get; set; }

    }
}
