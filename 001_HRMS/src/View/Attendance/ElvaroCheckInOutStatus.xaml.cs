/*
 * Shows the current employee's check-in/check-out records for a date range picked on the page. A
 * tap on the search control, a pull-to-refresh, or scrolling to the last loaded row all call
 * CallWebserviceForAllLeaveStatus. When online, that method fetches one page from the web service;
 * when offline, it reads rows stored locally through LocationRepository. The fields index,
 * totalAllApplications, GlobalUrl and objDtl keep paging state between calls. A new search sets
 * index back to 1, and each later page is appended to objDtl. OnAppearing must run before an
 * offline load, because it creates the repository.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using HRMS.TableRepository;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.AppResource;
namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElvaroCheckInOutStatus : ContentPage
    {
        /// <summary>
        /// One-based page number sent as the index query parameter; new searches reset it to 1 and
        /// Loadmorelist raises it.
        /// </summary>
        int index = 1;
        /// <summary>
        /// Record count reported by the server, used by Loadmorelist with a page size of 10 to work
        /// out the page count.
        /// </summary>
        int totalAllApplications;
        LocationRepository repoLocationRepository;
        /// <summary>
        /// URL of the first page; later pages reuse it, so they keep the dates of that first
        /// request even if the pickers change afterwards.
        /// </summary>
        private string GlobalUrl = string.Empty;

        /// <summary>
        /// Online rows gathered across pages and bound to the list.
        /// </summary>
        ObservableCollection<LstODCheckIODtl> objDtl;

        public ElvaroCheckInOutStatus()
        {
            InitializeComponent();
            // Both pickers show day/month/year and cannot go past the time the page was built.
            DPickerFrom.Format = "dd/MM/yyyy";
            DPickerTo.Format = "dd/MM/yyyy";
            DPickerFrom.MaximumDate = DateTime.Now;
            DPickerTo.MaximumDate = DateTime.Now;
        }

        protected override void OnAppearing()
        {
            // Opened each time the page appears; the offline branch depends on it.
            repoLocationRepository = new LocationRepository(App._dbpath);
        }
        async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                Indicatior.IsRunning = true;
                if (App.CheckInternetConnection())
                {
                    string getLeaveStatusUrl = String.Empty;
                    var fromDate = App.GetDate(DPickerFrom.Date);
                    var tillDate = App.GetDate(DPickerTo.Date);
                    getLeaveStatusUrl = ServiceURL.GetCheckiodata + "EmpCd=" + App.MyEmployeeId +
                                                "&FromDate=" + fromDate + "" +
                                                "&ToDate=" + tillDate +
                                                "&index=" + index.ToString();

                    RootObjectLstODCheckIODtl objDetails;
                    // For later pages only the query text from the first "index" onward is
                    // replaced, e.g. "...&index=1" becomes "...&index=3" when index is 3.
                    if (index == 1 || GlobalUrl == string.Empty)
                        GlobalUrl = getLeaveStatusUrl;
                    else
                    {
                        int ind = GlobalUrl.IndexOf("index");
                        GlobalUrl = GlobalUrl.Substring(0, ind) + "index=" + index.ToString();
                    }
                    // Page 1 uses the freshly built URL with the current picker dates.
                    if (index == 1)
                        objDetails = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(getLeaveStatusUrl);
                    else
                        objDetails = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(GlobalUrl);

                    if (objDetails != null)
                    {
                        if (objDetails.Flag == true)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;

                            totalAllApplications = Convert.ToInt32(objDetails.TotalCount);
                            // Page 1 starts a new collection, so a new search replaces earlier
                            // rows while later pages append to it.
                            if (objDtl == null || index == 1)
                                objDtl = new ObservableCollection<LstODCheckIODtl>();
                            foreach (var obj in objDetails.LstODCheckIODtl)
                            {
                                objDtl.Add(obj);
                            }
                            // Reassigned after each page so the list shows the combined rows.
                            lstApplication.ItemsSource = objDtl;
                        }
                        else if (objDetails.Flag == false)
                        {
                            // A false Flag from the server hides the list area and shows the
                            // no-record view.
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        // A null response counts as a server failure and alerts the user.
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                        return;
                    }
                }
                else
                {
                    // Offline, local check-in/out rows are shown in one go, without paging, and
                    // objDtl is left untouched.
                    List<tbl_CheckInOut> res = new List<tbl_CheckInOut>();
                    res = repoLocationRepository.GetData_CheckInout();
                    if (res != null)
                    {
                        if (res.Count > 0)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            lstApplication.ItemsSource = res;
                        }
                        else
                        {
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                        }
                    }
                    else
                    {
                        NoRecordFound.IsVisible = false;
                        lstApplication.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console; the finally block still stops the busy
                // indicator.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                Indicatior.IsRunning = false;
            }
        }

        private async void LstPulled(object sender, EventArgs e)
        {
            // Pull-to-refresh stays off until the reload finishes, so a second pull cannot start
            // an overlapping load.
            lstApplication.IsPullToRefreshEnabled = false;
            index = 1;
            if (App.CheckInternetConnection())
            {
               
                Indicatior.IsRunning = true;
                await CallWebserviceForAllLeaveStatus();
                Indicatior.IsRunning = false;
            }
            else
            {
                HelperToast.ShortMessage(AppResources.LInternetConnection);
            }
            lstApplication.IsRefreshing = false;
            lstApplication.IsPullToRefreshEnabled = true;
        }
        async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalAllApplications != 0)
                {
                    // Pages of 10 rows, rounded up: e.g. 25 records gives Math.Ceiling(2.5) = 3
                    // pages.
                    var totalpages = Math.Ceiling((decimal)totalAllApplications / (decimal)10);
                    // A load happens only when the visible item is the last row of objDtl and the
                    // next index is still within the page count; with 3 pages and index 3, index
                    // becomes 4 and nothing is fetched.
                    if ((decimal)index <= totalpages)
                        if (objDtl != null && e.Item != null && e.Item == objDtl[objDtl.Count - 1])
                        {
                            index = index + 1;
                            if ((decimal)index <= totalpages)
                            {
                                if (App.CheckInternetConnection())
                                {
                                    Indicatior.IsRunning = true;
                                    await CallWebserviceForAllLeaveStatus();
                                    Indicatior.IsRunning = false;
                                }
                                else
                                {
                                    // Offline, the page number is rolled back, so the next scroll
                                    // to the end retries the same page.
                                    index = index - 1;
                                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                                }
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                    Console.WriteLine(ex.Message);
                }
            }
        }

        async void Handle_Tapped(object sender, System.EventArgs e)
        {
            try
            {
                // A start date later than the end date stops the search with a message.
                if (DPickerFrom.Date > DPickerTo.Date)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.LChkinOutDtCompare, AppResources.LOK);
                    return;
                }
                else
                {
                    // A new search always begins at page 1, which also resets the collection of
                    // rows.
                    index = 1;
                    await CallWebserviceForAllLeaveStatus();
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
