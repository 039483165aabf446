/*
 * Caches the "other expense" lines of a travel application in SQLite, tied to the application ID
 * passed in with each line. Insert writes one line with a hand-built INSERT OR REPLACE statement
 * and binds every value as text. GetData reads the lines of one application, highest expense ID
 * first. DeleteData removes one line and DeleteAllData removes all of them. Errors are printed to
 * the console and swallowed, and GetData returns null on failure.
 */
using System;
using System.Collections.Generic;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;

namespace HRMS.TableRepository
{
    public class OtherExpenseRepository
    {
        /// <summary>
        /// Opened once per instance; it stays null if the constructor fails.
        /// </summary>
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        public int totalCountData { get; set; }
        public OtherExpenseRepository(string dbPath)
        {
            try
            {
                if (dbConn == null)
                {
                    dbConn = new SQLite.SQLiteConnection(dbPath, false);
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
                dbConn.CreateTable<OtherExpenseList>();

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
                dbConn.DropTable<OtherExpenseList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Turns null into "" so every bound argument is a string. For example, a null
        /// AttachementLink is stored as an empty string, not as NULL.
        /// </summary>
        static string ToText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public void Insert(ServiceClasses.ServiceClasses.SbTravelTourExpenseLst OtherExpense, String AppID)
        {
            try
            {
                if (OtherExpense != null)
                {
                    // Only a true value maps to 1; anything else maps to 0. ToString below then
                    // binds "1" or "0".
                    int BtnVisibility = OtherExpense.BtnVisibility == true ? 1 : 0;
                    int Visibility = OtherExpense.Visibility == true ? 1 : 0;
                    
                    // When the new row conflicts with an existing row on a unique or primary key,
                    // OR REPLACE removes the old row and inserts this one, so syncing the same
                    // line again does not fail. The eleven columns and placeholders must stay in
                    // the same order as the arguments below.
                    String InserQuery = "INSERT or REPLACE INTO OtherExpenseList (TourOtherlExpenseID,ApplicationID,ApprovedAmount,AttachementLink,Details,ExpenseAmount,ExpenseDate,OtherTypeID,Listtype,Visibility,BtnVisibility) " +
                                                     "VALUES(?,?,?,?,?,?,?,?,?,?,?)";
                       

                    try
                    {
                        // Query is used only to execute the statement and returns no rows here.
                        // The inner catch keeps a failed write from reaching the outer handler,
                        // and both handlers only print.
                        dbConn.Query<OtherExpenseList>(InserQuery,
                                                         ToText(OtherExpense.TourOtherlExpenseID),
                                                         ToText(AppID),
                                                         ToText(OtherExpense.ApprovedAmount),
                                                         ToText(OtherExpense.AttachementLink),
                                                         ToText(OtherExpense.Details),
                                                         ToText(OtherExpense.ExpenseAmount),
                                                         ToText(OtherExpense.ExpenseDate),
                                                         ToText(OtherExpense.OtherTypeID),
                                                         ToText(OtherExpense.Listtype),
                                                         Visibility.ToString(),
                                                         BtnVisibility.ToString());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);

                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public List<OtherExpenseList> GetData(String AppID)
        {

            try
            {
                // AppID goes through ToText, so a null ID searches for rows whose ApplicationID
                // was stored as an empty string.
                return dbConn.Query<OtherExpenseList>("SELECT * FROM OtherExpenseList WHERE ApplicationID=? ORDER BY TourOtherlExpenseID DESC", ToText(AppID));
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
                dbConn.DeleteAll<OtherExpenseList>();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        
        public void DeleteData(String expenseId)
        {
            try
            {
                // Runs through Query like Insert does. An ID with no matching row deletes nothing
                // and raises no error.
                dbConn.Query<OtherExpenseList>("DELETE FROM OtherExpenseList WHERE TourOtherlExpenseID=?", ToText(expenseId));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
