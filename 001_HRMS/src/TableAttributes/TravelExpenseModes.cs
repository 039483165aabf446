/*
 * Maps six tables of travel expense lines, one per kind of expense: travel mode, local conveyance,
 * lodging, meals, personal conveyance and other. Each line has a required, table-unique expense id
 * and a required ApplicationID that links it to a travel application. None of the classes declares
 * a primary key, so lines are inserted and queried rather than updated through the object. Amounts
 * and dates are text, and each table also stores Listtype and two visibility flags as columns.
 */
using SQLite;
namespace HRMS.TableAttributes
{
    [Table("TravelModeList")]
    public class TravelModeList
    {
        /// <summary>
        /// The unique index allows only one row per expense id in this table; because each class
        /// has its own table, the same id can still appear once in LocalConveyanceList.
        /// </summary>
        [Unique]
        [NotNull]
        public string TravelModeExpenseID { get; set; }
        /// <summary>
        /// Every NotNull column here makes an insert fail when that property is null;
        /// ApproveAmount, AttachementLink, TicketNo, Warning and Listtype may be left unset.
        /// </summary>
        [NotNull]
        public string ApplicationID { get; set; }
        [NotNull]
        public string Amount { get; set; }
        public string ApproveAmount { get; set; }
        public string AttachementLink { get; set; }
        [NotNull]
        public string Details { get; set; }
        [NotNull]
        public string ExpenseDate { get; set; }
        public string TicketNo { get; set; }
        [NotNull]
        public string TravelClass { get; set; }
        [NotNull]
        public string TravelMode { get; set; }
        public string Warning { get; set; }
        public string Listtype { get; set; }
        /// <summary>
        /// Visibility and BtnVisibility are saved with the row because they are not marked Ignore.
        /// </summary>
        public bool Visibility { get; set; }
        public bool BtnVisibility { get; set; }

    }

    /// <summary>
    /// Has exactly the same columns as TravelModeList, including the TravelModeExpenseID key name,
    /// but lives in its own table.
    /// </summary>
    [Table("LocalConveyanceList")]
    public class LocalConveyanceList
    {
        [Unique]
        [NotNull]
        public string TravelModeExpenseID { get; set; }
        [NotNull]
        public string ApplicationID { get; set; }
        [NotNull]
        public string Amount { get; set; }
        public string ApproveAmount { get; set; }
        public string AttachementLink { get; set; }
        [NotNull]
        public string Details { get; set; }
        [NotNull]
        public string ExpenseDate { get; set; }
        public string TicketNo { get; set; }
        [NotNull]
        public string TravelClass { get; set; }
        [NotNull]
        public string TravelMode { get; set; }
        public string Warning { get; set; }
        public string Listtype { get; set; }
        public bool Visibility { get; set; }
        public bool BtnVisibility { get; set; }
    }

    /// <summary>
    /// Lodging lines cover a date range through ExpenseFromDate and ExpenseToDate in addition to
    /// ExpenseDate, and unlike meals ExpenseAmount is optional here.
    /// </summary>
    [Table("LodgingExpenseList")]
    public class LodgingExpenseList
    {
        [Unique]
        [NotNull]
        public string TravelLoadgingExpenseID { get; set; }
        [NotNull]
        public string ApplicationID { get; set; }
        public string ApproveAmount { get; set; }
        /// <summary>
        /// The column is named AttachmentLink here but AttachementLink in the other expense tables,
        /// so code that maps between them must use each spelling as written.
        /// </summary>
        public string AttachmentLink { get; set; }
        public string CityID { get; set; }
        public string CityName { get; set; }
        [NotNull]
        public string Details { get; set; }
        public string EligibleAmount { get; set; }
        public string ExpenseAmount { get; set; }
        [NotNull]
        public string ExpenseDate { get; set; }
        [NotNull]
        public string ExpenseFromDate { get; set; }
        [NotNull]
        public string ExpenseToDate { get; set; }
        public string Warning { get; set; }
        public string Listtype { get; set; }
        public bool Visibility { get; set; }
        public bool BtnVisibility { get; set; }

    }
    /// <summary>
    /// Meal lines require ExpenseAmount and record ExpenseType and withBill as text.
    /// </summary>
    [Table("MealExpenseList")]
    public class MealExpenseList
    {
        [Unique]
        [NotNull]
        public string TravelMealExpenseID { get; set; }
        [NotNull]
        public string ApplicationID { get; set; }
        public string ApproveAmount { get; set; }
        public string AttachementLink { get; set; }
        public string CityID { get; set; }
        public string CityName { get; set; }
        [NotNull]
        public string Details { get; set; }
        public string EligibleAmount { get; set; }
        [NotNull]
        public string ExpenseAmount { get; set; }
        [NotNull]
        public string ExpenseDate { get; set; }
        public string ExpenseType { get; set; }
        public string Warning { get; set; }
        public string withBill { get; set; }
        public string Listtype { get; set; }
        public bool Visibility { get; set; }
        public bool BtnVisibility { get; set; }
    }
    /// <summary>
    /// Personal conveyance lines require Distance and VehicleTypeID.
    /// </summary>
    [Table("PersonalConveyanceList")]
    public class PersonalConveyanceList
    {
        [Unique]
        [NotNull]
        public string TravelOtherlExpenseID { get; set; }
        [NotNull]
        public string ApplicationID { get; set; }
        /// <summary>
        /// The approved amount column is ApprovedAmount here and in OtherExpenseList, but
        /// ApproveAmount in the other four tables.
        /// </summary>
        public string ApprovedAmount { get; set; }
        public string AttachementLink { get; set; }
        [NotNull]
        public string Details { get; set; }
        [NotNull]
        public string Distance { get; set; }
        public string EligibleAmount { get; set; }
        [NotNull]
        public string ExpenseAmount { get; set; }
        [NotNull]
        public string ExpenseDate { get; set; }
        [NotNull]
        public string VehicleTypeID { get; set; }
        public string Warning { get; set; }
        public string Listtype { get; set; }
        public bool Visibility { get; set; }
        public bool BtnVisibility { get; set; }
    }

    /// <summary>
    /// Other expense lines are identified by TourOtherlExpenseID and require an OtherTypeID; unlike
    /// the other tables, there is no Warning column.
    /// </summary>
    [Table("OtherExpenseList")]
    public class OtherExpenseList
    {
        [Unique]
        [NotNull]
        public string TourOtherlExpenseID { get; set; }
        [NotNull]
        public string ApplicationID { get; set; }
        public string ApprovedAmount { get; set; }
        public string AttachementLink { get; set; }
        [NotNull]
        public string Details { get; set; }
        [NotNull]
        public string ExpenseAmount { get; set; }
        [NotNull]
        public string ExpenseDate { get; set; }
        [NotNull]
        public string OtherTypeID { get; set; }
        public string Listtype { get; set; }
        public bool Visibility { get; set; }
        public bool BtnVisibility { get; set; }

    }
}
