/*
 * Maps two SQLite tables, one for application status rows keyed by application number and one for
 * newsletter items that have no key.
 */
using System;
using SQLite;
namespace HRMS.TableAttributes
{
    [Table("ApplicationStatusDetail")]
    public class ApplicationStatusDetail
    {
        /// <summary>
        /// AppNo is the only key, so a second row with the same AppNo conflicts with the first.
        /// </summary>
        [PrimaryKey]
        public string AppNo { get; set; }
        public string AppDate { get; set; }
        public string ApplicationFor { get; set; }
        public string AttnDate { get; set; }
        public string FromDate { get; set; }
        public string Leave { get; set; }
        public string NoOfDays { get; set; }
        public string NoofCoff { get; set; }
        public string PunchTime { get; set; }
        public string Reason { get; set; }
        public string Status { get; set; }
        public string ToDate { get; set; }
        public string Type { get; set; }
        public string TypeName { get; set; }
    }

    /// <summary>
    /// This table has no primary key, so identical rows can repeat and sqlite-net cannot update or
    /// delete a row through the object; TapId, ObjIsVisible and plus_minus_image are stored as
    /// ordinary columns.
    /// </summary>
    [Table("NewsLetterDetail")]
    public class NewsLetterDetail
    {
        public string NewsDate { get; set; }
        public string NewsDetails { get; set; }
        public string NewsHeadline { get; set; }
        public int TapId { get; set; }
        public bool ObjIsVisible { get; set; }
        public string plus_minus_image { get; set; }
       
    }
}
