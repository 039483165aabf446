/*
 * Keeps a local SQLite table of pending applications of five kinds, all flattened into one
 * LeaveApproval row shape. Each Save overload copies a different list type into that shape and
 * tags it with an AppType code ("LA", "LCEG", "MP", "COFF" or "OD"). GetData reads the rows back
 * by that code, and DeleteData removes one row. Every Save writes as an upsert: it first tries an
 * update on the row's primary key and inserts only when no row changed. CreateTable must run
 * before Save or GetData. Every method catches its own exceptions and only prints them, so
 * failures never reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using SQLite;
namespace HRMS.TableRepository
{
    public class ApplicationApprovalRepository
    {
        /// <summary>
        /// One connection per repository instance, opened in the constructor and shared by every
        /// method; if opening fails it stays null, and each later call throws inside its own try
        /// block and only prints the error.
        /// </summary>
        SQLiteConnection dbConn; string dbpath;
        public ApplicationApprovalRepository(string dbPath)
        {
            dbpath = dbPath;
            // Any failure to open the database is printed and swallowed, so constructing the
            // repository succeeds even for an unusable path.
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

        //Create LeaveApproval Table
        public void CreateTable()
        {
            try
            {
                // Without this table, Save, GetData and DeleteData all fail with a "no such table"
                // error that is only printed.
                dbConn.CreateTable<LeaveApproval>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        // Drop LeaveApproval Table
        public void DropTable()
        {
            try
            {
                // The table holds every application type together, so dropping it discards the
                // rows of all five AppType codes at once.
                dbConn.DropTable<LeaveApproval>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //Add Data
        public void Save(LeaveLst objLeaveLst)
        {
            try
            {
                if (objLeaveLst != null)
                {
                    // sqlite-net's Update matches the row by the table's primary key and returns
                    // how many rows changed, so 0 means no row with this key is stored yet.
                    int rows = dbConn.Update(new LeaveApproval()
                    {
                        AppNo = objLeaveLst.AppNo,
                        EmpNm = objLeaveLst.EmpNm,
                        FromDate = objLeaveLst.FromDate,
                        ToDate = objLeaveLst.ToDate,
                        NoOfleave = objLeaveLst.NoOfLeave,
                        Reason = objLeaveLst.Reason,
                        PendingAt = objLeaveLst.PendingAt,
                        AppFor = null,
                        TotalTime = null,
                        AppType = "LA"
                    });
                    // The insert repeats the same object literal as the update above, so any
                    // change to the field mapping must be made in both copies.
                    if (rows == 0)
                    {
                        dbConn.Insert(new LeaveApproval()
                        {
                            AppNo = objLeaveLst.AppNo,
                            EmpNm = objLeaveLst.EmpNm,
                            FromDate = objLeaveLst.FromDate,
                            ToDate = objLeaveLst.ToDate,
                            NoOfleave = objLeaveLst.NoOfLeave,
                            Reason = objLeaveLst.Reason,
                            PendingAt = objLeaveLst.PendingAt,
                            AppFor = null,
                            TotalTime = null,
                            AppType = "LA"
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// For this type AppDt is stored in FromDate and AttnDt in ToDate, NoOfleave is fixed at 0,
        /// and AppFor is kept.
        /// </summary>
        public void Save(LCEGLst objLCEGLst)
        {
            try
            {
                if (objLCEGLst != null)
                {
                    int rows = dbConn.Update(new LeaveApproval()
                    {
                        AppNo = objLCEGLst.AppNo,
                        EmpNm = objLCEGLst.Emp_Nm,
                        FromDate = objLCEGLst.AppDt,
                        ToDate = objLCEGLst.AttnDt,
                        NoOfleave = 0,
                        Reason = objLCEGLst.Reason,
                        PendingAt = objLCEGLst.PendingAt,
                        AppFor = objLCEGLst.AppFor,
                        TotalTime = null,
                        AppType = "LCEG"
                    });
                    if (rows == 0)
                    {
                        dbConn.Insert(new LeaveApproval()
                        {
                            AppNo = objLCEGLst.AppNo,
                            EmpNm = objLCEGLst.Emp_Nm,
                            FromDate = objLCEGLst.AppDt,
                            ToDate = objLCEGLst.AttnDt,
                            NoOfleave = 0,
                            Reason = objLCEGLst.Reason,
                            PendingAt = objLCEGLst.PendingAt,
                            AppFor = objLCEGLst.AppFor,
                            TotalTime = null,
                            AppType = "LCEG"
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This type has a single date: AttnDt goes into FromDate, ToDate is null, and the punch
        /// time InOutTime is kept in TotalTime.
        /// </summary>
        public void Save(MissPunchLst objMissPunchLst)
        {
            try
            {
                if (objMissPunchLst != null)
                {
                    int rows = dbConn.Update(new LeaveApproval()
                    {
                        AppNo = objMissPunchLst.AppNo,
                        EmpNm = objMissPunchLst.Emp_Nm,
                        FromDate = objMissPunchLst.AttnDt,
                        ToDate = null,
                        NoOfleave = 0,
                        Reason = objMissPunchLst.Reason,
                        AppFor = objMissPunchLst.AppFor,
                        TotalTime = objMissPunchLst.InOutTime,
                        AppType = "MP"
                    });
                    if (rows == 0)
                    {
                        dbConn.Insert(new LeaveApproval()
                        {
                            AppNo = objMissPunchLst.AppNo,
                            EmpNm = objMissPunchLst.Emp_Nm,
                            FromDate = objMissPunchLst.AttnDt,
                            ToDate = null,
                            NoOfleave = 0,
                            Reason = objMissPunchLst.Reason,
                            AppFor = objMissPunchLst.AppFor,
                            TotalTime = objMissPunchLst.InOutTime,
                            AppType = "MP"
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// NoofCoff is stored in the NoOfleave column and the overtime hours TotlOTHrs in
        /// TotalTime, with ToDate left null.
        /// </summary>
        public void Save(COFFLst objCOFFLst)
        {
            try
            {
                if (objCOFFLst != null)
                {
                    int rows = dbConn.Update(new LeaveApproval()
                    {
                        AppNo = objCOFFLst.AppNo,
                        EmpNm = objCOFFLst.Emp_Nm,
                        FromDate = objCOFFLst.AppFromDt,
                        ToDate = null,
                        NoOfleave = objCOFFLst.NoofCoff,
                        Reason = objCOFFLst.Reason,
                        PendingAt = objCOFFLst.PendingAt,
                        AppFor = null,
                        TotalTime = objCOFFLst.TotlOTHrs,
                        AppType = "COFF"
                    });
                    if (rows == 0)
                    {
                        dbConn.Insert(new LeaveApproval()
                        {
                            AppNo = objCOFFLst.AppNo,
                            EmpNm = objCOFFLst.Emp_Nm,
                            FromDate = objCOFFLst.AppFromDt,
                            ToDate = null,
                            NoOfleave = objCOFFLst.NoofCoff,
                            Reason = objCOFFLst.Reason,
                            PendingAt = objCOFFLst.PendingAt,
                            AppFor = null,
                            TotalTime = objCOFFLst.TotlOTHrs,
                            AppType = "COFF"
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The day count NoOfDays is stored in NoOfleave, so readers of "OD" rows must read that
        /// column as days on duty.
        /// </summary>
        public void Save(OnDutyLst objOnDutyLst)
        {
            try
            {
                if (objOnDutyLst != null)
                {
                    int rows = dbConn.Update(new LeaveApproval()
                    {
                        AppNo = objOnDutyLst.AppNo,
                        EmpNm = objOnDutyLst.EmpNm,
                        FromDate = objOnDutyLst.AppFromDt,
                        ToDate = objOnDutyLst.AppTodt,
                        NoOfleave = objOnDutyLst.NoOfDays,
                        Reason = objOnDutyLst.Reason,
                        PendingAt = objOnDutyLst.PendingAt,
                        AppFor = null,
                        TotalTime = null,
                        AppType = "OD"
                    });
                    if (rows == 0)
                    {
                        rows = dbConn.Insert(new LeaveApproval()
                        {
                            AppNo = objOnDutyLst.AppNo,
                            EmpNm = objOnDutyLst.EmpNm,
                            FromDate = objOnDutyLst.AppFromDt,
                            ToDate = objOnDutyLst.AppTodt,
                            NoOfleave = objOnDutyLst.NoOfDays,
                            Reason = objOnDutyLst.Reason,
                            PendingAt = objOnDutyLst.PendingAt,
                            AppFor = null,
                            TotalTime = null,
                            AppType = "OD"
                        });
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //Get Data by application type
        public List<LeaveApproval> GetData(string key, string limit = null)
        {

            try
            {
                string qry = string.Empty;
                // Only whether limit is empty matters; its value is never parsed, so a limit of
                // "3" still returns up to 10 rows.
                if (string.IsNullOrEmpty(limit))
                {
                    qry = "select * from LeaveApproval where AppType=?";
                }
                else
                {
                    qry = "select * from LeaveApproval where AppType=? limit 10";
                }
                // A null key is bound as an empty string, so it matches only rows whose AppType is
                // empty rather than all rows.
                return dbConn.Query<LeaveApproval>(qry, key ?? string.Empty).ToList();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Callers get null on failure but an empty list when nothing matches, so they must
                // check for both cases.
                return null;
            }
        }

        //Drop Specific Data
        public void DeleteData(LeaveApproval obj)
        {
            try
            {

                if (dbConn != null)
                {
                    // Delete by primary key uses only obj.AppNo; a null obj throws here and the
                    // error is only printed.
                    dbConn.Delete<LeaveApproval>(obj.AppNo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }
    }
}
