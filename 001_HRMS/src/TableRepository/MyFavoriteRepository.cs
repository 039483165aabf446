/*
 * Stores each employee's favorite pages in a local SQLite table and reports every outcome through
 * StatusMessage instead of a return value or exception. Each instance opens its own connection in
 * the constructor, and the table must exist before the add, remove or check methods run. Adding,
 * removing and checking all need a non-empty name and employee code, and they match rows on that
 * pair. Only GetAllMyFavorite returns data, and it returns null on failure.
 */
using System;
using System.Collections.Generic;
using HRMS.TableAttributes;
using SQLite;

namespace HRMS.TableRepository
{
    public class MyFavoriteRepository
    {
        /// <summary>
        /// Opened once per instance. If the constructor fails it stays null, and later calls fail
        /// the first time they use it.
        /// </summary>
        SQLiteConnection dbConn;
        /// <summary>
        /// Holds the outcome of the last call, so callers read it after each call.
        /// CheckMyFavoriteExists sets it to exactly "1" to mean a match was found.
        /// </summary>
        public string StatusMessage { get; set; }
        public MyFavoriteRepository(string dbPath)
        {
            try
            {
                if (dbConn == null)
                {
                    // The false argument tells sqlite-net to store DateTime values as text rather
                    // than ticks.
                    dbConn = new SQLite.SQLiteConnection(dbPath, false);
                }
            }
            catch (Exception ex)
            {
                // A failure to open the database is not thrown to the caller; it is kept only in
                // StatusMessage.
                StatusMessage = string.Format("Error : {0}", ex.Message);
            }
        }

        public void CreateMyFavoriteTable()
        {
            // There is no try block here, so any failure reaches the caller.
            dbConn.CreateTable<MyFavoriteTable>();
        }
        public void DropMyFavoriteTable()
        {
            dbConn.DropTable<MyFavoriteTable>();
        }

        public void AddNewMyFavorite(string favname, string pagePath,string empCode)
        {
            int result = 0;
            try
            {
                // basic validation to ensure a name was entered
                if (string.IsNullOrEmpty(favname))
                    throw new Exception("Valid name required");
                
                // Validation failures are thrown only to be caught below, so they end as the
                // "Failed to add" message and no row is written.
                if (string.IsNullOrEmpty(empCode))
                    throw new Exception("Valid Employee Code required");

                // result is the row count that Insert reports. pagePath is not checked and may be
                // null or empty.
                result = dbConn.Insert(new MyFavoriteTable { FavoriteName = favname, FavoritePagePath = pagePath, EmpCode = empCode });
                     StatusMessage = string.Format("{0} record(s) added - Name: {1})", result, favname);
                             
            }
            catch (Exception ex)
            {
                // If favname is null, string.Format shows an empty name in the message.
                StatusMessage = string.Format("Failed to add {0} - Error: {1}", favname, ex.Message);
            }
           
        }

        public void RemoveMyFavorite(string favname, string empCode)
        {
            try
            {
                // basic validation to ensure a name was entered
                if (string.IsNullOrEmpty(favname))
                    throw new Exception("Valid name required");

                if (string.IsNullOrEmpty(empCode))
                    throw new Exception("Valid Employee Code required");
                
                // The query matches on both columns, so the same favorite name saved under another
                // employee code is left alone.
                var query = "select * from MyFavoriteTable Where FavoriteName = ? and  EmpCode = ?";
                List<MyFavoriteTable> lst = dbConn.Query<MyFavoriteTable>(query, favname, empCode);
                var deleteValue = 0;

                foreach (MyFavoriteTable item in lst)
                {
                    // deleteValue is overwritten on each pass, so it ends as the count from the
                    // last Delete. With no matching rows the loop never runs, the value stays 0,
                    // and the "problem" message is set.
                    deleteValue = dbConn.Delete(item);
                }
                if (deleteValue > 0)
                {
                    StatusMessage = string.Format("record deleted with (Name : {0})", favname);
                }
                else
                {
                    StatusMessage = string.Format("problem in delete record with (Name : {0})", favname);
                }
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to delete {0}. Error: {1}", favname, ex.Message);
            }

        }

        public void CheckMyFavoriteExists(string favname, string empCode)
        {
            try
            {
                // basic validation to ensure a name was entered
                if (string.IsNullOrEmpty(favname))
                    throw new Exception("Valid name required");

                if (string.IsNullOrEmpty(empCode))
                    throw new Exception("Valid Employee Code required");

                var query = "select * from MyFavoriteTable Where FavoriteName = ? and  EmpCode = ?";
                var lst = dbConn.Query<MyFavoriteTable>(query, favname, empCode);
               
                // Only presence is checked, so two duplicate rows also give "1".
                if (lst.Count > 0)
                {
                    // Callers compare StatusMessage with "1". Any other text means the favorite
                    // was not found or the check failed.
                    StatusMessage = "1";                   
                }
                else
                {
                    StatusMessage = "record not found in favorite list";
                }
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to check {0}. Error: {1}", favname, ex.Message);
            }

        }

        public List<MyFavoriteTable> GetAllMyFavorite(string empCode)
        {
            try
            {
                // An empty code is handled like a database error: both return null, not an empty
                // list.
                if (string.IsNullOrEmpty(empCode))
                    throw new Exception("Valid Employee Code required");

                return dbConn.Query<MyFavoriteTable>("SELECT * from MyFavoriteTable WHERE EmpCode = ?", empCode);
            }
            catch (Exception ex)
            {
                // The error is only printed, so callers must check for null.
                Console.WriteLine(ex.Message);
                return null;
            }

        }

    }

}
