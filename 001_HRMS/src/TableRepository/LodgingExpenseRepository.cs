/*
 * Keeps lodging expense lines from the travel lodging service class in a SQLite LodgingExpenseList
 * table, grouped by application ID. Insert converts every field to text with ToText and the two
 * visibility flags to "1" or "0", then writes with INSERT OR REPLACE. GetData reads one
 * application's lines, DeleteData removes lines by expense ID, and DeleteAllData clears the table.
 * Every method prints its own failures instead of throwing.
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
    public class LodgingExpenseRepository
    {
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        public int totalCountData { get; set; }

        public LodgingExpenseRepository(string dbPath)
        {
            try
            {
                // check whether database already exit
                if (dbConn == null)
                {
                    // If opening fails, the error is only printed and dbConn remains null.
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
                // Creating an existing table keeps its rows.
                dbConn.CreateTable<LodgingExpenseList>();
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
                dbConn.DropTable<LodgingExpenseList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void Insert(ServiceClasses.ServiceClasses.SbTravelLoadgingExpenseList LodgingExpense, string AppID)
        {
            try
            {
                if (LodgingExpense != null)
                {
                      
                    // Flags become 1 or 0 before binding as text; for example, Visibility false
                    // binds as "0".
                    int BtnVisibility = (LodgingExpense.BtnVisibility) ? 1 : 0;
                    int Visibility = (LodgingExpense.Visibility) ? 1 : 0;

                    // OR REPLACE makes an insert that collides on the table's primary key or a
                    // unique column overwrite that row rather than fail.
                    string q = "INSERT or REPLACE INTO LodgingExpenseList (TravelLoadgingExpenseID,ApplicationID,ApproveAmount,AttachmentLink,CityID,CityName,Details,EligibleAmount,ExpenseAmount,ExpenseDate,ExpenseFromDate,ExpenseToDate,Warning,Listtype,Visibility,BtnVisibility) " +
                                 "VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    try
                    {   
                        // Sixteen values fill the sixteen placeholders in the column order of q,
                        // so the two lists must change together.
                        dbConn.Query<LodgingExpenseList>(q,
                            ToText(LodgingExpense.TravelLoadgingExpenseID), ToText(AppID), ToText(LodgingExpense.ApproveAmount), ToText(LodgingExpense.AttachmentLink),
                            ToText(LodgingExpense.CityID), ToText(LodgingExpense.CityName), ToText(LodgingExpense.Details), ToText(LodgingExpense.EligibleAmount),
                            ToText(LodgingExpense.ExpenseAmount), ToText(LodgingExpense.ExpenseDate), ToText(LodgingExpense.ExpenseFromDate), ToText(LodgingExpense.ExpenseToDate),
                            ToText(LodgingExpense.Warning), ToText(LodgingExpense.Listtype), Visibility.ToString(), BtnVisibility.ToString());
                    }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                }
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        private static string ToText(object value)
        {
            // Returns "" for null and the ToString text otherwise, so every bound value is text.
            return value == null ? "" : value.ToString();
        }

        public List<LodgingExpenseList> GetData(string AppID)
        {
            try
            {
                // Returns one application's lodging lines ordered by TravelLoadgingExpenseID
                // descending. Null means the query failed.
                return dbConn.Query<LodgingExpenseList>("SELECT * FROM LodgingExpenseList WHERE ApplicationID=? ORDER BY TravelLoadgingExpenseID DESC", ToText(AppID));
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
                // Removes all rows for all applications but keeps the table.
                dbConn.DeleteAll<LodgingExpenseList>();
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
                // Deletes every row whose TravelLoadgingExpenseID equals expenseId; when nothing
                // matches, the table is unchanged.
                dbConn.Query<LodgingExpenseList>("DELETE FROM LodgingExpenseList WHERE TravelLoadgingExpenseID=?", ToText(expenseId));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

    }
}
