/*
 * Fills the user profile page from the single locally stored record returned by App.repoStorage:
 * photo, name, code, designation with a role label, a five-row personal details list and the leave
 * balances. Both methods read the same record and build the header and personal rows the same way;
 * they differ in how leave balances are shown. PushDataFromUserTable pairs the record's
 * comma-separated leave types with its comma-separated balances, binds them to ListLeaveNew and
 * copies known ones into static App fields. PushData builds four fixed rows from separate balance
 * fields and binds them to ListLeave. Both write the grade to App.EmployeeGrade, and any exception
 * is written to the console and the remaining steps are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

// using HRMS.HelperClasses;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
// using HRMS.ViewModel;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.AppResource;

using Newtonsoft.Json;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

using System.IO;
// using HRMS.View.DailyAttendance;

using Stormlion.ImageCropper;



// using HRMS.MDialog;
// using static HRMS.OptionTemplate.OptionFilterMenu;
using OxyPlot;

namespace HRMS.View.Profile
{
    public partial class UserProfile : ContentPage
    {
        #region Push Pull

        /// <summary>
        /// Reads the stored profile and binds the header labels, personal rows and the dynamic
        /// leave list; nothing is done unless the repository holds exactly one record. The method
        /// has no await, so it runs to completion synchronously before its task is returned.
        /// </summary>
        private async Task PushDataFromUserTable()
        {
            // Any exception, such as a null LeaveType or LeaveBalance reaching the split below, is
            // caught and only logged, so controls set before the failure keep their new values and
            // later ones keep their old.
            try
            {
                List<StorageList> listOfStorageData = App.repoStorage.GetAllData();
                if (listOfStorageData.Count == 1)
                {


                    string RoleID = "";
                    // Maps the stored role code to a display label; any other code leaves RoleID
                    // empty, which shows as "()" after the designation.
                    if (listOfStorageData[0].RoleID == "HOD")
                    {
                        RoleID = "HOD";
                    }
                    else if (listOfStorageData[0].RoleID == "EMPROLE")
                    {
                        RoleID = "Employee";
                    }
                    else if (listOfStorageData[0].RoleID == "RPTTO")
                    {
                         RoleID = "Reporting To";
                    }

                    if (listOfStorageData[0].Photo != null)
                    {
                        // The factory lambda builds a fresh MemoryStream over the photo bytes each
                        // time the image source asks for a stream, so no stream is kept open here.
                        ImgUserProfile.Source = ImageSource.FromStream(() => new MemoryStream(listOfStorageData[0].Photo));
                    }
                    else
                    {
                        // Falls back to the bundled image when no photo bytes are stored.
                        ImgUserProfile.Source = "user_profile.png";
                    }


                    // IsNullOrEmpty treats null and "" alike here, unlike the exact empty-string
                    // test used for the personal rows below.
                    if (!string.IsNullOrEmpty(listOfStorageData[0].EmpName))
                    {
                        LblEmployeeName.Text = listOfStorageData[0].EmpName;
                    }
                    else
                    {
                        LblEmployeeName.Text = "No Name";
                    }
                    
                    if (!string.IsNullOrEmpty(listOfStorageData[0].EmpCode))
                    {
                        LblEmployeeCode.Text = "EMPLOYEE CODE : " + listOfStorageData[0].EmpCode;
                    }
                    else
                    {
                        // Without a code the label shows the fixed text "00000 - " instead of the
                        // "EMPLOYEE CODE : " prefix.
                        LblEmployeeCode.Text = "00000 - ";
                    }


                    if (!string.IsNullOrEmpty(listOfStorageData[0].Designation))
                    {
                        // Example: designation "Engineer" with role code "RPTTO" gives "Engineer
                        // (Reporting To)".
                        LblEmployeeDesignation.Text = listOfStorageData[0].Designation + "  ("+ RoleID + ")";
                    }
                    else
                    {
                        LblEmployeeDesignation.Text = "Not Available";
                    }



                    List<PersonalTabData> Data = new List<PersonalTabData>();



                    // Five empty rows are created first so titles and values can be set by index;
                    // indexes 0 to 4 are unit, reporting to, HOD, joining date and grade, whatever
                    // order the assignments below appear in.
                    for (int i = 0; i < 5; i++)
                    {
                        PersonalTabData Obj_1 = new PersonalTabData();
                        Data.Add(Obj_1);
                    }

                    Data[0].Title = AppResources.LUnit;
                    Data[1].Title = AppResources.LReportingTo;
                    Data[2].Title = AppResources.LHOD;
                    Data[4].Title = AppResources.LGrade;
                    // The joining date title is a fixed literal, while the other four titles come
                    // from AppResources.
                    Data[3].Title = "JOINING DATE";

                    Data[3].Value = listOfStorageData[0].Join_Dt;
                    Data[0].Value = listOfStorageData[0].Unit;
                    Data[1].Value = listOfStorageData[0].ReportingTo;
                    Data[2].Value = listOfStorageData[0].HOD;
                    // The chained assignment shows the grade in row 4 and also stores it in
                    // App.EmployeeGrade for use elsewhere.
                    App.EmployeeGrade = Data[4].Value = listOfStorageData[0].Grade;
                    // A row whose value is exactly "" is hidden and given height "0"; any other
                    // value, including null, keeps the row visible at height "40". The same test
                    // repeats for each of the five rows.
                    if (Data[0].Value == "")
                    {
                        Data[0].Visibility = false;
                        Data[0].Height = "0";
                    }
                    else
                    {
                        Data[0].Visibility = true;
                        Data[0].Height = "40";
                    }

                    if (Data[1].Value == "")
                    {
                        Data[1].Visibility = false;
                        Data[1].Height = "0";
                    }
                    else
                    {
                        Data[1].Visibility = true;
                        Data[1].Height = "40";
                    }

                    if (Data[2].Value == "")
                    {
                        Data[2].Visibility = false;
                        Data[2].Height = "0";
                    }
                    else
                    {
                        Data[2].Visibility = true;
                        Data[2].Height = "40";
                    }

                    if (Data[3].Value == "")
                    {
                        Data[3].Visibility = false;
                        Data[3].Height = "0";
                    }
                    else
                    {
                        Data[3].Visibility = true;
                        Data[3].Height = "40";
                    }

                    if (Data[4].Value == "")
                    {
                        Data[4].Visibility = false;
                        Data[4].Height = "0";
                    }
                    else
                    {
                        Data[4].Visibility = true;
                        Data[4].Height = "40";
                    }




                    // Turns the leave type list into row titles by appending " Balance" to each
                    // entry: "CL,SL" becomes "CL Balance,SL" after the replace, "CL Balance,SL
                    // Balance" after the suffix, and the split then gives two titles. An empty
                    // LeaveType yields one title, " Balance".
                    var list_k = ((listOfStorageData[0].LeaveType.Replace(",", " Balance,")) + " Balance").Split(',').ToList();
                    // Balances are split the same way and matched to titles by position, so both
                    // strings must list leave types in the same order.
                    var list_v = (listOfStorageData[0].LeaveBalance.Split(',')).ToList();

                    // Zip stops at the shorter list: with titles ["CL Balance","SL Balance"] and
                    // balances ["1.5"] only the CL pair is kept. The anonymous objects expose
                    // LeaveType and LeaveBalance, the names the list's item template has to bind
                    // to.
                    var outputList_LeavesNew = list_k.Zip(list_v, (s, i) => new { LeaveType = s, LeaveBalance = i }).ToList();

                    // Copies each recognised balance into its static App field by exact title
                    // match; unknown types are still displayed but stored nowhere, and a type
                    // absent from the record leaves its App field with whatever value it held
                    // before.
                    for (int j = 0; j < outputList_LeavesNew.Count; j++)
                    {
                        if (outputList_LeavesNew[j].LeaveType == "COFF Balance")
                        {
                            App.COFFBalance = outputList_LeavesNew[j].LeaveBalance;
                        }
                        else if (outputList_LeavesNew[j].LeaveType == "GL Balance")
                        {
                            App.GLBalance = outputList_LeavesNew[j].LeaveBalance;
                        }
                        else if (outputList_LeavesNew[j].LeaveType == "PATL Balance")
                        {
                            App.PATLBalance = outputList_LeavesNew[j].LeaveBalance;
                        }
                        else if (outputList_LeavesNew[j].LeaveType == "PDL Balance")
                        {
                            App.PDLBalance = outputList_LeavesNew[j].LeaveBalance;
                        }
                        else if (outputList_LeavesNew[j].LeaveType == "PL Balance")
                        {
                            App.PLBalance = outputList_LeavesNew[j].LeaveBalance;
                        }
                        else if (outputList_LeavesNew[j].LeaveType == "CL Balance")
                        {
                            App.CLBalance = outputList_LeavesNew[j].LeaveBalance;
                        }
                        else if (outputList_LeavesNew[j].LeaveType == "SL Balance")
                        {
                            App.SLBalance = outputList_LeavesNew[j].LeaveBalance;
                        }

                    }

                    // Both lists are reset to null before the new collections are bound.
                    ListPersonal.ItemsSource = null;
                    ListLeaveNew.ItemsSource = null;

                    ListPersonal.ItemsSource = Data;
                    ListLeaveNew.ItemsSource = outputList_LeavesNew;


                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the caller receives a completed task and cannot tell
                // the refresh stopped early.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same header and personal row logic as PushDataFromUserTable, but leave balances come
        /// from the record's separate COFF, SL, CL and PL fields instead of the comma-separated
        /// pair, and no App balance fields are set.
        /// </summary>
        private async Task PushData()
        {
            try
            {

                List<StorageList> listOfStorageData = App.repoStorage.GetAllData();
                // Exactly one stored record is required; with none or several the page is left
                // unchanged.
                if (listOfStorageData.Count == 1)
                {
                    string RoleID = "";
                    if (listOfStorageData[0].RoleID == "HOD")
                    {
                        RoleID = "HOD";
                    }
                    else if (listOfStorageData[0].RoleID == "EMPROLE")
                    {
                        RoleID = "Employee";
                    }
                    else if (listOfStorageData[0].RoleID == "RPTTO")
                    {
                        RoleID = "Reporting To";
                    }



                    if (listOfStorageData[0].Photo != null)
                    {
                        ImgUserProfile.Source = ImageSource.FromStream(() => new MemoryStream(listOfStorageData[0].Photo));

                    }
                    else
                    {
                        ImgUserProfile.Source = "user_profile.png";
                    }


                    if (!string.IsNullOrEmpty(listOfStorageData[0].EmpName))
                    {
                        LblEmployeeName.Text = listOfStorageData[0].EmpName;
                    }
                    else
                    {
                        LblEmployeeName.Text = "No Name";
                    }

                    if (!string.IsNullOrEmpty(listOfStorageData[0].EmpCode))
                    {
                        LblEmployeeCode.Text = "EMPLOYEE CODE : " + listOfStorageData[0].EmpCode;
                    }
                    else
                    {
                        LblEmployeeCode.Text = "00000 - ";
                    }


                    if (!string.IsNullOrEmpty(listOfStorageData[0].Designation))
                    {
                        LblEmployeeDesignation.Text = listOfStorageData[0].Designation + "  ("+ RoleID + ")";
                    }
                    else
                    {
                        LblEmployeeDesignation.Text = "Not Available";
                    }


                    List<PersonalTabData> Data = new List<PersonalTabData>();

                    for (int i = 0; i < 5; i++)
                    {
                        PersonalTabData Obj_1 = new PersonalTabData();
                        Data.Add(Obj_1);
                    }

                    Data[0].Title = AppResources.LUnit;
                    Data[1].Title = AppResources.LReportingTo;
                    Data[2].Title = AppResources.LHOD;
                    Data[4].Title = AppResources.LGrade;
                    Data[3].Title = "JOINING DATE";

                    Data[3].Value = listOfStorageData[0].Join_Dt;
                    Data[0].Value = listOfStorageData[0].Unit;
                    Data[1].Value = listOfStorageData[0].ReportingTo;
                    Data[2].Value = listOfStorageData[0].HOD;
                    App.EmployeeGrade = Data[4].Value = listOfStorageData[0].Grade;
                    if (Data[0].Value == "")
                    {
                        Data[0].Visibility = false;
                        Data[0].Height = "0";
                    }
                    else
                    {
                        Data[0].Visibility = true;
                        Data[0].Height = "40";
                    }

                    if (Data[1].Value == "")
                    {
                        Data[1].Visibility = false;
                        Data[1].Height = "0";
                    }
                    else
                    {
                        Data[1].Visibility = true;
                        Data[1].Height = "40";
                    }

                    if (Data[2].Value == "")
                    {
                        Data[2].Visibility = false;
                        Data[2].Height = "0";
                    }
                    else
                    {
                        Data[2].Visibility = true;
                        Data[2].Height = "40";
                    }

                    if (Data[3].Value == "")
                    {
                        Data[3].Visibility = false;
                        Data[3].Height = "0";
                    }
                    else
                    {
                        Data[3].Visibility = true;
                        Data[3].Height = "40";
                    }

                    if (Data[4].Value == "")
                    {
                        Data[4].Visibility = false;
                        Data[4].Height = "0";
                    }
                    else
                    {
                        Data[4].Visibility = true;
                        Data[4].Height = "40";
                    }


                    // Fixed leave rows in the order COFF, SL, CL and PL. Each value index must
                    // stay matched to its title index.
                    List<LeaveTabData> Data_1 = new List<LeaveTabData>();

                    // Exactly four rows are created; the titles and values below address them by
                    // index 0 to 3.
                    for (int i = 0; i < 4; i++)
                    {
                        LeaveTabData Obj_2 = new LeaveTabData();
                        Data_1.Add(Obj_2);
                    }

                    Data_1[0].Title = AppResources.LCOFFBalance;
                    // This row is filled from SLBalance and titled to match.
                    Data_1[1].Title = "SL BALANCE";
                    Data_1[2].Title = AppResources.LCLBalance;
                    Data_1[3].Title = "PL BALANCE";

                    // A null or empty balance shows as "0.00" rather than hiding the row, unlike
                    // the personal rows above.
                    if (string.IsNullOrEmpty(listOfStorageData[0].COFFBalance))
                    {
                        Data_1[0].Value = "0.00";
                    }
                    else
                    {
                        Data_1[0].Value = listOfStorageData[0].COFFBalance;
                    }

                    if (string.IsNullOrEmpty(listOfStorageData[0].SLBalance))
                    {
                        Data_1[1].Value = "0.00";
                    }
                    else
                    {
                        Data_1[1].Value = listOfStorageData[0].SLBalance;
                    }

                    if (string.IsNullOrEmpty(listOfStorageData[0].CLBalance))
                    {
                        Data_1[2].Value = "0.00";
                    }
                    else
                    {
                        Data_1[2].Value = listOfStorageData[0].CLBalance;
                    }

                    if (string.IsNullOrEmpty(listOfStorageData[0].PLBalance))
                    {
                        Data_1[3].Value = "0.00";
                    }
                    else
                    {
                        Data_1[3].Value = listOfStorageData[0].PLBalance;
                    }
                    // ListLeaveNew is cleared here and left empty, while the four fixed rows go to
                    // ListLeave, so after this method only ListLeave shows balances.
                    ListPersonal.ItemsSource = null;
                    ListLeaveNew.ItemsSource = null;

                    ListPersonal.ItemsSource = Data;
                    ListLeave.ItemsSource = Data_1;


                }
            }
            catch (Exception ex)
            {
                // As in PushDataFromUserTable, a failure is only logged and the page keeps
                // whatever was set before it.
                Console.WriteLine(ex.Message);
            }
        }

        #endregion



    }
}
