/*
 * Holds site location details (latitude, longitude, site ID, description and radius, all as
 * strings) in a local SQLite table. AddSiteInfo adds rows, UpdateSiteInfo overwrites every row at
 * once, and RemoveSiteInfo clears them. AddSiteInfo and RemoveSiteInfo report through
 * StatusMessage. The constructor has no try block, so a failure to open the database reaches the
 * caller.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.TableAttributes;


namespace HRMS.TableRepository
{
    public class SiteInfoRepository
    {
        SQLiteConnection dbConn;
        public string StatusMessage { get; set; }
        string query = "";

        public SiteInfoRepository(string dbPath)
        {
            if (dbConn == null)
            {
                dbConn = new SQLite.SQLiteConnection(dbPath, false);
            }
        }

        public void CreateSiteInfoTable()
        {
            dbConn.CreateTable<SiteInfo>();
        }

        public void AddSiteInfo(string slatitude, string slongitude, string siteID, string siteDetail, string siteRadius)
        {
            try
            {
                // Always inserts, so two calls store two rows, and a later UpdateSiteInfo gives
                // both of them the same values.
                dbConn.Insert(new SiteInfo { Site_Latitude = slatitude, Site_Longitude = slongitude, SiteId = siteID, SiteDetails = siteDetail, SiteRadius = siteRadius });

                StatusMessage = string.Format("Record added Successfully");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StatusMessage = string.Format("Failed to add Record");
            }
        }

        public List<SiteInfo> GetAllSiteInfo()
        {
            try
            {
                return dbConn.Table<SiteInfo>().ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public void UpdateSiteInfo(string slatitude, string slongitude, string siteID, string siteDetail, string siteRadius)
        {
            try
            {
                // Every stored row gets the same five values. With no rows, or a failed read that
                // returns null, nothing is written and nothing is inserted.
                List<SiteInfo> lst = GetAllSiteInfo();
                if (lst != null && lst.Count > 0)
                {
                    foreach (SiteInfo outObj in lst)
                    {
                        outObj.Site_Latitude = slatitude;
                        outObj.Site_Longitude = slongitude;
                        outObj.SiteId = siteID;
                        outObj.SiteDetails = siteDetail;
                        outObj.SiteRadius = siteRadius;
                        // Update finds the row by its mapped primary key.
                        dbConn.Update(outObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void DropSiteInfoTable()
        {
            dbConn.DropTable<SiteInfo>();
        }

        public void RemoveSiteInfo()
        {
            try
            {
                // Removes every row but keeps the table. The statement runs through Query, which
                // returns nothing for a DELETE.
                var qtpdel = "DELETE FROM [SiteInfo]";
                dbConn.Query<SiteInfo>(qtpdel);

                // On failure the catch only prints, so StatusMessage keeps whatever value it had
                // before.
                StatusMessage = "Records deleted succesfully.";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
