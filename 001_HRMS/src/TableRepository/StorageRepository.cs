/*
 * Stores employee profiles (details, leave balances and photo) in a local SQLite table and looks
 * rows up by EmpCode. Save and UpdateProfile first reload every row into listStorageListData
 * through GetAllData, count the employee's rows into totalCountData, and branch on that count.
 * Save inserts or updates the whole profile, while UpdateProfile rewrites only the photo. The
 * photo arrives as a list of ints and is clamped into bytes by IntToByte, passing through the
 * shared pic field. The other methods change single columns or delete rows, and most of them print
 * errors to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.TableAttributes;
using SQLite;
using HRMS.ServiceClasses;
using HRMS.CommonClass;

namespace HRMS.TableRepository
{
    public class StorageRepository
    {
        SQLiteConnection dbConn;
        string dbpath;
        /// <summary>
        /// Shared by Save and UpdateProfile and reassigned only when a photo is supplied. A call
        /// without a photo therefore stores whatever bytes an earlier call on this instance left
        /// here, or null if there were none.
        /// </summary>
        byte[] pic;
        public string StatusMessage { get; set; }
        /// <summary>
        /// Cache of all rows. GetAllData refreshes it, and so do the writes; Save and UpdateProfile
        /// read it to choose their branch.
        /// </summary>
        List<StorageList> listStorageListData = new List<StorageList>();
        /// <summary>
        /// Its meaning changes during a call. GetAllData sets it to the total row count, Save and
        /// UpdateProfile then replace it with one employee's count, and UpdateProfile finally sets
        /// it to 1 or 0 to show whether it edited a row.
        /// </summary>
        public int totalCountData { get; set; }
        public StorageRepository(string dbPath)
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

        public void CreateStorageTable()
        {
            dbConn.CreateTable<StorageList>();
        }
        public void DropTable()
        {
            dbConn.DropTable<StorageList>();
        }

        public int Save(ServiceClasses.ServiceClasses.Profile objProfile)
        {
            int result = 0;
            if (objProfile != null)
            {
                // Refreshes the cache. The code below reads the field, not the return value.
                GetAllData();

                if (listStorageListData != null)
                {
                    // Counts the cached rows with this EmpCode: 0 selects Insert below, and any
                    // other count selects Update.
                    totalCountData = (from a in listStorageListData.AsQueryable() where (a.EmpCode == objProfile.EmpCode) select a).Count();
                }

                if (objProfile != null && objProfile.Photo != null)
                {
                    // Each int becomes one byte. Example: Photo [12, 300, -4] gives the bytes 12,
                    // 255, 0.
                    pic = new byte[objProfile.Photo.Count];

                    for (int i = 0; i < objProfile.Photo.Count; i++)
                    {
                        byte each = IntToByte(objProfile.Photo.ElementAt(i));
                        pic[i] = each;
                    }
                }

                if (totalCountData == 0)
                {
                    // Insert returns the rows added, so result is 1 on success. Save has no try
                    // block, so database errors reach the caller.
                    result = dbConn.Insert(new StorageList
                    {
                        EmpCode = objProfile.EmpCode,
                        EmpName = objProfile.EmpName,
                        SLBalance = objProfile.SLBalance,
                        COFFBalance = objProfile.COFFBalance,
                        CLBalance = objProfile.CLBalance,
                        PLBalance = objProfile.PLBalance,
                        Designation = objProfile.Designation,
                        Join_Dt = objProfile.Join_Dt,
                        RoleID = objProfile.RoleID,
                        Photo = pic,
                        Unit = objProfile.Unit,
                        ReportingTo = objProfile.ReportingTo,
                        HOD = objProfile.HOD,
                        Grade = objProfile.Grade,
                        StateCd = objProfile.StateCd,
                        StateName = objProfile.StateName,
                        CountryCd = objProfile.CountryCd,
                        CountryName = objProfile.CountryName,
                        DeviceId = objProfile.DeviceId,
                        NewDeviceId = objProfile.NewDeviceId,
                        LeaveType = objProfile.LeaveType,
                        LeaveBalance = objProfile.LeaveBalance,
                        DeviceTokenURL = objProfile.DeviceTokenURL,
                        IsUserLogin = objProfile.IsUserLogin
                    });
                }
                else
                {
                    // Update writes every mapped column of this new object to the row matched by
                    // its mapped primary key; mapped properties not set here are written with
                    // their default values. result is the number of rows changed.
                    result = dbConn.Update(new StorageList
                    {
                        EmpCode = objProfile.EmpCode,
                        EmpName = objProfile.EmpName,
                        SLBalance = objProfile.SLBalance,
                        COFFBalance = objProfile.COFFBalance,
                        CLBalance = objProfile.CLBalance, 
                        PLBalance = objProfile.PLBalance,
                        Designation = objProfile.Designation,
                        Join_Dt = objProfile.Join_Dt,
                        RoleID = objProfile.RoleID,
                        Photo = pic,
                        Unit = objProfile.Unit,
                        ReportingTo = objProfile.ReportingTo,
                        HOD = objProfile.HOD,
                        Grade = objProfile.Grade,
                        StateCd = objProfile.StateCd,
                        StateName = objProfile.StateName,
                        CountryCd = objProfile.CountryCd,
                        CountryName = objProfile.CountryName,
                        DeviceId = objProfile.DeviceId,
                        NewDeviceId = objProfile.NewDeviceId,
                        LeaveType = objProfile.LeaveType,
                        LeaveBalance = objProfile.LeaveBalance,
                        DeviceTokenURL = objProfile.DeviceTokenURL,
                        IsUserLogin = objProfile.IsUserLogin
                    });
                }
                // Reloads the cache so it includes the write just made.
                listStorageListData = dbConn.Table<StorageList>().ToList();
            }
            return result;
        }
        public List<StorageList> GetAllData()
        {
            try
            {
                listStorageListData = dbConn.Table<StorageList>().ToList();
                if (listStorageListData != null)
                {
                    // This is the row count for all employees, not for one.
                    totalCountData = listStorageListData.Count;
                }
                else
                {
                    totalCountData = 0;
                }
                return listStorageListData;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // If the read fails, the cache and count keep their previous values.
                return null;
            }
        }
        public int DeleteAllData(string EmpCode)
        {
            var result = 0;
            try
            {
                if (EmpCode != null)
                {
                    // Only the first matching row is deleted. If none matches, [0] throws, which
                    // is caught below, and 0 is returned. A null EmpCode also returns 0.
                    var listItem = dbConn.Query<StorageList>("select * from StorageList Where EmpCode=?", EmpCode);
                    result = dbConn.Delete(listItem[0]);
                }
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return result;
            }
        }
        /// <summary>
        /// Clamps the value into 0–255 so Convert.ToByte cannot overflow: -1 gives 0, 256 gives
        /// 255, and 200 stays 200.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
            {
                return 0;
            }

            if (i > 255)
            {
                return 255;
            }
            return Convert.ToByte(i);
        }
        public void DeleteAllData()
        {
            try
            {
                dbConn.DeleteAll<StorageList>();
            }
            catch (Exception ex)
            {
                // This handler shows the error to the user through HelperToast instead of printing
                // it.
                HelperToast.LongMessage(ex.Message);
            }
        }

        /// <summary>
        /// Only the leave columns of the stored row with this EmpCode are changed; other stored
        /// fields are kept. Errors are not caught.
        /// </summary>
        public void UpdateLeave(ServiceClasses.ServiceClasses.Profile objProfile)
        {
            // FirstOrDefault takes the first row for this code. If there is no row, the method
            // ends without writing anything.
            var row = dbConn.Query<StorageList>("select * from StorageList Where EmpCode=?", objProfile.EmpCode).FirstOrDefault();
            if (row == null)
            {
                return;
            }
            row.SLBalance = objProfile.SLBalance;
            row.COFFBalance = objProfile.COFFBalance;
            row.CLBalance = objProfile.CLBalance;
            row.PLBalance = objProfile.PLBalance;
            row.LeaveType = objProfile.LeaveType;
            row.LeaveBalance = objProfile.LeaveBalance;
            dbConn.Update(row);
        }

        public int UpdateProfile(ServiceClasses.ServiceClasses.UpdateProfile objUpdateProfile)
        {
            try
            {
            // result is never changed below, so the method returns 0 on every path. Whether a row
            // was edited is shown by totalCountData instead.
            int result = 0;
            if (objUpdateProfile != null)
            {
                GetAllData();

                if (listStorageListData != null)
                {
                    // Same count as in Save, but it compares the stored EmpCode with EmpCd.
                    totalCountData = (from a in listStorageListData.AsQueryable() where (a.EmpCode == objUpdateProfile.EmpCd) select a).Count();
                }

                if (objUpdateProfile != null && objUpdateProfile.Photo != null)
                {
                    pic = new byte[objUpdateProfile.Photo.Count];

                    for (int i = 0; i < objUpdateProfile.Photo.Count; i++)
                    {
                        byte each = IntToByte(objUpdateProfile.Photo.ElementAt(i));
                        pic[i] = each;
                    }
                }

                if(totalCountData > 0)
                {
                    // The new object is replaced at once by the cached row. Because that row was
                    // read from the database, Update rewrites it with every other stored field
                    // unchanged and only Photo set from pic.
                    var editProfileData = new StorageList();
                        // Edits the first cached row whose EmpCode matches EmpCd.
                        editProfileData = listStorageListData.First(a => a.EmpCode == objUpdateProfile.EmpCd);

                        editProfileData.Photo = pic;
                        dbConn.Update(editProfileData);
                        // 1 means a row was edited. The 0 below means no cached row had this code
                        // and nothing was written.
                        totalCountData = 1;

                }
                else
                {
                        totalCountData = 0;
                }
            }
                return result;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                return 0;
            }
        }
        public bool UpdateUserLogin(string EmpCode)
        {
            try
            {
                if (EmpCode != null)
                {
                    // The cache is reloaded before and after the UPDATE, and only the second load
                    // reflects the change.
                    listStorageListData = dbConn.Table<StorageList>().ToList();
                    // Query executes the UPDATE and returns no rows. A code that matches no row is
                    // not an error, so true is returned then too, and also when EmpCode is null.
                    var listItem = dbConn.Query<StorageList>("UPDATE StorageList SET IsUserLogin=0 Where EmpCode=?", EmpCode);                    
                    listStorageListData = dbConn.Table<StorageList>().ToList();
                }

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        public bool UpdateUserCheckin(string EmpCode,bool UserCheckin)
        {
            try
            {
                if (EmpCode != null)
                {
                    listStorageListData = dbConn.Table<StorageList>().ToList();
                    // Placeholders are filled in order: the check-in flag first, then EmpCode.
                    var listItem = dbConn.Query<StorageList>("UPDATE StorageList SET IsCheckedin=? Where EmpCode=?", UserCheckin, EmpCode);             
                    listStorageListData = dbConn.Table<StorageList>().ToList();
                }

                // true only means that no exception occurred; it does not confirm that a row
                // changed.
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
