/*
 * Keeps local copies of bookable resources and their bookings in two SQLite tables, ResourceName
 * and BookedResource. Both Save overloads act as upserts: they try Update first and fall back to
 * Insert when no row changed. GetAllResourceName returns every resource, and GetDataBookedResource
 * returns bookings filtered by an optional resource and start date. Errors are printed and
 * swallowed, except in CreateTable and DropTable, which let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;

namespace HRMS.TableRepository
{
    public class ResourceManagementRepository
    {
        /// <summary>
        /// Opened once per instance; it stays null if the constructor fails.
        /// </summary>
        SQLiteConnection dbConn;
        string dbpath;
        public ResourceManagementRepository(string dbPath)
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
            // Both tables are created together with no try block. If the first call fails, the
            // second is not reached and the error goes to the caller.
            dbConn.CreateTable<ResourceName>();
            dbConn.CreateTable<BookedResource>();
        }
        public void DropTable()
        {
            // Drops in the same order and with the same lack of error handling as CreateTable.
            dbConn.DropTable<ResourceName>();
            dbConn.DropTable<BookedResource>();
        }
        public void Save(ServiceClasses.ServiceClasses.SbResourceName objSbResourceName)
        {
            try
            {
                if (objSbResourceName != null)
                {
                    // Update matches on the mapped primary key and returns the number of rows
                    // changed. A result of 0 means no stored row had this key, so the resource is
                    // inserted instead. Example: the first Save with ResourceID 7 gets 0 from
                    // Update and inserts; a second Save with ID 7 updates the name.
                    if (dbConn.Update(new ResourceName
                    {
                        Id = objSbResourceName.ResourceID,
                        Name = objSbResourceName.ResourceNm,
                    }) == 0)
                        dbConn.Insert(new ResourceName
                        {
                            Id = objSbResourceName.ResourceID,
                            Name = objSbResourceName.ResourceNm,
                        });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public void Save(ServiceClasses.ServiceClasses.SbOnSelectResourceName objSbOnSelectResourceName)
        {
            try
            {
                if (objSbOnSelectResourceName != null)
                {
                    // Same upsert for bookings. The object is built twice with the same fields, so
                    // a field added to one initializer must also be added to the other.
                    if (dbConn.Update(new BookedResource
                    {
                        RequestAppNo = objSbOnSelectResourceName.RequestAppNo,
                        ResourceId = objSbOnSelectResourceName.ResourceId,
                        FromDate = objSbOnSelectResourceName.FromDate,
                        RequestBy = objSbOnSelectResourceName.RequestBy,
                        ResourceName = objSbOnSelectResourceName.ResourceName,
                        SelfApprove = objSbOnSelectResourceName.SelfApprove,
                        ToDate = objSbOnSelectResourceName.ToDate,
                    }) == 0)
                        dbConn.Insert(new BookedResource
                        {
                            RequestAppNo = objSbOnSelectResourceName.RequestAppNo,
                            ResourceId = objSbOnSelectResourceName.ResourceId,
                            FromDate = objSbOnSelectResourceName.FromDate,
                            RequestBy = objSbOnSelectResourceName.RequestBy,
                            ResourceName = objSbOnSelectResourceName.ResourceName,
                            SelfApprove = objSbOnSelectResourceName.SelfApprove,
                            ToDate = objSbOnSelectResourceName.ToDate,
                        });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public List<ResourceName> GetAllResourceName()
        {
            try
            {
                return dbConn.Table<ResourceName>().ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
        public List<BookedResource> GetDataBookedResource(string ResourceId = null, string FromDate = null)
        {
            try
            {
                string sqlCommnd = string.Empty;
                var sqlArgs = new List<object>();
                // "1=1" is always true, which lets each optional filter be appended with " and"
                // without tracking whether it is the first.
                sqlCommnd = "Select * from BookedResource where 1=1";
                // Null and empty strings both mean "no filter". With neither filter given, every
                // booking is returned.
                if (!string.IsNullOrEmpty(FromDate))
                {
                    // Arguments are added in the same order as their placeholders are appended.
                    // Example: ResourceId "5" with FromDate null gives "Select * from
                    // BookedResource where 1=1 and ResourceId=? " with the single argument "5".
                    sqlCommnd = sqlCommnd + " and FromDate=? ";
                    sqlArgs.Add(FromDate);
                }
                if (!string.IsNullOrEmpty(ResourceId))
                {
                    sqlCommnd = sqlCommnd + " and ResourceId=? ";
                    sqlArgs.Add(ResourceId);
                }
                return dbConn.Query<BookedResource>(sqlCommnd, sqlArgs.ToArray()).ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
