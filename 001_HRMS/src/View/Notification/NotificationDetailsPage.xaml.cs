/*
 * Shows the detail rows behind one HRMS approval notification, for the one application type the
 * notification names. The constructor takes the count and type from the notification and sets the
 * page title. Each time the page appears, and only if there is an internet connection, it fetches
 * the rows from the web service. It then copies the fields that type needs into new row objects
 * and binds them to that type's list. SetVisibility runs after the fetch and reads the isListShown
 * flag the fetch leaves behind: it shows either that one list or the no-record panel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.ServiceClasses;
using HRMS.AppResource;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
        /// <summary>
        /// Becomes true after a successful fetch. Each fetch sets it back to false before it
        /// starts.
        /// </summary>
        bool isListShown;

        #region Type Of Application

        /// <summary>
        /// The switches compare these against leaveType.ToUpper(), so they must stay all upper case
        /// to match at all; the constructor compares them lower-cased instead.
        /// </summary>
        const string TypeLeave = "LEAVE";
        const string TypeCOFF = "COFF";
        const string TypeLCEG = "LATECOMEEARLYGOING";
        const string TypeOnDuty = "ONDUTY";
        const string TypeMissPunch = "MISSPUNCH";

        #endregion

        /// <summary>
        /// The parameterless constructor keeps these values, so a fetch from that page asks for the
        /// leave type, since "Leave".ToUpper() matches TypeLeave.
        /// </summary>
        string leaveCount = "13";
        string leaveType = "Leave";

        /// <summary>
        /// A new list is built on every successful fetch and then set as ItemsSource, so appearing
        /// again replaces the rows rather than adding to them.
        /// </summary>
        List<NotcDtl> lstObjNotificationList;
        /// <summary>
        /// Holds only the row being filled inside the fetch loop; after the loop it points at the
        /// last row added.
        /// </summary>
        NotcDtl objNotificationDtl;

        #region Constructor

        public NotificationDetailsPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
        }

        public NotificationDetailsPage(AppMsgDtl objNotification)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");

            // Starts the spinner before the page is shown; OnAppearing stops it only on the path
            // where a connection exists.
            actIndicator2.IsRunning = true;

            // AppCount is passed through unchanged as the LeaveCount query value in the fetch.
            leaveCount = objNotification.AppCount;            
            // Removing spaces lets a multi-word title match the single-word constants, for example
            // "On Duty" becomes "OnDuty", whose lower case equals that of TypeOnDuty.
            leaveType = objNotification.AppTypeTitle.ToString().Replace(" ", "");

            // Each comparison lower-cases both sides, so the match ignores case; types with no
            // branch here, such as leave or COFF, fall to the else and get their own title.
            if (leaveType.ToLower() == TypeLCEG.ToLower())
            {// Late Coming Early Going Type
                this.Title = "Late Coming Early Going Application";
            }
            else if (leaveType.ToLower() == TypeOnDuty.ToLower())
            {// On Duty Type
                this.Title = "On Duty Application";
            }
            else if (leaveType.ToLower() == TypeMissPunch.ToLower())
            {
                this.Title = "Miss Punch Application";
            }
            else
            {
                // The original AppTypeTitle is used here, spaces kept, not the trimmed leaveType.
                this.Title = objNotification.AppTypeTitle + " Application";
            }
        }

        #endregion

        #region Override Function Of ContentPage

        #region OnApppearing

        /// <summary>
        /// This is async void, so callers do not wait on it, and it runs on every appearance,
        /// fetching again each time. The order matters: SetVisibility reads isListShown, which the
        /// awaited fetch sets.
        /// </summary>
        protected async override void OnAppearing()
        {
            if (App.CheckInternetConnection() == true)
            {
                actIndicator2.IsRunning = true;

                await CallWebServiceForNotificationDetails();

                // Runs even when the fetch failed or returned no rows; in those cases isListShown
                // is false, so the no-record panel is left showing.
                SetVisibility(leaveType);

                actIndicator2.IsRunning = false;
            }
            else
            {
                // With no connection nothing is fetched and no visibility is changed.
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
            }
        }

        #endregion

        #endregion

        #region Web Service Function

        #region Get Notification Details

        /// <summary>
        /// Builds the row list for the current leaveType and binds it to that type's ListView. It
        /// reports success only through isListShown, which becomes true once the rows are bound.
        /// </summary>
        private async Task CallWebServiceForNotificationDetails()
        {
            // Reset first, so a fetch that throws, returns null or returns Flag false never leaves
            // a stale true from an earlier appearance.
            isListShown = false;
            try
            {
                // The query string is built by plain concatenation: employee code, count and type
                // in that order after the base URL, with no encoding of the values.
                RootObject_NotificationDetail objDetaillInfo = await GetResponseFromWebService.GetResponse<RootObject_NotificationDetail>(ServiceURL.GetNotificationDetails + "EmpCd=" + App.MyEmployeeId + "&LeaveCount=" + leaveCount + "&AprvType=" + leaveType + "");

                if (objDetaillInfo != null)
                {
                    if (objDetaillInfo.Flag == true)
                    {
                        lstObjNotificationList = new List<NotcDtl>();

                        // Each row's TapId is its index in the response, so the first row gets 0,
                        // the second 1, and so on.
                        for (int cnt = 0; cnt < objDetaillInfo.NotcDtl.Count; cnt++)
                        {
                            objNotificationDtl = new NotcDtl
                            {
                                TapId = cnt,

                                AppNo = objDetaillInfo.NotcDtl[cnt].AppNo,
                                AppType = objDetaillInfo.NotcDtl[cnt].AppType,
                                TypeName = objDetaillInfo.NotcDtl[cnt].TypeName,

                                EmpCd = objDetaillInfo.NotcDtl[cnt].EmpCd,
                                Emp_Nm = objDetaillInfo.NotcDtl[cnt].Emp_Nm,

                                FromDt = objDetaillInfo.NotcDtl[cnt].FromDt,
                                ToDt = objDetaillInfo.NotcDtl[cnt].ToDt,

                                Reason = objDetaillInfo.NotcDtl[cnt].Reason,
                                AttnDt = objDetaillInfo.NotcDtl[cnt].AttnDt
                            };

                            //SetSpecific Details As per Type
                            switch (leaveType.ToUpper())
                            {
                                case TypeLeave:
                                    {
                                        objNotificationDtl.NoOfLeave = objDetaillInfo.NotcDtl[cnt].NoOfLeave;

                                        break;
                                    }
                                case TypeCOFF:
                                    {
                                        objNotificationDtl.TotalOTHrs = objDetaillInfo.NotcDtl[cnt].TotalOTHrs;
                                        objNotificationDtl.NoOfCOff = objDetaillInfo.NotcDtl[cnt].NoOfCOff;

                                        break;
                                    }
                                case TypeOnDuty:
                                    {
                                        objNotificationDtl.NoofDays = objDetaillInfo.NotcDtl[cnt].NoofDays;

                                        break;
                                    }
                                case TypeMissPunch:
                                    {
                                        objNotificationDtl.InOutTime = objDetaillInfo.NotcDtl[cnt].InOutTime;

                                        break;
                                    }
                                // Late-coming/early-going rows use the same InOutTime field as
                                // miss-punch rows.
                                case TypeLCEG:
                                    {
                                        objNotificationDtl.InOutTime = objDetaillInfo.NotcDtl[cnt].InOutTime;                                        

                                        break;
                                    }
                            }

                            // Every row starts in the unselected state: the not-selected image, a
                            // grey outer background and a white inner one.
                            objNotificationDtl.CheckSelect = AppResources.ImgNotificationSelectionFalse;

                            objNotificationDtl.BgMainStackColor = Color.FromHex("#DDDDDD");
                            objNotificationDtl.BgColor = Color.FromHex("#FFFFFF");

                            lstObjNotificationList.Add(objNotificationDtl);
                        }

                        // Only the list for the current type gets rows; the other four keep
                        // whatever ItemsSource they had.
                        switch (leaveType.ToUpper())
                        {
                            case TypeLeave:
                                {
                                    lstLeaveNotificationDetails.ItemsSource = lstObjNotificationList;
                                    break;
                                }
                            case TypeCOFF:
                                {
                                    lstCOFFNotificationDetails.ItemsSource = lstObjNotificationList;
                                    break;
                                }
                            case TypeOnDuty:
                                {
                                    lstODNotificationDetails.ItemsSource = lstObjNotificationList;
                                    break;
                                }
                            case TypeMissPunch:
                                {
                                    lstMissPunchNotificationDetails.ItemsSource = lstObjNotificationList;
                                    break;
                                }
                            case TypeLCEG:
                                {
                                    lstLCEGNotificationDetails.ItemsSource = lstObjNotificationList;
                                    break;
                                }                           
                        }

                        // Set even if the response held zero rows or the type matched no list;
                        // SetVisibility then hides the no-record panel and shows a list that may
                        // be empty, or none at all.
                        isListShown = true;
                    }
                    else if (objDetaillInfo.Flag == false)
                    {
                        // Shows the no-record panel at once; SetVisibility later reaches the same
                        // state through Clear.
                        lstLeaveNotificationDetails.IsVisible = false;
                        lstLCEGNotificationDetails.IsVisible = false;
                        lstMissPunchNotificationDetails.IsVisible = false;
                        lstCOFFNotificationDetails.IsVisible = false;
                        lstODNotificationDetails.IsVisible = false;

                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    // A null response means no usable reply, which is different from Flag false,
                    // where the server reports no records.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions, including network failures, are only written to the console; the
                // user sees the no-record panel because isListShown stays false.
                System.Console.WriteLine(ex.Message);
            }
        }

        #endregion

        #endregion

        #region Functions

        #region Set Visibility

        /// <summary>
        /// Clear runs first, so at most one list is visible afterwards. The no-record panel is
        /// hidden only when the fetch succeeded, and a type that matches no case leaves every list
        /// hidden.
        /// </summary>
        public void SetVisibility(string type)
        {
            Clear();

            if (isListShown)
            {
                stkForNoRecordFound.IsVisible = false;

                switch (type.ToUpper())
                {
                    case TypeLeave:
                        {
                            lstLeaveNotificationDetails.IsVisible = true;
                            break;
                        }
                    case TypeLCEG:
                        {
                            lstLCEGNotificationDetails.IsVisible = true;
                            break;
                        }
                    case TypeMissPunch:
                        {
                            lstMissPunchNotificationDetails.IsVisible = true;
                            break;
                        }
                    case TypeCOFF:
                        {
                            lstCOFFNotificationDetails.IsVisible = true;
                            break;
                        }
                    case TypeOnDuty:
                        {
                            lstODNotificationDetails.IsVisible = true;
                            break;
                        }
                }
            }
        }

        #endregion

        #region Clear

        /// <summary>
        /// Resets the page to the no-data state: all five lists hidden and the no-record panel
        /// shown.
        /// </summary>
        public void Clear()
        {
            lstLeaveNotificationDetails.IsVisible = false;
            lstLCEGNotificationDetails.IsVisible = false;
            lstMissPunchNotificationDetails.IsVisible = false;
            lstCOFFNotificationDetails.IsVisible = false;
            lstODNotificationDetails.IsVisible = false;

            stkForNoRecordFound.IsVisible = true;
        }

        #endregion

        #endregion

        #region Events

        #region lstLeaveNotificationDetails_ItemSelected
        /// <summary>
        /// Setting SelectedItem to null raises ItemSelected again with a null item, and the early
        /// return handles that second call. Each tap is therefore absorbed without the row staying
        /// highlighted. The empty catch covers a sender that is not a ListView.
        /// </summary>
        private void lstLeaveNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem == null) return; // has been set to null, do not 'process' tapped event
                (sender as ListView).SelectedItem = null; // de-select the row
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region lstMissPunchNotificationDetails_ItemSelected
        /// <summary>
        /// Same tap-and-clear handling as the leave list, for the miss-punch list.
        /// </summary>
        private void lstMissPunchNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem == null) return; // has been set to null, do not 'process' tapped event
                (sender as ListView).SelectedItem = null; // de-select the row
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region lstCOFFNotificationDetails_ItemSelected
        /// <summary>
        /// Same tap-and-clear handling as the leave list, for the COFF list.
        /// </summary>
        private void lstCOFFNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem == null) return; // has been set to null, do not 'process' tapped event
                (sender as ListView).SelectedItem = null; // de-select the row
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region lstODNotificationDetails_ItemSelected
        /// <summary>
        /// Same tap-and-clear handling as the leave list, for the on-duty list.
        /// </summary>
        private void lstODNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem == null) return; // has been set to null, do not 'process' tapped event
                (sender as ListView).SelectedItem = null; // de-select the row
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region lstLCEGNotificationDetails_ItemSelected
        /// <summary>
        /// Same tap-and-clear handling as the leave list, for the late-coming/early-going list.
        /// </summary>
        private void lstLCEGNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem == null) return; // has been set to null, do not 'process' tapped event
                (sender as ListView).SelectedItem = null; // de-select the row
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #endregion       
    }
}
