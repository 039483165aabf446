/*
 * Keeps local conveyance expense lines from the travel expense service class in a SQLite
 * LocalConveyanceList table, grouped by application ID. Insert turns every field into text through
 * ToText and both visibility flags into "1" or "0", then writes with INSERT OR REPLACE. GetData
 * returns one application's lines, and DeleteData removes lines by expense ID. Each method catches
 * and prints its own failures, so callers see only a null list or an unchanged table.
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
    public class LocalConveyanceRepository
    {
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        public int totalCountData { get; set; }

        public LocalConveyanceRepository(string dbPath)
        {
            try
            {
                // check whether database already exit
                if (dbConn == null)
                {
                    // An open failure is only printed, and dbConn then stays null for every later
                    // call.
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
                dbConn.CreateTable<LocalConveyanceList>();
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
                dbConn.DropTable<LocalConveyanceList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void Insert(ServiceClasses.ServiceClasses.SbTravelExpenseList LocalConvayance, string AppID)
        {
            try
            {
                if (LocalConvayance != null)
                {
                    // Each boolean becomes 1 or 0 and is later bound as text; for example,
                    // BtnVisibility true binds as "1".
                    int BtnVisibility = (LocalConvayance.BtnVisibility) ? 1 : 0;
                    int Visibility = (LocalConvayance.Visibility) ? 1 : 0;
                  
                    // With OR REPLACE, an insert that collides on the table's primary key or a
                    // unique column replaces the stored row instead of failing.
                    string q = "INSERT or REPLACE INTO LocalConveyanceList (TravelModeExpenseID,ApplicationID,Amount,ApproveAmount,Details,ExpenseDate,TicketNo,TravelClass,TravelMode,Warning,Listtype,Visibility,BtnVisibility) " +
                                 "VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    try
                    {   
                        // The thirteen values bind to the placeholders in the column order of q,
                        // so adding a column means changing both lists together.
                        dbConn.Query<LocalConveyanceList>(q,
                            ToText(LocalConvayance.TravelModeExpenseID), ToText(AppID), ToText(LocalConvayance.Amount), ToText(LocalConvayance.ApproveAmount),
                            ToText(LocalConvayance.Details), ToText(LocalConvayance.ExpenseDate), ToText(LocalConvayance.TicketNo), ToText(LocalConvayance.TravelClass),
                            ToText(LocalConvayance.TravelMode), ToText(LocalConvayance.Warning), ToText(LocalConvayance.Listtype), Visibility.ToString(), BtnVisibility.ToString());
                    }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                }
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        private static string ToText(object value)
        {
            // Turns null into "" and anything else into its ToString text, so null fields bind as
            // text instead of NULL.
            return value == null ? "" : value.ToString();
        }

        public List<LocalConveyanceList> GetData(string AppID)
        {
            try
            {
                // Returns one application's lines ordered by TravelModeExpenseID descending, with
                // AppID passed through ToText as it was on insert. Null means the query failed.
                return dbConn.Query<LocalConveyanceList>("SELECT * FROM LocalConveyanceList WHERE ApplicationID=? ORDER BY TravelModeExpenseID DESC", ToText(AppID));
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
                // Clears every row for all applications while keeping the table.
                dbConn.DeleteAll<LocalConveyanceList>();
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
                // Removes every row whose TravelModeExpenseID equals expenseId, and does nothing
                // when none match.
                dbConn.Query<LocalConveyanceList>("DELETE FROM LocalConveyanceList WHERE TravelModeExpenseID=?", ToText(expenseId));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

    }
}
