/*
 * Fills the dashboard's leave lists and profile state from two sources: the local repositories
 * reached through MenuMaster, and web service calls made through GetResponseFromWebService. The
 * loaders switch the same four controls (the view-all button, the no-record stack and the two list
 * views), so whichever loader runs last decides which list is shown. The profile calls compare the
 * server's device id with App.DeviceId. On a match they copy profile values into App's static
 * fields, rebuild the month and year pickers from the joining date and save the profile to
 * App.repoStorage. On a mismatch they run the matching check call, which saves a profile marked
 * with the current device, and then replace the main page with the login page. Each loader and web
 * call catches all exceptions and only writes the message to the console, so a failure leaves
 * every control and field it had already changed as it is.
 */
using HRMS.AppResource;
// using HRMS.CalendarView.CalendarView;
// using HRMS.DataAccess;
using HRMS.Interface;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
// using HRMS.ViewModel;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Home
{
    public partial class Dashboard : ContentPage
    {
        /// <summary>
        /// Shows the records that repoApplicationApproval returns for the key, passing the second
        /// argument "10" through unchanged. Rows are built only for key "LA". For any other key the
        /// approval list is still made visible but keeps whatever ItemsSource it had before.
        /// </summary>
        private void GetDataFromLocalDB_Approval(string key)
        {
            try
            {
                lstCommanApproval = new List<LeaveApproval>();
                lstCommanApproval = MenuMaster.MenuMaster.repoApplicationApproval.GetData(key, "10");

                // A null result and an empty list are treated alike: both fall to the no-record
                // branch below.
                if (lstCommanApproval != null && lstCommanApproval.Count > 0)
                {
                    btnViewAllApplications.IsVisible = true;
                    stkForNoRecordFound.IsVisible = false;
                    lstLeaveApplication.IsVisible = false;
                    lstLeaveApplicationForApproval.IsVisible = true;

                    if (key != null && key == "LA")
                    {
                        objLstLeaveLst = new List<LeaveLst>();

                        // TapId records each row's position in lstCommanApproval, so the third row
                        // gets 2. Every row starts unselected, with Enable false, the not-selected
                        // image and the same pair of background colours.
                        for (int i = 0; i < lstCommanApproval.Count; i++)
                        {
                            LeaveLst obj = new LeaveLst()
                            {
                                TapId = i,
                                AppNo = lstCommanApproval[i].AppNo,
                                EmpNm = lstCommanApproval[i].EmpNm,
                                FromDate = lstCommanApproval[i].FromDate,
                                ToDate = lstCommanApproval[i].ToDate,
                                NoOfLeave = lstCommanApproval[i].NoOfleave,
                                TypeName = lstCommanApproval[i].TypeName,
                                Reason = lstCommanApproval[i].Reason,
                                BgMainStackColor = Color.FromHex("#DDDDDD"),
                                BgColor = Color.FromHex("#FFFFFF"),
                                Enable = false,
                                CheckSelect = AppResources.ImgNotificationSelectionFalse
                            };
                            objLstLeaveLst.Add(obj);
                        }

                        lstLeaveApplicationForApproval.ItemsSource = objLstLeaveLst;
                    }
                }
                else
                {
                    btnViewAllApplications.IsVisible = true;
                    stkForNoRecordFound.IsVisible = true;
                    lstLeaveApplication.IsVisible = false;
                    lstLeaveApplicationForApproval.IsVisible = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Builds the status list from repoApplicationStatusDetail rather than the web service. It
        /// reads records from five years before CurrentDate up to CurrentDate, formats both bounds
        /// with App.GetDate_ForOffline and passes two empty strings as the remaining filters.
        /// </summary>
        private void GetDataFromLocalDB_Status()
        {
            try
            {
                List<ApplicationStatusDetail> objLstApplicationStatus;
                objLstApplicationStatus = MenuMaster.MenuMaster.repoApplicationStatusDetail
                                         .GetFilterData(App.GetDate_ForOffline(CurrentDate.AddYears(-5)),
                                              App.GetDate_ForOffline(CurrentDate), string.Empty, string.Empty);


                if (objLstApplicationStatus != null && objLstApplicationStatus.Count > 0)
                {
                    btnViewAllApplications.IsVisible = true;
                    stkForNoRecordFound.IsVisible = false;
                    lstLeaveApplication.IsVisible = true;
                    lstLeaveApplicationForApproval.IsVisible = false;

                    lstObjLeaveApplication = new List<LeaveApplication>();
                    // Stops at six rows or at the end of the list, whichever comes first; with
                    // four stored records, four rows are built, in the order the repository
                    // returns them.
                    for (int i = 0; i < 6 && i < objLstApplicationStatus.Count; i++)
                    {
                        objLeaveApplication = new LeaveApplication();
                        // FromDate must be exactly dd/MM/yyyy. Any other form makes ParseExact
                        // throw, and the catch below ends the method. The list then keeps its
                        // previous ItemsSource, although the visibility flags above were already
                        // switched.
                        DateTime result = DateTime.ParseExact(objLstApplicationStatus[i].FromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // Pads the day to two digits: day 7 gives "07", and day 21 stays "21".
                        if (result.Day.ToString().Length == 1)
                        {
                            objLeaveApplication.DateLabel = "0" + result.Day.ToString();
                        }
                        else
                        {
                            objLeaveApplication.DateLabel = result.Day.ToString();
                        }

                        // MMM without an explicit culture gives the current culture's abbreviated
                        // month name.
                        objLeaveApplication.MonthLabel = result.ToString("MMM");
                        objLeaveApplication.FromDate = objLstApplicationStatus[i].FromDate;
                        objLeaveApplication.ToDate = objLstApplicationStatus[i].ToDate;
                        objLeaveApplication.Reason = objLstApplicationStatus[i].Reason;
                        objLeaveApplication.TypeName = objLstApplicationStatus[i].TypeName;
                        objLeaveApplication.Status = objLstApplicationStatus[i].Status;

                        // Status matching is exact and case-sensitive. Only "Approved" and
                        // "Pending" get their own colours; every other value, null included, gets
                        // the third colour.
                        if (objLstApplicationStatus[i].Status == "Approved")
                        {
                            objLeaveApplication.BgColour = Color.FromHex("#19be5b");
                        }
                        else if (objLstApplicationStatus[i].Status == "Pending")
                        {
                            objLeaveApplication.BgColour = Color.FromHex("#195fbe");
                        }
                        else
                        {
                            objLeaveApplication.BgColour = Color.FromHex("#e51c1c");
                        }

                        lstObjLeaveApplication.Add(objLeaveApplication);
                    }
                    lstLeaveApplication.ItemsSource = lstObjLeaveApplication;

                }
                else
                {
                    btnViewAllApplications.IsVisible = true;
                    stkForNoRecordFound.IsVisible = true;
                    lstLeaveApplication.IsVisible = false;
                    lstLeaveApplicationForApproval.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Disables month and year navigation and hides the calendar's loading grid.
        /// DisableYearMonthSelection(true) re-enables the same four controls but does not show the
        /// grid again.
        /// </summary>
        private void DisableControl()
        {
            MonthPicker.IsEnabled = false;
            YearPicker.IsEnabled = false;
            LeftArrow.IsEnabled = false;
            RightArrow.IsEnabled = false;
            GrdactIndicatorForCalendar.IsVisible = false;
        }
        /// <summary>
        /// Despite the method's name, the flag is the enabled state: false disables the pickers and
        /// arrows, and true enables them.
        /// </summary>
        private void DisableYearMonthSelection(bool flag)
        {
            MonthPicker.IsEnabled = flag;
            YearPicker.IsEnabled = flag;
            LeftArrow.IsEnabled = flag;
            RightArrow.IsEnabled = flag;
        }

        /// <summary>
        /// Adds one year entry for each year from the joining year held in d through
        /// CurrentDate.Year, adds every Months key and every Years key to the pickers, then selects
        /// the current month and year. Nothing is cleared first, so each call adds its entries to
        /// Years and to both pickers' Items on top of earlier ones.
        /// </summary>
        private void pickers()
        {
            // Both ends are inclusive, so a joining year three years before the current one yields
            // four entries. If d.Year is after CurrentDate.Year, no years are added and the year
            // lookup below finds nothing.
            for (int i = d.Year; i <= CurrentDate.Year; i++)
                Years.Add(i.ToString(), i);

            foreach (string month in Months.Keys)
            {
                MonthPicker.Items.Add(month);
            }
            foreach (string Year in Years.Keys)
            {
                YearPicker.Items.Add(Year);
            }
            // Selects by position: month 3 selects the third month entry.
            MonthPicker.SelectedIndex = CurrentDate.Month - 1;
            // IndexOf returns -1 when the current year is not in the list, which leaves YearPicker
            // with no selection. If entries were added twice, the first match is selected.
            YearPicker.SelectedIndex = YearPicker.Items.IndexOf(Convert.ToString(CurrentDate.Year));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Requests the employee's dashboard notifications for App.MyEmployeeId. When Flag is set
        /// and the page has toolbar items, it looks up the first toolbar item whose Name equals the
        /// notification label. A null response or a false Flag leaves the page unchanged.
        /// </summary>
        private async Task CallWebServiceForGetDashboardNotification()
        {
            try
            {
                var objResponse = await GetResponseFromWebService.GetResponse<RootObjectNotification>(ServiceURL.GetDashboardNotification + "EmpCd=" + App.MyEmployeeId);
                if (objResponse != null)
                {
                    if (objResponse.Flag && this.ToolbarItems.Count > 0)
                    {
                        var tempVariable = this.ToolbarItems.Where(x => x.Name == AppResources.LNotification).FirstOrDefault();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the leave-status list from the server for the two years up to CurrentDate,
        /// asking for listRecordsCount records. Unlike GetDataFromLocalDB_Status, it has no six-row
        /// limit, does not set TypeName and does not change the approval list's visibility.
        /// </summary>
        public async Task CallWebServiceForLeaveApplication()
        {
            try
            {
                var objResponse = await GetResponseFromWebService.GetResponse<LeaveApplication_RootObject>(ServiceURL.GetLeaveApplicationStatus + "EmpCd=" + App.MyEmployeeId
                     + "&FromDate=" + App.GetDate(CurrentDate.AddYears(-2)) + "&ToDate=" + App.GetDate(CurrentDate) + "&Count=" + (listRecordsCount));

                if (objResponse != null)
                {
                    if (objResponse.Flag)
                    {
                        // Resets visibility only when the status list is hidden or the no-record
                        // stack is showing, so refreshing a list that is already visible leaves
                        // these controls alone.
                        if (lstLeaveApplication.IsVisible == false || stkForNoRecordFound.IsVisible == true)
                        {
                            btnViewAllApplications.IsVisible = true;
                            lstLeaveApplication.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                        }
                        // The list is rebuilt from scratch on each successful call. The
                        // ItemsSource assignment after the loop swaps it in only once every row
                        // has parsed.
                        lstObjLeaveApplication = new List<LeaveApplication>();
                        for (int i = 0; i < objResponse.LstLvAppDtl.Count; i++)
                        {
                            objLeaveApplication = new LeaveApplication();
                            // Same dd/MM/yyyy rule as the local loader: one malformed date ends
                            // the whole refresh through the catch and leaves the previous rows
                            // displayed.
                            DateTime result = DateTime.ParseExact(objResponse.LstLvAppDtl[i].FromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            if (result.Day.ToString().Length == 1)
                            {
                                objLeaveApplication.DateLabel = "0" + result.Day.ToString();
                            }
                            else
                            {
                                objLeaveApplication.DateLabel = result.Day.ToString();
                            }

                            objLeaveApplication.MonthLabel = result.ToString("MMM");
                            objLeaveApplication.FromDate = objResponse.LstLvAppDtl[i].FromDate;
                            objLeaveApplication.ToDate = objResponse.LstLvAppDtl[i].ToDate;
                            objLeaveApplication.Reason = objResponse.LstLvAppDtl[i].Reason;
                            objLeaveApplication.Status = objResponse.LstLvAppDtl[i].Status;

                            if (objResponse.LstLvAppDtl[i].Status == "Approved")
                            {
                                objLeaveApplication.BgColour = Color.FromHex("#19be5b");
                            }
                            else if (objResponse.LstLvAppDtl[i].Status == "Pending")
                            {
                                objLeaveApplication.BgColour = Color.FromHex("#195fbe");
                            }
                            else
                            {
                                objLeaveApplication.BgColour = Color.FromHex("#e51c1c");
                            }

                            lstObjLeaveApplication.Add(objLeaveApplication);
                        }
                        lstLeaveApplication.ItemsSource = lstObjLeaveApplication;
                    }
                    else if (objResponse.Flag == false)
                    {
                        // A false Flag and a null response get the same treatment: the grid row is
                        // centred and the no-record stack replaces the list.
                        GrdThirdGridRow.HorizontalOptions = LayoutOptions.Center;
                        GrdThirdGridRow.VerticalOptions = LayoutOptions.Center;
                        btnViewAllApplications.IsVisible = true;
                        lstLeaveApplication.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    GrdThirdGridRow.HorizontalOptions = LayoutOptions.Center;
                    GrdThirdGridRow.VerticalOptions = LayoutOptions.Center;
                    btnViewAllApplications.IsVisible = true;
                    lstLeaveApplication.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                if (e != null)
                {
                    Console.WriteLine(e.Message);
                }
            }

        }

        /// <summary>
        /// Fetches the profile for App.MyEmployeeId. When the server's device id matches
        /// App.DeviceId, it copies balances and identity fields into objProfile and App, rebuilds
        /// the pickers and saves the profile with a device token. When the server sends no device
        /// id, nothing further happens. The no-record stack is shown only for a false Flag or a
        /// null response.
        /// </summary>
        private async Task CallWebServiceForUserProfile()
        {
            try
            {
                var objProfileResponse = await GetResponseFromWebService.GetResponse<Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + App.MyEmployeeId);
                if (objProfileResponse != null)
                {
                    objProfile = new ServiceClasses.ServiceClasses.Profile();
                    if (objProfileResponse.Flag)
                    {
                        // PrInfoList[0] needs at least one entry; an empty list throws, and the
                        // catch ends the method.
                        if (objProfileResponse.PrInfoList[0].DeviceId != null)
                        {
                            // string.Equals is ordinal and case-sensitive, so an id that differs
                            // only in letter case counts as a different device.
                            if (objProfileResponse.PrInfoList[0].DeviceId.Equals(App.DeviceId))
                            {
                                // Empty or missing balances are stored as "0.00" instead of an
                                // empty value.
                                objProfile.CLBalance = string.IsNullOrEmpty(objProfileResponse.PrInfoList[0].CLBalance) ? "0.00" : objProfileResponse.PrInfoList[0].CLBalance;
                                objProfile.COFFBalance = string.IsNullOrEmpty(objProfileResponse.PrInfoList[0].COFFBalance) ? "0.00" : objProfileResponse.PrInfoList[0].COFFBalance;
                                objProfile.SLBalance = string.IsNullOrEmpty(objProfileResponse.PrInfoList[0].SLBalance) ? "0.00" : objProfileResponse.PrInfoList[0].SLBalance;
                                objProfile.PLBalance = string.IsNullOrEmpty(objProfileResponse.PrInfoList[0].PLBalance) ? "0.00" : objProfileResponse.PrInfoList[0].PLBalance;

                                App.MyEmployeeId = objProfileResponse.PrInfoList[0].EmpCode;
                                App.Designation = objProfileResponse.PrInfoList[0].Designation;
                                // An empty joining date becomes null. That skips the parse below
                                // and leaves d with its earlier value for pickers().
                                App.Join_Dt = objProfile.Join_Dt = string.IsNullOrEmpty(objProfileResponse.PrInfoList[0].Join_Dt) ? null : objProfileResponse.PrInfoList[0].Join_Dt;
                                App.Role_Id = objProfile.RoleID = objProfileResponse.PrInfoList[0].RoleID;
                                App.DeviceId = objProfile.DeviceId = objProfileResponse.PrInfoList[0].DeviceId;

                                if (App.Join_Dt != null)
                                {
                                    // The joining date has to be dd/MM/yyyy; any other format
                                    // throws before pickers() and the save run.
                                    d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy",
                                                               System.Globalization.CultureInfo.InvariantCulture);
                                }
                                pickers();
                                // GetAllData()[0] needs at least one stored record. When both the
                                // stored token URL and App._DeviceToken are empty, the profile is
                                // saved with an empty DeviceTokenURL. Otherwise GetTokenID is
                                // awaited and whatever App._DeviceToken then holds is saved.
                                if (string.IsNullOrEmpty(App.repoStorage.GetAllData()[0].DeviceTokenURL) && string.IsNullOrEmpty(App._DeviceToken))
                                {
                                    objProfile.DeviceTokenURL = "";
                                    App.repoStorage.Save(objProfile);
                                }
                                else
                                {
                                    await DependencyService.Get<IGetTokenID>().GetTokenID();
                                    objProfile.DeviceTokenURL = App._DeviceToken;
                                    App.repoStorage.Save(objProfile);
                                }
                            }
                            else
                            {
                                // A different device id clears the login flag. The check call is
                                // awaited first, so its save and any alert finish on this page,
                                // and only then is the main page replaced by a new login page
                                // inside a NavigationPage.
                                App.IsLoginSuccessfull = false;
                                await CallWebServiceForUserProfileCheck(App.MyEmployeeId);
                                Application.Current.MainPage = new NavigationPage(new Login.Login());
                            }
                        }
                    }
                    else if (objProfileResponse.Flag == false)
                    {
                        stkForNoRecordFound_Profile.IsVisible = true;
                    }
                }
                else
                {
                    stkForNoRecordFound_Profile.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Runs the same device check and save as CallWebServiceForUserProfile, adds an update
        /// prompt, and takes leave balances from the comma-separated LeaveType and LeaveBalance
        /// strings instead of the CL, PL, SL and COFF fields. It also hides the profile no-record
        /// stack after any response whose Flag is true.
        /// </summary>
        private async Task CallWebServiceForUserProfileNew()
        {
            try
            {
                var objProfileResponse = await GetResponseFromWebService.GetResponse<Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + App.MyEmployeeId);
                if (objProfileResponse != null)
                {
                    objProfile = new ServiceClasses.ServiceClasses.Profile();
                    if (objProfileResponse.Flag)
                    {
                        if (!(string.IsNullOrEmpty(objProfileResponse.AppVersion)))
                        {
                            // Versions are compared as whole numbers: the local version has its
                            // dots removed, so "1.2.3" becomes 123, and a server value of "124"
                            // triggers the prompt. A value that is not a number makes
                            // Convert.ToInt32 throw, and the catch then skips all further profile
                            // handling. App.Versionflag must be true for the prompt to appear.
                            if (Convert.ToInt32(objProfileResponse.AppVersion) > Convert.ToInt32(AppVersion.GetMyAppVersion().Replace(".", string.Empty)) && App.Versionflag)
                            {
                                var action = await DisplayAlert("Update Available", "Make sure you update your app soon to receive the best possible experience!", "Update Now", "Skip");
                                // Update Now opens a store page chosen by platform and App.pname.
                                // Versionflag is cleared only for the two pname values handled, so
                                // for any other pname nothing opens and the prompt can appear
                                // again on the next call. Skip clears the flag directly.
                                if (action == true)
                                {
                                    // Every platform other than Android takes the second branch.
                                    if (Device.RuntimePlatform.Equals("Android"))
                                    {
                                        if (App.pname == "braleren")
                                        {
                                            Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.example.hrms.partner"));
                                            App.Versionflag = false;
                                        }
                                        else if (App.pname == "silver")
                                        {
                                            Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.example.hrms.main"));
                                            App.Versionflag = false;
                                        }
                                    }
                                    else
                                    {
                                        if (App.pname == "braleren")
                                        {
                                            Device.OpenUri(new Uri("https://itunes.apple.com/us/app/example-hrms/id0000000000"));
                                            App.Versionflag = false;
                                        }
                                        else if (App.pname == "silver")
                                        {
                                            Device.OpenUri(new Uri("https://downloads.hrms.example/images/manifest.plist"));
                                            App.Versionflag = false;
                                        }
                                    }
                                }
                                else
                                {
                                    App.Versionflag = false;
                                }
                            }
                        }
                        if (objProfileResponse.PrInfoList[0].DeviceId != null)
                        {
                            if (objProfileResponse.PrInfoList[0].DeviceId.Equals(App.DeviceId))
                            {
                                // Split and Zip pair each type with its balance by position and
                                // stop at the shorter list: "CL,PL,SL" with "2,5" yields CL with 2
                                // and PL with 5. A null string makes Split throw, and the catch
                                // skips everything after it.
                                List<string> LeaveType = objProfileResponse.PrInfoList[0].LeaveType.Split(',').ToList();
                                List<string> LeaveBalance = objProfileResponse.PrInfoList[0].LeaveBalance.Split(',').ToList();
                                var obj = LeaveType.Zip(LeaveBalance, (s, i) => new { LeaveType = s, LeaveBalance = i }).ToList();

                                App.MyEmployeeId = objProfileResponse.PrInfoList[0].EmpCode;
                                App.Designation = objProfileResponse.PrInfoList[0].Designation;
                                App.Join_Dt = objProfile.Join_Dt = string.IsNullOrEmpty(objProfileResponse.PrInfoList[0].Join_Dt) ? null : objProfileResponse.PrInfoList[0].Join_Dt;
                                App.Role_Id = objProfile.RoleID = objProfileResponse.PrInfoList[0].RoleID;
                                App.DeviceId = objProfile.DeviceId = objProfileResponse.PrInfoList[0].DeviceId;

                                // For pname "silver" the horizontal balance list is neither bound
                                // nor rendered. For other values, Render() is called after the new
                                // pairs are assigned.
                                if (App.pname != "silver")
                                {
                                    lstHLstView.ItemsSource = obj;
                                    lstHLstView.Render();
                                }
                                if (App.Join_Dt != null)
                                {
                                    d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy",
                                                               System.Globalization.CultureInfo.InvariantCulture);
                                }
                                pickers();
                                // The condition here is the reverse of
                                // CallWebServiceForUserProfile. A token is fetched only when none
                                // is stored and App._DeviceToken is non-empty. In every other case
                                // the stored DeviceTokenURL is saved again.
                                if (string.IsNullOrEmpty(App.repoStorage.GetAllData()[0].DeviceTokenURL) && !(string.IsNullOrEmpty(App._DeviceToken)))
                                {
                                    await DependencyService.Get<IGetTokenID>().GetTokenID();
                                    objProfile.DeviceTokenURL = App._DeviceToken;
                                    App.repoStorage.Save(objProfile);
                                }
                                else
                                {
                                    objProfile.DeviceTokenURL = App.repoStorage.GetAllData()[0].DeviceTokenURL;
                                    App.repoStorage.Save(objProfile);
                                }
                            }
                            else
                            {
                                // Hands off to the login page as CallWebServiceForUserProfile
                                // does. For pname "elvaro", TurnOffTimer is called on the App
                                // before the main page is replaced.
                                App.IsLoginSuccessfull = false;
                                await CallWebServiceForUserProfileCheckNew(App.MyEmployeeId);
                                if (App.pname == "elvaro")
                                {
                                    (Application.Current as App).TurnOffTimer();
                                }
                                Application.Current.MainPage = new NavigationPage(new Login.Login());
                            }
                        }
                        // Reached after every response whose Flag is true. That includes a null
                        // DeviceId, and the mismatch branch after it has already replaced the main
                        // page.
                        stkForNoRecordFound_Profile.IsVisible = false;
                    }
                    else if (objProfileResponse.Flag == false)
                    {
                        stkForNoRecordFound_Profile.IsVisible = true;
                    }
                }
                else
                {
                    stkForNoRecordFound_Profile.IsVisible = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Re-reads the profile for the given employee code and stores it as a profile for the
        /// current device: DeviceId comes from App.DeviceId and NewDeviceId is set to "Y". It then
        /// updates App's employee code, leave balances, designation, joining date and role. A false
        /// Flag shows the server's message, and a null response shows the server-error text.
        /// </summary>
        private async Task CallWebServiceForUserProfileCheck(string EmpCode)
        {
            try
            {
                var objProfileResponse = await GetResponseFromWebService.GetResponse<Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + EmpCode);
                if (objProfileResponse != null)
                {
                    if (objProfileResponse.Flag)
                    {
                        objProfile = new ServiceClasses.ServiceClasses.Profile();
                        {
                            objProfile.BranchCd = objProfileResponse.PrInfoList[0].BranchCd != null ? objProfileResponse.PrInfoList[0].BranchCd : string.Empty;
                            objProfile.CLBalance = objProfileResponse.PrInfoList[0].CLBalance != null ? objProfileResponse.PrInfoList[0].CLBalance : string.Empty;
                            objProfile.COFFBalance = objProfileResponse.PrInfoList[0].COFFBalance != null ? objProfileResponse.PrInfoList[0].COFFBalance : string.Empty;
                            objProfile.Designation = objProfileResponse.PrInfoList[0].Designation != null ? objProfileResponse.PrInfoList[0].Designation : string.Empty;
                            objProfile.SLBalance = objProfileResponse.PrInfoList[0].SLBalance != null ? objProfileResponse.PrInfoList[0].SLBalance : string.Empty;
                            objProfile.EmpCode = objProfileResponse.PrInfoList[0].EmpCode != null ? objProfileResponse.PrInfoList[0].EmpCode : string.Empty;
                            objProfile.EmpName = objProfileResponse.PrInfoList[0].EmpName != null ? objProfileResponse.PrInfoList[0].EmpName : string.Empty;
                            objProfile.Grade = objProfileResponse.PrInfoList[0].Grade != null ? objProfileResponse.PrInfoList[0].Grade : string.Empty;
                            objProfile.HOD = objProfileResponse.PrInfoList[0].HOD != null ? objProfileResponse.PrInfoList[0].HOD : string.Empty;
                            objProfile.PLBalance = objProfileResponse.PrInfoList[0].PLBalance != null ? objProfileResponse.PrInfoList[0].PLBalance : string.Empty;
                            objProfile.LocCd = objProfileResponse.PrInfoList[0].LocCd != null ? objProfileResponse.PrInfoList[0].LocCd : string.Empty;
                            objProfile.ReportingTo = objProfileResponse.PrInfoList[0].ReportingTo != null ? objProfileResponse.PrInfoList[0].ReportingTo : string.Empty;
                            objProfile.Unit = objProfileResponse.PrInfoList[0].Unit != null ? objProfileResponse.PrInfoList[0].Unit : string.Empty;
                            objProfile.Photo = objProfileResponse.PrInfoList[0].Photo != null ? objProfileResponse.PrInfoList[0].Photo : null;
                            objProfile.Join_Dt = objProfileResponse.PrInfoList[0].Join_Dt != null ? objProfileResponse.PrInfoList[0].Join_Dt : string.Empty;
                            objProfile.RoleID = objProfileResponse.PrInfoList[0].RoleID;
                            objProfile.StateCd = objProfileResponse.PrInfoList[0].StateCd != null ? objProfileResponse.PrInfoList[0].StateCd : null;
                            objProfile.StateName = objProfileResponse.PrInfoList[0].StateName != null ? objProfileResponse.PrInfoList[0].StateName : null;
                            objProfile.CountryCd = objProfileResponse.PrInfoList[0].CountryCd != null ? objProfileResponse.PrInfoList[0].CountryCd : null;
                            objProfile.CountryName = objProfileResponse.PrInfoList[0].CountryName != null ? objProfileResponse.PrInfoList[0].CountryName : null;
                            objProfile.DeviceId = App.DeviceId;
                            objProfile.NewDeviceId = "Y";
                        };
                        App.MyEmployeeId = objProfile.EmpCode;
                        // The empty strings produced above for missing balances become "0.00"
                        // here, so this call never leaves an empty balance in App.
                        App.CLBalance = string.IsNullOrEmpty(objProfile.CLBalance) ? "0.00" : objProfile.CLBalance;
                        App.PLBalance = string.IsNullOrEmpty(objProfile.PLBalance) ? "0.00" : objProfile.PLBalance;
                        App.COFFBalance = string.IsNullOrEmpty(objProfile.COFFBalance) ? "0.00" : objProfile.COFFBalance;
                        App.SLBalance = string.IsNullOrEmpty(objProfile.SLBalance) ? "0.00" : objProfile.SLBalance;

                        App.Designation = objProfile.Designation;
                        App.Join_Dt = objProfile.Join_Dt;
                        App.Role_Id = objProfileResponse.PrInfoList[0].RoleID;
                        // The profile is saved last, after all App fields are set, so an exception
                        // earlier in the block skips the save.
                        App.repoStorage.Save(objProfile);
                    }
                    else if (objProfileResponse.Flag == false)
                    {
                        await DisplayAlert(AppResources.LMessage, objProfileResponse.Message, AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Works like CallWebServiceForUserProfileCheck but for the comma-separated leave data. It
        /// waits 500 ms before the request. It then fills objProfile the same way, except that it
        /// keeps the raw LeaveType and LeaveBalance strings instead of the four fixed balances.
        /// </summary>
        private async Task CallWebServiceForUserProfileCheckNew(string EmpCode)
        {
            try
            {
                await Task.Delay(500);
                var objProfileResponse = await GetResponseFromWebService.GetResponse<Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + EmpCode);
                if (objProfileResponse != null)
                {
                    if (objProfileResponse.Flag)
                    {
                        objProfile = new ServiceClasses.ServiceClasses.Profile();
                        {
                            objProfile.BranchCd = objProfileResponse.PrInfoList[0].BranchCd != null ? objProfileResponse.PrInfoList[0].BranchCd : string.Empty;
                            objProfile.Designation = objProfileResponse.PrInfoList[0].Designation != null ? objProfileResponse.PrInfoList[0].Designation : string.Empty;
                            objProfile.EmpCode = objProfileResponse.PrInfoList[0].EmpCode != null ? objProfileResponse.PrInfoList[0].EmpCode : string.Empty;
                            objProfile.EmpName = objProfileResponse.PrInfoList[0].EmpName != null ? objProfileResponse.PrInfoList[0].EmpName : string.Empty;
                            objProfile.Grade = objProfileResponse.PrInfoList[0].Grade != null ? objProfileResponse.PrInfoList[0].Grade : string.Empty;
                            objProfile.HOD = objProfileResponse.PrInfoList[0].HOD != null ? objProfileResponse.PrInfoList[0].HOD : string.Empty;
                            objProfile.LocCd = objProfileResponse.PrInfoList[0].LocCd != null ? objProfileResponse.PrInfoList[0].LocCd : string.Empty;
                            objProfile.ReportingTo = objProfileResponse.PrInfoList[0].ReportingTo != null ? objProfileResponse.PrInfoList[0].ReportingTo : string.Empty;
                            objProfile.Unit = objProfileResponse.PrInfoList[0].Unit != null ? objProfileResponse.PrInfoList[0].Unit : string.Empty;
                            objProfile.Photo = objProfileResponse.PrInfoList[0].Photo != null ? objProfileResponse.PrInfoList[0].Photo : null;
                            objProfile.Join_Dt = objProfileResponse.PrInfoList[0].Join_Dt != null ? objProfileResponse.PrInfoList[0].Join_Dt : string.Empty;
                            objProfile.RoleID = objProfileResponse.PrInfoList[0].RoleID;
                            objProfile.StateCd = objProfileResponse.PrInfoList[0].StateCd != null ? objProfileResponse.PrInfoList[0].StateCd : null;
                            objProfile.StateName = objProfileResponse.PrInfoList[0].StateName != null ? objProfileResponse.PrInfoList[0].StateName : null;
                            objProfile.CountryCd = objProfileResponse.PrInfoList[0].CountryCd != null ? objProfileResponse.PrInfoList[0].CountryCd : null;
                            objProfile.CountryName = objProfileResponse.PrInfoList[0].CountryName != null ? objProfileResponse.PrInfoList[0].CountryName : null;
                            objProfile.DeviceId = App.DeviceId;
                            objProfile.NewDeviceId = "Y";
                            objProfile.LeaveType = objProfileResponse.PrInfoList[0].LeaveType != null ? objProfileResponse.PrInfoList[0].LeaveType : null;
                            objProfile.LeaveBalance = objProfileResponse.PrInfoList[0].LeaveBalance != null ? objProfileResponse.PrInfoList[0].LeaveBalance : null;
                        };
                        // App.MyEmployeeId changes before the split below, so it is already
                        // updated even if the split throws and the rest is skipped.
                        App.MyEmployeeId = objProfile.EmpCode;

                        // Unlike the copies above, a null LeaveType or LeaveBalance is not
                        // tolerated here: Split throws, and the catch skips the balances, the
                        // remaining App fields and the save.
                        List<string> LeaveType = objProfileResponse.PrInfoList[0].LeaveType.Split(',').ToList();
                        List<string> LeaveBalance = objProfileResponse.PrInfoList[0].LeaveBalance.Split(',').ToList();
                        var obj = LeaveType.Zip(LeaveBalance, (s, i) => new { LeaveType = s, LeaveBalance = i }).ToList();
                        // Only seven codes are recognised, and any other code is ignored. A code
                        // listed twice keeps its last balance. A code that is absent leaves the
                        // earlier App balance in place, with no "0.00" default as in
                        // CallWebServiceForUserProfileCheck.
                        for (int i = 0; i < obj.Count; i++)
                        {
                            if (obj[i].LeaveType == "COFF")
                            {
                                App.COFFBalance = obj[i].LeaveBalance;
                            }
                            else if (obj[i].LeaveType == "GL")
                            {
                                App.GLBalance = obj[i].LeaveBalance;
                            }
                            else if (obj[i].LeaveType == "PATL")
                            {
                                App.PATLBalance = obj[i].LeaveBalance;
                            }
                            else if (obj[i].LeaveType == "PDL")
                            {
                                App.PDLBalance = obj[i].LeaveBalance;
                            }
                            else if (obj[i].LeaveType == "PL")
                            {
                                App.PLBalance = obj[i].LeaveBalance;
                            }
                            else if (obj[i].LeaveType == "CL")
                            {
                                App.CLBalance = obj[i].LeaveBalance;
                            }
                            else if (obj[i].LeaveType == "SL")
                            {
                                App.SLBalance = obj[i].LeaveBalance;
                            }
                        }
                        App.Designation = objProfile.Designation;
                        App.Join_Dt = objProfile.Join_Dt;
                        App.Role_Id = objProfileResponse.PrInfoList[0].RoleID;
                        // The saved profile carries the current device id and NewDeviceId "Y", as
                        // in CallWebServiceForUserProfileCheck.
                        App.repoStorage.Save(objProfile);
                    }
                    else if (objProfileResponse.Flag == false)
                    {
                        await DisplayAlert(AppResources.LMessage, objProfileResponse.Message, AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

    }
}
