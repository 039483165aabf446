/*
 * Maps per-employee favourite pages with an auto-numbered id.
 */
using SQLite;

namespace HRMS.TableAttributes
{
    [Table("MyFavoriteTable")]
    public class MyFavoriteTable
    {
        [PrimaryKey, AutoIncrement]
        public int FavoriteId { get; set; }

        /// <summary>
        /// Uniqueness applies across the whole table rather than per EmpCode, so two employees
        /// cannot store the same name, and the same holds for the page path.
        /// </summary>
        [MaxLength(250), Unique]
        public string FavoriteName { get; set; }

        [MaxLength(250), Unique]
        public string FavoritePagePath { get; set; }

        public string EmpCode { get; set; }
    }
}
