/*
 * Caches the personal conveyance lines of a travel application in SQLite, tied to the application
 * ID passed in with each line. Insert writes one line, including distance, eligible amount,
 * vehicle type and warning, through an INSERT OR REPLACE statement whose values are all bound as
 * text. GetData returns one application's lines, highest expense ID first. DeleteData removes one
 * line and DeleteAllData clears the table. Errors are printed to the console and swallowed, and
 * GetData signals failure with null.
 */
using System;
using System.Collections.Generic;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;

namespace HRMS.TableRepository
{
    public class PersonalConveyanceRepository
    {
        /// <summary>
        /// Opened once per instance; it stays null if the constructor fails, and each later call
        /// then catches and prints the error.
        /// </summary>
        SQLiteConnection dbConn;

        public PersonalConveyanceRepository(string dbPath)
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
                dbConn.CreateTable<PersonalConveyanceList>();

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
                dbConn.DropTable<PersonalConveyanceList>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Maps null to "" so each argument binds as a string. For example, a null Warning is
        /// stored as an empty string rather than NULL.
        /// </summary>
        static string ToText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public void Insert(ServiceClasses.ServiceClasses.SbTravelOtherExpenseList PersonalExpense, String AppID)
        {
            try
            {
                // A null expense is ignored without any message.
                if (PersonalExpense != null)
                {
                    // Only true gives 1; false or any other value gives 0, and the result is bound
                    // as "1" or "0".
                    int BtnVisibility = PersonalExpense.BtnVisibility == true ? 1 : 0;
                    int Visibility = PersonalExpense.Visibility == true ? 1 : 0;

                    // OR REPLACE lets a line that conflicts on a unique or primary key overwrite
                    // the stored row instead of failing. The fourteen columns and placeholders
                    // must match the order of the arguments passed below, so a column added here
                    // needs an argument in the same position.
                    String InserQuery = "INSERT or REPLACE INTO PersonalConveyanceList (TravelOtherlExpenseID,ApplicationID,ApprovedAmount,AttachementLink,Details,Distance,EligibleAmount,ExpenseAmount,ExpenseDate,VehicleTypeID,Warning,Listtype,Visibility,BtnVisibility) " +
                                                     "VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


                    try
                    {
                        // Query only executes the statement; no rows come back. A failed write is
                        // caught here and printed, so the caller cannot tell it apart from
                        // success.
                        dbConn.Query<PersonalConveyanceList>(InserQuery,
                                                         ToText(PersonalExpense.TravelOtherlExpenseID),
                                                         ToText(AppID),
                                                         ToText(PersonalExpense.ApprovedAmount),
                                                         ToText(PersonalExpense.AttachementLink),
                                                         ToText(PersonalExpense.Details),
                                                         ToText(PersonalExpense.Distance),
                                                         ToText(PersonalExpense.EligibleAmount),
                                                         ToText(PersonalExpense.ExpenseAmount),
                                                         ToText(PersonalExpense.ExpenseDate),
                                                         ToText(PersonalExpense.VehicleTypeID),
                                                         ToText(PersonalExpense.Warning),
                                                         ToText(PersonalExpense.Listtype),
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

        public List<PersonalConveyanceList> GetData(String AppID)
        {

            try
            {
                // Filters on the text form of AppID, so null matches rows saved with an empty
                // ApplicationID. An application with no lines gives an empty list.
                return dbConn.Query<PersonalConveyanceList>("SELECT * FROM PersonalConveyanceList WHERE ApplicationID=? ORDER BY TravelOtherlExpenseID DESC", ToText(AppID));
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
                // Clears every row but keeps the table.
                dbConn.DeleteAll<PersonalConveyanceList>();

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
                // Deleting an ID that is not stored removes nothing and is not reported.
                dbConn.Query<PersonalConveyanceList>("DELETE FROM PersonalConveyanceList WHERE TravelOtherlExpenseID=?", ToText(expenseId));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
