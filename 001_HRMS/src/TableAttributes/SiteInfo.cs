/*
 * Maps site locations and radii to a SQLite table with an auto-numbered row id.
 */
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("SiteInfo")]
    public class SiteInfo
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// SiteId is not unique, so the same site can appear in several rows; latitude, longitude
        /// and radius are text and must be parsed before use in distance checks.
        /// </summary>
        public string SiteId { get; set; }
        public string SiteDetails { get; set; }
        public string Site_Latitude { get; set; }
        public string Site_Longitude { get; set; } 
        public string SiteRadius { get; set; }
    }
}
