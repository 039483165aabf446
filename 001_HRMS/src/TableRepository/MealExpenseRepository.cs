/*
 * Keeps meal expense lines from the travel meal service class in a SQLite MealExpenseList table,
 * grouped by application ID. Insert converts each field to text through ToText and both visibility
 * flags to "1" or "0", then writes with INSERT OR REPLACE. Lines are read per application, deleted
 * one expense ID at a time, or cleared together. Failures in every method are printed and
 * swallowed, so a read reports one only as null.
 */
using System;
using System.Collections.Generic;
// using HRMS.Services;
using HRMS.TableAttributes;
using Rg.Plugins.Popup.Services;
// using static HRMS.AttendanceCalendar.CalendarView;
using SQLite;
using Xamarin.Forms;
// using HRMS.CustomViews;

namespace HRMS.TableRepository
{
    public class MealExpenseRepository
    {
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        public int totalCountData { get; set; }

        public MealExpenseRepository(string dbPath)
        {
            try
            {
                // check whether database already exit
                if (dbConn == null)
                {
                    // An open failure is printed and leaves dbConn null for the other methods.
                    dbConn = new SQLiteConnection(dbPath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }


        public void CreateTable()
        {
           
            try
            {
                // An existing table and its rows are kept when this runs again.
                dbConn.CreateTable<MealExpenseList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void DropTable()
        {
            try
            {
                dbConn.DropTable<MealExpenseList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void Insert(ServiceClasses.ServiceClasses.SbTravelMealExpenseList MealExpense, string AppID)
        {
            try
            {
                if (MealExpense != null)
                {
                      
                    // Flags turn into 1 or 0 and then bind as "1" or "0" text.
                    int BtnVisibility = (MealExpense.BtnVisibility) ? 1 : 0;
                    int Visibility = (MealExpense.Visibility) ? 1 : 0;

                    // With OR REPLACE, an insert colliding on the table's primary key or a unique
                    // column replaces the stored row instead of raising an error.
                    string q = "INSERT or REPLACE INTO MealExpenseList (TravelMealExpenseID,ApplicationID,ApproveAmount,AttachementLink,CityID,CityName,Details,EligibleAmount,ExpenseAmount,ExpenseDate,ExpenseType,Warning,withBill,Listtype,Visibility,BtnVisibility) " +
                                 "VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


                    try
                    {   
                        // Sixteen values match the sixteen placeholders in column order; withBill
                        // and ExpenseType are bound as text like the rest.
                        dbConn.Query<MealExpenseList>(q,
                            ToText(MealExpense.TravelMealExpenseID), ToText(AppID), ToText(MealExpense.ApproveAmount), ToText(MealExpense.AttachementLink),
                            ToText(MealExpense.CityID), ToText(MealExpense.CityName), ToText(MealExpense.Details), ToText(MealExpense.EligibleAmount),
                            ToText(MealExpense.ExpenseAmount), ToText(MealExpense.ExpenseDate), ToText(MealExpense.ExpenseType), ToText(MealExpense.Warning),
                            ToText(MealExpense.withBill), ToText(MealExpense.Listtype), Visibility.ToString(), BtnVisibility.ToString());
                    }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                }
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        private static string ToText(object value)
        {
            // Null becomes "" and other values become their ToString text, so no bound value is
            // NULL.
            return value == null ? "" : value.ToString();
        }

        public List<MealExpenseList> GetData(string AppID)
        {
            try
            {
                // Reads one application's meal lines ordered by TravelMealExpenseID descending.
                // Null signals a failed query.
                return dbConn.Query<MealExpenseList>("SELECT * FROM MealExpenseList WHERE ApplicationID=? ORDER BY TravelMealExpenseID DESC", ToText(AppID));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }

        }

        public void DeleteAllData()
        {
            try
            {
                // Clears all rows across applications, leaving the table in place.
                dbConn.DeleteAll<MealExpenseList>();
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }

        }

        public void DeleteData(string expenseId)
        {
            try
            {
                // Deletes every row with this TravelMealExpenseID and leaves the table unchanged
                // if none match.
                dbConn.Query<MealExpenseList>("DELETE FROM MealExpenseList WHERE TravelMealExpenseID=?", ToText(expenseId));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

    }
}
