/*
 * Records error details in a local SQLite ErrorLogs table through one connection per instance:
 * employee code, device and OS details, method name, message, error text and time. Callers create
 * the table, add one row per error, read all rows, and clear them with RemoveErrorLogs or drop the
 * table. Adding, reading and removing catch their failures and report them through StatusMessage,
 * the console or a null list. UpdateErrorLogs is the exception and lets its failures reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using SQLite;
using Xamarin.Forms;

namespace HRMS.TableRepository
{
    public class ErrorLogsRepository
    {

        SQLiteConnection dbConn;

        public string StatusMessage { get; set; }

        /// <summary>
        /// The connection opens here and is used by every method. An open failure is not caught.
        /// </summary>
        public ErrorLogsRepository(string dbPath)
        {
            if (dbConn == null)
            {
                dbConn = new SQLiteConnection(dbPath);
            }
        }

        public void CreateErrorLogsTrackTable()
        {
            // Creating an existing table keeps its rows, so repeated calls do not clear the log.
            dbConn.CreateTable<ErrorLogs>();
        }

        // CREATE NEW Error Logs FOR ERROR Tracking
        public void AddNewErrorLogs(string EmpCd,
                                    string DeviceID,
                                    string DeviceModel,
                                    string DeviceOSVersion,
                                    string MethodEventName,
                                    string ErrorMessage,
                                    string Error,
                                    string Track_DateTime)
        {
            try
            {
                // Each call adds a separate row without any duplicate check, so logging the same
                // error twice stores it twice.
                dbConn.Insert(new ErrorLogs {
                                                EmpCd = EmpCd,
                                                DeviceID = DeviceID,
                                                DeviceModel = DeviceModel,
                                                DeviceOSVersion = DeviceOSVersion,
                                                MethodEventName = MethodEventName,
                                                ErrorMessage = ErrorMessage,
                                                Error = Error,
                                                Track_DateTime = Track_DateTime
                                            });
                StatusMessage = string.Format("Error Logged Successfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                StatusMessage = string.Format("Failed to Add Error Log");
            }
        }

        // READ ALL Error Logs
        public List<ErrorLogs> GetAllErrorLogs()
        {
            try
            {
                //get all data
                return (dbConn.Table<ErrorLogs>().ToList());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Null means the read failed, whereas an empty log gives an empty list.
                return null;
            }
        }

        //UPDATE
        public void UpdateErrorLogs(string EmpCd,
                                    string DeviceID,
                                    string DeviceModel,
                                    string DeviceOSVersion,
                                    string MethodEventName,
                                    string ErrorMessage,
                                    string Error,
                                    string Track_DateTime)
        {
            try
            {
                // Overwrites every stored row with the same eight values, one Update per row by
                // primary key. After a full run, all rows hold identical data.
                var data = GetAllErrorLogs();
                if (data != null && data.Count > 0)
                {
                    foreach (var item in data)
                    {
                        item.EmpCd = EmpCd;
                        item.DeviceID = DeviceID;
                        item.DeviceModel = DeviceModel;
                        item.DeviceOSVersion = DeviceOSVersion;
                        item.MethodEventName = MethodEventName;
                        item.ErrorMessage = ErrorMessage;
                        item.Error = Error;
                        item.Track_DateTime = Track_DateTime;

                        dbConn.Update(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is passed on to the caller. Rows updated before it stay changed,
                // because the loop runs without a transaction.
                throw ex;
            }
        }

        public void DropTable()
        {
            dbConn.DropTable<ErrorLogs>();
        }

        public void RemoveErrorLogs()
        {
            try
            {
                // Clears all rows but keeps the table. If this fails, StatusMessage keeps its
                // earlier value.
                dbConn.Query<ErrorLogs>("DELETE FROM [ErrorLogs]");
                StatusMessage = string.Format("Error Log records deleted succesfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
