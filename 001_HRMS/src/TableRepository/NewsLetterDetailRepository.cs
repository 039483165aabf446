/*
 * Keeps a local copy of newsletter items in SQLite. Service objects are copied field by field into
 * NewsLetterDetail rows, read back as one list, or cleared. Every method catches its own errors
 * and prints them to the console, so callers see a failure only as a missing effect or, for
 * GetData, a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using SQLite;

namespace HRMS.TableRepository
{
    public class NewsLetterDetailRepository
    {
        /// <summary>
        /// If opening fails this stays null, and each later method catches and prints the resulting
        /// error.
        /// </summary>
        SQLiteConnection dbConn;
        string dbpath;

        public NewsLetterDetailRepository(string dbPath)
        {
            dbpath = dbPath;
            try
            {
                if (dbConn == null)
                {
                    dbConn = new SQLite.SQLiteConnection(dbPath, false);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);

            }
        }

        public void CreateTable()
        {
            try
            {
                dbConn.CreateTable<NewsLetterDetail>();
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
                dbConn.DropTable<NewsLetterDetail>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void Save(ServiceClasses.ServiceClasses.SbNewsLtr objSbNewsLtr)
        {
            try
            {
                // A null item is skipped without any message.
                if (objSbNewsLtr != null)
                {
                    // Save only inserts and never updates. Saving the same item twice adds it
                    // again unless the table's key rejects it, and that rejection is only printed.
                    dbConn.Insert(new NewsLetterDetail
                    {
                        TapId = objSbNewsLtr.TapId,
                        ObjIsVisible = objSbNewsLtr.ObjIsVisible,
                        plus_minus_image = objSbNewsLtr.plus_minus_image,
                        NewsDate = objSbNewsLtr.NewsDate,
                        NewsDetails = objSbNewsLtr.NewsDetails,
                        NewsHeadline = objSbNewsLtr.NewsHeadline

                    });

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public List<NewsLetterDetail> GetData()
        {
            try
            {
                // Returns every stored row. An empty table gives an empty list and a failure gives
                // null.
                return dbConn.Table<NewsLetterDetail>().ToList();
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
                // Removes every row but keeps the table.
                dbConn.DeleteAll<NewsLetterDetail>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
