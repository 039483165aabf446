/*
 * Keeps the expense lines of travel applications in the TravelModeList table and reads them back
 * per application id. Insert writes one line with raw SQL, turning every value into text through
 * AsText and the two visibility flags into "1" or "0". GetData returns one application's lines in
 * descending TravelModeExpenseID order, and DeleteData removes lines by expense id. Each method
 * catches and prints its errors, and GetData returns null on failure.
 */
using System;
using System.Collections.Generic;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.TableRepository
{
    public class TravelModeRepository
    {
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        public int totalCountData { get; set; }

        #region CreateDB
        public TravelModeRepository(string dbPath)
        {
            try
            {
                if (dbConn == null)
                {
                    dbConn = new SQLiteConnection(dbPath);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion CreateDB

        #region CreateTable
        /// <summary>
        /// Creates the table.
        /// </summary>
        public void CreateTable()
        {
            try
            {
                dbConn.CreateTable<TravelModeList>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion CreateTable

        #region DropTable
        /// <summary>
        /// Drops the table.
        /// </summary>
        public void DropTable()
        {
            try
            {
                dbConn.DropTable<TravelModeList>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DropTable

        #region SaveData
        /// <summary>
        /// Inserts or replaces the specified travel mode line.
        /// </summary>
        /// <param name="TravelMode">The travel mode line.</param>
        /// <param name="AppID">The application identifier.</param>
        public void Insert(SbTravelExpenseList TravelMode, string AppID)
        {
            try
            {
                if (TravelMode != null)
                {
                    // The bools become 1 or 0 here and are passed as "1" or "0" text, matching the
                    // all-text argument list.
                    int btnvisible = TravelMode.BtnVisibility ? 1 : 0;
                    int visible = TravelMode.Visibility ? 1 : 0;

                    // INSERT OR REPLACE deletes any existing row that clashes on a unique or
                    // primary key column of TravelModeList and inserts this one, instead of
                    // failing. Values bind to the ? marks by position, so the column list and the
                    // arguments below must keep the same order, with Visibility before
                    // BtnVisibility.
                    string sql = "INSERT or REPLACE INTO TravelModeList (TravelModeExpenseID,ApplicationID,Amount,ApproveAmount,Details,ExpenseDate,TicketNo,TravelClass,TravelMode,Warning,Listtype,Visibility,BtnVisibility) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?)";
                    try
                    {
                        // The statement runs through Query, and the returned list is discarded.
                        // AppID comes from the parameter, not from the line object.
                        dbConn.Query<TravelModeList>(sql,
                            AsText(TravelMode.TravelModeExpenseID),
                            AsText(AppID),
                            AsText(TravelMode.Amount),
                            AsText(TravelMode.ApproveAmount),
                            AsText(TravelMode.Details),
                            AsText(TravelMode.ExpenseDate),
                            AsText(TravelMode.TicketNo),
                            AsText(TravelMode.TravelClass),
                            AsText(TravelMode.TravelMode),
                            AsText(TravelMode.Warning),
                            AsText(TravelMode.Listtype),
                            visible.ToString(),
                            btnvisible.ToString());
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion SaveData

        /// <summary>
        /// Turns null into the empty string and anything else into its ToString text, so a null
        /// field is stored as '' rather than NULL. For example, a null TicketNo becomes "".
        /// </summary>
        private static string AsText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        #region GetData
        /// <summary>
        /// Gets the data.
        /// </summary>
        public List<TravelModeList> GetData(string AppID)
        {
            try
            {
                // A null AppID is matched as the empty string, the same value Insert stores for a
                // null AppID, so those lines can still be read back.
                var data = dbConn.Query<TravelModeList>(
                    "SELECT * FROM TravelModeList WHERE ApplicationID=? ORDER BY TravelModeExpenseID DESC", AppID ?? string.Empty);
                return data;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
        #endregion GetData

        #region DeleteTable
        public void DeleteAllData()
        {
            try
            {
                // Empties the table but leaves it in place.
                dbConn.DeleteAll<TravelModeList>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DeleteTable

        #region DeleteData
        public void DeleteData(string expenseId)
        {
            try
            {
                // Removes every line with that expense id, whatever its ApplicationID. A null id
                // becomes '' and matches lines stored with a null id.
                dbConn.Query<TravelModeList>(
                    "DELETE FROM TravelModeList WHERE TravelModeExpenseID=?", expenseId ?? string.Empty);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DeleteData
    }
}
