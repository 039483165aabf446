/*
 * Maps travel applications and travel expense headers to two SQLite tables with the same 25 text
 * columns, plus two flags on the expense table. Neither class has a primary key or constraint, so
 * every column accepts null and rows may repeat. Amounts and dates are stored as text, so sorting
 * or summing them needs parsing first.
 */
using SQLite;
namespace HRMS.TableAttributes
{
    /// <summary>
    /// With no primary key, sqlite-net cannot update or delete a row through this object, so rows
    /// are only inserted and queried.
    /// </summary>
    [Table("TravelApplication")]
    public class TravelApplication
    {
        public string Address { get; set; }
        public string ApplicationID { get; set; }
        public string ApprovalStatus { get; set; }
        /// <summary>
        /// BudgetAmount and GrandTotal are text, so comparing them directly compares characters
        /// rather than numbers, and "900" sorts after "1000".
        /// </summary>
        public string BudgetAmount { get; set; }
        public string City { get; set; }
        public string CityId { get; set; }
        public string Country { get; set; }
        public string CountryID { get; set; }
        public string CurrencyCode { get; set; }
        public string EmpGrade { get; set; }
        public string Emp_Cd { get; set; }
        public string Emp_Nm { get; set; }
        public string GrandTotal { get; set; }
        public string Last_Update { get; set; }
        public string Remarks { get; set; }
        public string State { get; set; }
        public string StateId { get; set; }
        /// <summary>
        /// The date fields are text, so ordering follows their string form rather than calendar
        /// order unless they are parsed.
        /// </summary>
        public string TravelAppDate { get; set; }
        public string TravelAppId { get; set; }
        public string TravelExpenseApplicationID { get; set; }
        public string TravelFromDate { get; set; }
        public string TravelPurpose { get; set; }
        public string TravelPurposeId { get; set; }
        public string TravelToDate { get; set; }
        public string TravelTypeId { get; set; }
        public string TravelTypeNm { get; set; }
    }
    /// <summary>
    /// Has the same columns as TravelApplication, so rows can be copied field by field between the
    /// two types.
    /// </summary>
    [Table("TravelExpense")]
    public class TravelExpense
    {
        public string Address { get; set; }
        public string ApplicationID { get; set; }
        public string ApprovalStatus { get; set; }
        public string BudgetAmount { get; set; }
        public string City { get; set; }
        public string CityId { get; set; }
        public string Country { get; set; }
        public string CountryID { get; set; }
        public string CurrencyCode { get; set; }
        public string EmpGrade { get; set; }
        public string Emp_Cd { get; set; }
        public string Emp_Nm { get; set; }
        public string GrandTotal { get; set; }
        public string Last_Update { get; set; }
        public string Remarks { get; set; }
        public string State { get; set; }
        public string StateId { get; set; }
        public string TravelAppDate { get; set; }
        public string TravelAppId { get; set; }
        public string TravelExpenseApplicationID { get; set; }
        public string TravelFromDate { get; set; }
        public string TravelPurpose { get; set; }
        public string TravelPurposeId { get; set; }
        public string TravelToDate { get; set; }
        public string TravelTypeId { get; set; }
        public string TravelTypeNm { get; set; }
        /// <summary>
        /// The two visibility flags are the only columns TravelApplication lacks, and they are
        /// stored because neither is marked Ignore.
        /// </summary>
        public bool EditImgVisibility { get; set; }
        public bool SummaryImgVisibility { get; set; }
    }
}
