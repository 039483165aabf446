/*
 * Stores vacancy details in a local SQLite table, copying them from LstVacancyDtl objects on Save
 * and Update. CreateTable must run before the other calls on a new database, and again after
 * DropTable. Every method catches and prints its own exceptions. The writes give the caller no
 * result, while IsUniqueVacancyNoExist answers false and GetData returns null when something
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.TableRepository
{
    public class VacancyDetailRepository
    {
        SQLiteConnection dbConn;
        private string dbpath;

        #region CreateDB
        /// <summary>
        /// A failed open is only printed, leaving dbConn null, so every later call throws inside
        /// its try and is logged.
        /// </summary>
        public VacancyDetailRepository(string dbPath)
        {
            dbpath = dbPath;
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
                // sqlite-net creates the table from VacancyDetail's properties if it is missing;
                // if the table already exists, it is kept and any new columns are added.
                dbConn.CreateTable<VacancyDetail>();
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
                dbConn.DropTable<VacancyDetail>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DropTable
        #region
        public void Save(LstVacancyDtl objLstVacancyDtl)
        {
            try
            {
                // A null detail is ignored. If Insert breaks a constraint of VacancyDetail, the
                // error is printed and the row is not stored.
                if (objLstVacancyDtl != null)
                {
                    dbConn.Insert(new VacancyDetail()
                    {
                        VcnNo = objLstVacancyDtl.VcnNo,
                        DeptNm = objLstVacancyDtl.DeptNm,
                        DesgNm = objLstVacancyDtl.DesgNm,
                        EduNm = objLstVacancyDtl.EduNm,
                        VcnEdu = objLstVacancyDtl.VcnEdu,
                        VcnExpReq = objLstVacancyDtl.VcnExpReq,
                        VcnPosts = objLstVacancyDtl.VcnPosts
                    });
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion SaveData
        #region
        public void Update(LstVacancyDtl objLstVacancyDtl)
        {
            try
            {
                if (objLstVacancyDtl != null)
                {
                    // Update finds the stored row by VacancyDetail's primary key and overwrites
                    // its other columns. With no match, nothing changes and no error is raised.
                    dbConn.Update(new VacancyDetail()
                    {
                        VcnNo = objLstVacancyDtl.VcnNo,
                        DeptNm = objLstVacancyDtl.DeptNm,
                        DesgNm = objLstVacancyDtl.DesgNm,
                        EduNm = objLstVacancyDtl.EduNm,
                        VcnEdu = objLstVacancyDtl.VcnEdu,
                        VcnExpReq = objLstVacancyDtl.VcnExpReq,
                        VcnPosts = objLstVacancyDtl.VcnPosts
                    });
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        #endregion SaveData
        #region
        public bool IsUniqueVacancyNoExist(string VacancyNo)
        {
            try
            {
                // Loads every row and compares VcnNo by ordinal string equality, so "V10" and
                // "v10" count as different. An empty table or a caught error both give false.
                var data = dbConn.Table<VacancyDetail>().ToList();
                if (data != null)
                {
                    if (data.Count > 0)
                    {
                        return data.Any(s => s.VcnNo == VacancyNo);
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return false;
            }
        }
        #endregion CheckVacancyNoExists

        #region GetData
        /// <summary>
        /// Gets the data.
        /// </summary>
        public List<VacancyDetail> GetData()
        {
            try
            {

                // An empty table gives an empty list, and a caught error gives null.
                var data = dbConn.Table<VacancyDetail>().ToList();
                return data;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
        #endregion GetData
        #region
        public void DeleteAllData()
        {
            try
            {
                // Removes all rows while keeping the table, so no CreateTable call is needed
                // afterwards.
                dbConn.DeleteAll<VacancyDetail>();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion DeleteTable

    }
}
