/*
 * Mirrors a list of application status records into a local SQLite table. Save upserts one record:
 * it updates by primary key and inserts when nothing matched, while Update only overwrites a row
 * that already exists. GetData returns every row. GetFilterData builds a parameterised query from
 * whichever of the date range, status and type filters are given. Errors are printed and
 * swallowed, and reads return null on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
namespace HRMS.TableRepository
{
    public class ApplicationStatusDetailRepository
    {
        /// <summary>
        /// The connection is opened once in the constructor; if that fails it stays null and every
        /// later call fails inside its own try block.
        /// </summary>
        SQLiteConnection dbConn;  string dbpath;
        public ApplicationStatusDetailRepository(string dbPath)
        {
            dbpath = dbPath;
            try
            {
                if (dbConn == null)
                {
                    dbConn = new SQLiteConnection(dbPath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //Create ApplicationStatusDetail Table
        public void CreateTable()
        {
            try
            {
                dbConn.CreateTable<ApplicationStatusDetail>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        // Drop ApplicationStatusDetail Table
        public void DropTable()
        {
            try
            {
                dbConn.DropTable<ApplicationStatusDetail>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //Add Data
        public void Save(LstApplicationStatusDtl objLstApplicationStatusDtl)
        {
            try
            {
                if (objLstApplicationStatusDtl != null)
                {
                    // Update matches on the primary key and returns the changed row count; a count
                    // of 0 means the record is new and falls through to the insert.
                    int rows = dbConn.Update(new ApplicationStatusDetail()
                    {
                        AppDate = objLstApplicationStatusDtl.AppDate,
                        AppNo = objLstApplicationStatusDtl.AppNo,
                        ApplicationFor = objLstApplicationStatusDtl.ApplicationFor,
                        AttnDate = objLstApplicationStatusDtl.AttnDate,
                        FromDate = objLstApplicationStatusDtl.FromDate,
                        Leave = objLstApplicationStatusDtl.Leave,
                        NoOfDays = objLstApplicationStatusDtl.NoOfDays,
                        NoofCoff = objLstApplicationStatusDtl.NoofCoff,
                        PunchTime = objLstApplicationStatusDtl.PunchTime,
                        Reason = objLstApplicationStatusDtl.Reason,
                        Status = objLstApplicationStatusDtl.Status,
                        ToDate = objLstApplicationStatusDtl.ToDate,
                        Type = objLstApplicationStatusDtl.Type,
                        TypeName = objLstApplicationStatusDtl.TypeName
                    });
                    if (rows == 0)
                    {
                        // This insert repeats the object literal of the update above, so field
                        // changes must be made in both places.
                        dbConn.Insert(new ApplicationStatusDetail()
                        {
                            AppDate = objLstApplicationStatusDtl.AppDate,
                            AppNo = objLstApplicationStatusDtl.AppNo,
                            ApplicationFor = objLstApplicationStatusDtl.ApplicationFor,
                            AttnDate = objLstApplicationStatusDtl.AttnDate,
                            FromDate = objLstApplicationStatusDtl.FromDate,
                            Leave = objLstApplicationStatusDtl.Leave,
                            NoOfDays = objLstApplicationStatusDtl.NoOfDays,
                            NoofCoff = objLstApplicationStatusDtl.NoofCoff,
                            PunchTime = objLstApplicationStatusDtl.PunchTime,
                            Reason = objLstApplicationStatusDtl.Reason,
                            Status = objLstApplicationStatusDtl.Status,
                            ToDate = objLstApplicationStatusDtl.ToDate,
                            Type = objLstApplicationStatusDtl.Type,
                            TypeName = objLstApplicationStatusDtl.TypeName
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //update 
        public void Update(LstApplicationStatusDtl objLstApplicationStatusDtl)
        {
            try
            {
                if (objLstApplicationStatusDtl != null)
                {
                    // Unlike Save, no insert follows, so a record whose key is not stored yet
                    // changes nothing and is silently dropped.
                    int rows = dbConn.Update(new ApplicationStatusDetail()
                    {
                        AppDate = objLstApplicationStatusDtl.AppDate,
                        AppNo = objLstApplicationStatusDtl.AppNo,
                        ApplicationFor = objLstApplicationStatusDtl.ApplicationFor,
                        AttnDate = objLstApplicationStatusDtl.AttnDate,
                        FromDate = objLstApplicationStatusDtl.FromDate,
                        Leave = objLstApplicationStatusDtl.Leave,
                        NoOfDays = objLstApplicationStatusDtl.NoOfDays,
                        NoofCoff = objLstApplicationStatusDtl.NoofCoff,
                        PunchTime = objLstApplicationStatusDtl.PunchTime,
                        Reason = objLstApplicationStatusDtl.Reason,
                        Status = objLstApplicationStatusDtl.Status,
                        ToDate = objLstApplicationStatusDtl.ToDate,
                        Type = objLstApplicationStatusDtl.Type,
                        TypeName = objLstApplicationStatusDtl.TypeName
                    });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        //Get All Data  
        public List<ApplicationStatusDetail> GetData()
        {

            try
            {
                // Returns all rows with no filter or ordering; callers sort as needed.
                return dbConn.Table<ApplicationStatusDetail>().ToList();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        //Drop All Data
        public void DeleteAllData()
        {
            try
            {
                // Removes every row but keeps the table, so Save can be called again right away
                // without CreateTable.
                dbConn.DeleteAll<ApplicationStatusDetail>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public List<ApplicationStatusDetail> GetFilterData(string fromDate, string ToDate,string Status,string AppType)
        {

            try
            {
                string qry = string.Empty;
                // Parameter values are collected in the same order their placeholders are
                // appended, which is how sqlite-net binds them; reordering the blocks below must
                // keep the two in step.
                List<object> args = new List<object>();

                qry += "Select * from ApplicationStatusDetail ";
                // The WHERE keyword is added only if some filter is present, so with no filters
                // the query returns the whole table with no arguments.
                if (!string.IsNullOrEmpty(fromDate) || !string.IsNullOrEmpty(ToDate) || !string.IsNullOrEmpty(Status) || !string.IsNullOrEmpty(AppType))
                {
                    // This always-true condition lets every following clause begin with "And";
                    // because NULL = NULL is not true in SQL, rows with a NULL AppDate drop out
                    // whenever any filter is used.
                    qry += " where AppDate=AppDate ";
                }


                // Each date bound is applied only when it is given, so a one-sided range
                // filters on that side alone.
                if(!string.IsNullOrEmpty(fromDate))
                {
                    // AppDate is stored day-first, so its characters are reordered into ISO form:
                    // a value shaped dd/mm/yyyy becomes yyyy-mm-dd before the comparison.
                    qry += " And DATE(substr(AppDate, 7, 4) || '-' || substr(AppDate, 4, 2) || '-' || substr(AppDate, 1, 2)) >= ? ";
                    // DATE() yields text and the comparison is textual, so fromDate must already
                    // be in yyyy-mm-dd form to order correctly.
                    args.Add(fromDate);
                }
                if(!string.IsNullOrEmpty(ToDate))
                {
                    qry += " And DATE(substr(AppDate, 7, 4) || '-' || substr(AppDate, 4, 2) || '-' || substr(AppDate, 1, 2)) <= ? ";
                    args.Add(ToDate);
                }

                if (!string.IsNullOrEmpty(AppType))
                {
                    qry += " And Type=? ";
                    args.Add(AppType);
                }

                if (!string.IsNullOrEmpty(Status))
                {
                    qry += " And Status=? ";
                    args.Add(Status);
                }

                // Query returns a List directly; for an AppDate that is not day-first, DATE()
                // gives NULL and the date clauses exclude that row.
                return dbConn.Query<ApplicationStatusDetail>(qry, args.ToArray());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
  
}
