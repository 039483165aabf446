/*
 * Maps two SQLite tables: resource id/name pairs and resource bookings keyed by request number.
 */
using SQLite;
namespace HRMS.TableAttributes
{
    [Table("ResourceName")]
    public class ResourceName
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// All booking fields are text, including FromDate, ToDate and SelfApprove, so they must be
    /// parsed before any date or flag logic.
    /// </summary>
    [Table("BookedResource")]
    public class BookedResource
    {
        [PrimaryKey]
        public string RequestAppNo { get; set; }
        public string ResourceId { get; set; }
        public string FromDate { get; set; }
        public string RequestBy { get; set; }
        public string ResourceName { get; set; }
        public string SelfApprove { get; set; }
        public string ToDate { get; set; }
    }
}
