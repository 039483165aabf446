/*
 * Runs the leave, miss-punch, on-duty and late/early parts of the application form page. Most
 * methods either build a query URL or a JSON body from the page's date and picker controls, call
 * the shared web-service helper, and write the reply back into labels and page fields such as
 * ApplyLeave, AvailableLeave and ODApplyLeave. A null reply brings up a server-error alert, and a
 * reply whose Flag is false shows its Message or zeroes the fields. The on-duty day count is
 * worked out again on every date or session change once InitializationOD has wired the handlers,
 * and the on-duty submit sends the label that those handlers fill in. The favorite toolbar item
 * takes its starting icon from the favorite repository's StatusMessage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

using Newtonsoft.Json;

using System.Net.Http;
using System.Runtime.Serialization.Json;

using HRMS.ServiceClasses;
// using HRMS.ModalClasses;
// using HRMS.WebSrvices;
using HRMS.CommonClass;

using Rg.Plugins.Popup.Services;
using HRMS.View.MenuMaster;
// using HRMS.View.Modal;

namespace HRMS.View.Leave
{
    public partial class ApplicationForm : ContentPage
    {
        /// <summary>
        /// Asks the server for the available balance and applied-day count of the chosen leave type
        /// over the selected dates and sessions, then shows them. The current ApplyLeave is sent in
        /// the query and then replaced by the server's NoOfLeave.
        /// </summary>
        private async Task CallWebServiceForLeaveCalculate(string LeaveType)
        {
            try
            {
                    IndicatiorLeave.IsRunning = true;

                    // Sessions are sent as SelectedIndex + 1, so the first item is 1 and the
                    // second is 2. A picker with nothing selected (-1) sends 0.
                    string BalanceURL = ServiceURL.LeaveCalculation
                        + "?EmpCd=" + App.MyEmployeeId
                        + "&LeaveValue=" + LeaveType
                        + "&AppliedLeave=" + ApplyLeave.ToString()
                        + "&FromDate=" + App.GetDate(DatePickerLa_FromDate.Date)
                        + "&ToDate=" + App.GetDate(DatePickerLa_ToDate.Date)
                        + "&FromSession=" + (PckrLa_FromDay.SelectedIndex + 1).ToString()
                        + "&ToSession=" + (PckrLa_ToDay.SelectedIndex + 1).ToString();

                    var LeaveRootObject = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectLeaveBalance>(BalanceURL);

                    if (LeaveRootObject != null)
                    {
                        if (LeaveRootObject.Flag == true)
                        {
                            // LWP hides the available-balance block, and the stored AvailableLeave
                            // and ApplyLeave are left as they were.
                            if (LeaveType == "LWP")
                            {
                                stckLeaveAvailable.IsVisible = false;
                                stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;
                            }
                            else
                            {
                            // The balance block is shown only when App.pname is not "silver". Its
                            // layout options are set either way.
                            if (App.pname != "silver")
                            {
                                stckLeaveAvailable.IsVisible = true;
                            }
                                stckLeaveAvailable.HorizontalOptions = LayoutOptions.Start;
                                stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;

                                if (string.IsNullOrEmpty(LeaveRootObject.AvailableBalance.ToString()))
                                {
                                    txtboxLeaveAvailable.Text = "0";
                                    lblNoOfLeaveAppli.Text = "0";
                                }
                                else
                                {
                                    txtboxLeaveAvailable.Text = LeaveRootObject.AvailableBalance.ToString();
                                    lblNoOfLeaveAppli.Text = LeaveRootObject.NoOfLeave.ToString();
                                }

                                // These page fields are overwritten on every successful reply, so
                                // later checks read the server's figures and not the earlier local
                                // count.
                                AvailableLeave = LeaveRootObject.AvailableBalance;
                                ApplyLeave = LeaveRootObject.NoOfLeave;
                            }
                        }

                        else if (LeaveRootObject.Flag.Equals(false))
                        {
                        // When Flag is false the available box is reset to "0", but AvailableLeave
                        // and ApplyLeave keep their previous values.
                        if (App.pname != "silver")
                        {
                            stckLeaveAvailable.IsVisible = true;
                        }
                        stckLeaveAvailable.HorizontalOptions = LayoutOptions.Start;
                            stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;

                            txtboxLeaveAvailable.Text = "0";
                        txtNoOfCOFF.Text = "0";
                    }
                    }
                    else
                        await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);

                    // The indicator is cleared here only after the alert has been dismissed.
                    IndicatiorLeave.IsRunning = false;
               
            }
            catch (Exception ex)
            {
                if (ex != null)
                    Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// A variant of the leave calculation that calls a different endpoint. It sends no
        /// AppliedLeave value and reads AvlBlnc, LeaveApplied and MinLeave from the reply. MinLeave
        /// also decides whether session pickers can be used.
        /// </summary>
        private async Task CallWebServiceForLeaveCalculateBraleren(string LeaveType)
        {
            try
            {
                IndicatiorLeave.IsRunning = true;

                string BalanceURL = ServiceURL.BralerenLeaveCalculation
                    + "?EmpCd=" + App.MyEmployeeId + "&LeaveValue=" + LeaveType + "&FromDate=" + App.GetDate(DatePickerLa_FromDate.Date) + "&ToDate=" + App.GetDate(DatePickerLa_ToDate.Date) + "&FromSession=" + (PckrLa_FromDay.SelectedIndex + 1).ToString() + "&ToSession=" + (PckrLa_ToDay.SelectedIndex + 1).ToString();

                var LeaveRootObject = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectBralerenLeaveBalance>(BalanceURL);

                IndicatiorLeave.IsRunning = false;

                if (LeaveRootObject != null)
                {
                    IndicatiorLeave.IsRunning = true;
                    if (LeaveRootObject.Flag == true)
                    {
                        // For LWP only the applied-day count is shown and stored. Both session
                        // pickers stay enabled.
                        if (LeaveType == "LWP")
                        {
                            stckLeaveAvailable.IsVisible = false;
                            stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;
                            lblNoOfLeaveAppli.Text = LeaveRootObject.LeaveApplied.ToString();

                            ApplyLeave = LeaveRootObject.LeaveApplied;
                            PckrLa_FromDay.IsEnabled = true;
                            PckrLa_ToDay.IsEnabled = true;


                            // With no leave type selected, the reply is discarded and every figure
                            // is reset to zero, so a stale calculation can't stay on screen.
                            if (pckrLeave.SelectedIndex == -1)
                            {
                            if (App.pname != "silver")
                            {
                                stckLeaveAvailable.IsVisible = true;
                            }
                            stckLeaveAvailable.HorizontalOptions = LayoutOptions.Start;
                                stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;

                                ApplyLeave = 0.0f;
                                AvailableLeave = 0.0f;
                                txtboxLeaveAvailable.Text = "0";
                                lblNoOfLeaveAppli.Text = "0";
                            }
                        }
                        else
                        {
                        if (App.pname != "silver")
                        {
                            stckLeaveAvailable.IsVisible = true;
                        }
                        stckLeaveAvailable.HorizontalOptions = LayoutOptions.Start;
                            stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;

                            if (string.IsNullOrEmpty(LeaveRootObject.AvlBlnc.ToString()))
                            {
                                txtboxLeaveAvailable.Text = "0";
                                lblNoOfLeaveAppli.Text = "0";
                            }
                            else
                            {
                                txtboxLeaveAvailable.Text = LeaveRootObject.AvlBlnc.ToString();
                                lblNoOfLeaveAppli.Text = LeaveRootObject.LeaveApplied.ToString();
                            }

                            // Both page fields are set from the reply before the -1 selection
                            // check below, which may then set them to zero.
                            AvailableLeave = LeaveRootObject.AvlBlnc;
                            ApplyLeave = LeaveRootObject.LeaveApplied;


                            // Half-day sessions can be picked only when MinLeave is "0.5", "0.50"
                            // or empty. Any other value, such as "1", disables both session
                            // pickers, and the server's session default is used.
                            if (LeaveRootObject.MinLeave == "0.5" || LeaveRootObject.MinLeave == "0.50" || LeaveRootObject.MinLeave == "")
                            {
                                PckrLa_FromDay.IsEnabled = true;
                                PckrLa_ToDay.IsEnabled = true;
                            }
                            else
                            {
                                PckrLa_FromDay.IsEnabled = false;
                                PckrLa_ToDay.IsEnabled = false;
                            }

                            if (pckrLeave.SelectedIndex == -1)
                            {
                                ApplyLeave = 0.0f;
                                AvailableLeave = 0.0f;
                                txtboxLeaveAvailable.Text = "0";
                                lblNoOfLeaveAppli.Text = "0";
                            }
                        }
                    }
                    else if (LeaveRootObject.Flag.Equals(false))
                    {
                    // When the reply's Flag is false, both displayed values become "0", but
                    // AvailableLeave and ApplyLeave are not changed.
                    if (App.pname != "silver")
                    {
                        stckLeaveAvailable.IsVisible = true;
                    }
                    stckLeaveAvailable.HorizontalOptions = LayoutOptions.Start;
                        stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;

                        txtboxLeaveAvailable.Text = "0";
                    lblNoOfLeaveAppli.Text = "0";
                }
                    IndicatiorLeave.IsRunning = false;
                }

                else
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);

                IndicatiorLeave.IsRunning = false;
            }

            catch (Exception ex)
            {
                if (ex != null)
                    Console.WriteLine(ex.Message);

                IndicatiorLeave.IsRunning = false;
            }
        }

        /// <summary>
        /// Fills DicLeaveType with a "Select Leave Type" placeholder under an empty key, followed
        /// by each leave type the server returns for this employee.
        /// </summary>
        private async Task CallWebServiceForLeaveType()
        {
            try
            {
                IndicatiorLeave.IsRunning = true;

                string Url = ServiceURL.LeaveType + "?EmpCd=" + App.MyEmployeeId;

                var LeaveType = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectLeaveType>(Url);

                if (LeaveType != null)
                {
                    if (LeaveType.Flag == true)
                    {
                        // The placeholder is added before the loop so that it comes first when the
                        // entries are listed in order.
                        DicLeaveType.Add("", "Select Leave Type");

                        foreach (ServiceClasses.ServiceClasses.LstListComboData data in LeaveType.lstListComboData)
                        {
                            // Server entries whose text contains "Select" are skipped, so only the
                            // placeholder added above prompts for a choice.
                            if(!data.Text.Contains("Select"))
                            DicLeaveType.Add(data.Value, data.Text);
                        }
                    }
                    else
                    {
                        // An empty server message is replaced by a fixed "record not found" text,
                        // so the alert is never blank.
                        if (string.IsNullOrEmpty(LeaveType.Message))

                          await  DisplayAlert(AppResource.AppResources.LMessage, "Please try again leave record not found.", AppResource.AppResources.LOK);
                        else
                          await DisplayAlert(AppResource.AppResources.LMessage, LeaveType.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);

                IndicatiorLeave.IsRunning = false;
            }

            catch (Exception ex)
            {
                if (ex != null)
                    Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Fills the miss-punch and late/early pickers only if they are empty, so calling this
        /// again doesn't duplicate items. The selections are reset to the first item and the titles
        /// set on every call.
        /// </summary>
        public void InitializationMissPunch()
        {

            if (PckrAppType_LateEarly.Items.Count <= 0)
            {
                PckrAppType_LateEarly.Items.Add("All");
                PckrAppType_LateEarly.Items.Add("Early Going");
                PckrAppType_LateEarly.Items.Add("Late Coming");
            }

            if (PckrAppType_INOUT.Items.Count <= 0)
            {
                // The order matters: CallWebServiceMissPunchForms maps index 0 to "IT" and any
                // other index to "OT".
                PckrAppType_INOUT.Items.Add("In Time");
                PckrAppType_INOUT.Items.Add("Out Time");
            }

            PckrAppType_LateEarly.SelectedIndex = 0;
            PckrAppType_INOUT.SelectedIndex = 0;

            PckrAppType_INOUT.Title = "Application For";
            PckrAppType_LateEarly.Title = "Late/Early";
            PckrStatusType.Title = "Application Type";
        }
        /// <summary>
        /// Posts a miss-punch request as JSON for the chosen attendance date and time. On success
        /// it shows a toast and clears the form. On a Flag of false it shows the server message and
        /// keeps the user's input.
        /// </summary>
        public async Task CallWebServiceMissPunchForms()
        {
            try
            {
                IndicatiorLeave.IsRunning = true;

                // AppDt is today's date. AttnDt comes from the date picker. InOutTime is the
                // TimeSpan written as two-digit hours and minutes, so 9:05 becomes "09:05".
                ServiceClasses.ServiceClasses.MissPunchApplicationFormClass mSubmitFormRo1 = new ServiceClasses.ServiceClasses.MissPunchApplicationFormClass
                {
                    EmpCd = App.MyEmployeeId,
                    AppDt = App.GetDate(DateTime.Now),
                    AttnDt = App.GetDate(DatePickerAttendanceDate.Date),
                    AppFor = PckrAppType_INOUT.SelectedIndex == 0 ? "IT" : "OT",
                    InOutTime = TimePckr.Time.ToString(@"hh\:mm"),
                    Reason = txtboxMissPunchReason.Text.Trim(),
                };
                var Jsonmisspunch = JsonConvert.SerializeObject(mSubmitFormRo1);


                var MissPunchFormHttpContentResponse = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.MissPunchFormRootObject>(ServiceURL.MissingPunchForm, Jsonmisspunch);
                if (MissPunchFormHttpContentResponse != null)
                {
                    if (MissPunchFormHttpContentResponse.Flag == true)
                    {
                        HelperToast.LongMessage(MissPunchFormHttpContentResponse.Message);
                        // The form is cleared only on success, so a rejected request can be
                        // corrected and sent again.
                        clearMisspunchContent();
                    }
                    else
                        await DisplayAlert(AppResource.AppResources.LMessage, MissPunchFormHttpContentResponse.Message, AppResource.AppResources.LOK);
                }
                else
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);

                IndicatiorLeave.IsRunning = false;
            }
            catch (Exception ex)
            {
                if (ex != null)
                    Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Loads the Halves keys into both on-duty session pickers, once, and chooses index 0 for
        /// the from-session and index 1 for the to-session, which gives a full-day range.
        /// </summary>
        public void InitializationOD()
        {
            if (PckrOD_FromDay.Items.Count <= 0)
            {

                foreach (string key in Halves.Keys)
                {
                    PckrOD_FromDay.Items.Add(key);
                    PckrOD_ToDay.Items.Add(key);
                }
            }
            // These default selections are set before the handlers below are attached, so they
            // don't start a recalculation. lblNumberOfDays therefore isn't updated until a date or
            // session changes.
            PckrOD_FromDay.SelectedIndex = 0;
            PckrOD_ToDay.SelectedIndex = 1;

            // The handlers are attached on every call to this method.
            PckrOD_ToDay.SelectedIndexChanged += PckrOD_ToDay_SelectedIndexChanged;
            PckrOD_FromDay.SelectedIndexChanged += PckrOD_FromDay_SelectedIndexChanged;
            DatePickerOD_ToDate.DateSelected += DatePickerOD_ToDate_DateSelected;
            DatePickerOD_FromDate.DateSelected += DatePickerOD_FromDate_DateSelected;
        }
        /// <summary>
        /// Works out ODApplyLeave as the whole days between the two dates plus a half-day
        /// adjustment chosen by the two session indexes. With the dates three days apart (TotalDays
        /// 2): sessions 0→1 give 3, 0→0 give 2.5, 1→1 give 2.5 and 1→0 give 2. On a single day, 0→1
        /// gives 1 and 1→0 gives 0.
        /// </summary>
        public void GetOD_Leave()
        {

            // If the from-date is later than the to-date, nothing is computed, and ODApplyLeave
            // keeps whatever it held before.
            if (DatePickerOD_FromDate.Date <= DatePickerOD_ToDate.Date)
            {
                if (PckrOD_FromDay.SelectedIndex == 0)
                {
                    if (PckrOD_ToDay.SelectedIndex == 0)
                    {
                        ODApplyLeave = (float)(DatePickerOD_ToDate.Date - DatePickerOD_FromDate.Date).TotalDays + (float)0.5;
                        // A change notice is raised for "Leave_Apply" after each assignment so
                        // that bound views can refresh.
                        OnPropertyChanged("Leave_Apply");
                    }
                    else if (PckrOD_ToDay.SelectedIndex == 1)
                    {
                        ODApplyLeave = (float)(DatePickerOD_ToDate.Date - DatePickerOD_FromDate.Date).TotalDays + (float)1;
                        OnPropertyChanged("Leave_Apply");
                    }
                }
                else if (PckrOD_FromDay.SelectedIndex == 1)
                {
                    if (PckrOD_ToDay.SelectedIndex == 0)
                    {
                        ODApplyLeave = (float)(DatePickerOD_ToDate.Date - DatePickerOD_FromDate.Date).TotalDays;
                        OnPropertyChanged("Leave_Apply");
                    }
                    else if (PckrOD_ToDay.SelectedIndex == 1)
                    {
                        ODApplyLeave = (float)(DatePickerOD_ToDate.Date - DatePickerOD_FromDate.Date).TotalDays + (float)0.5;
                        OnPropertyChanged("Leave_Apply");
                    }
                }
            }


        }
        /// <summary>
        /// Each of the four on-duty handlers recomputes the count and copies it into
        /// lblNumberOfDays, which is the value the on-duty submit sends.
        /// </summary>
        private void DatePickerOD_FromDate_DateSelected(object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            GetOD_Leave();
            lblNumberOfDays.Text = ODApplyLeave.ToString();

        }

        private void DatePickerOD_ToDate_DateSelected(object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            GetOD_Leave();
            lblNumberOfDays.Text = ODApplyLeave.ToString();

        }

        private void PckrOD_FromDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetOD_Leave();
            lblNumberOfDays.Text = ODApplyLeave.ToString();

        }

        private void PckrOD_ToDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetOD_Leave();
            lblNumberOfDays.Text = ODApplyLeave.ToString();

        }
        /// <summary>
        /// Posts an on-duty request as JSON. The day count is read from lblNumberOfDays.Text, not
        /// from ODApplyLeave, so the label must already be up to date before this is called.
        /// </summary>
        public async Task CallWebServiceForODForms()
        {
            try
            {
                IndicatiorLeave.IsRunning = true;

                ServiceClasses.ServiceClasses.ODApplicationFormClass mSubmitFormRo1 = new ServiceClasses.ServiceClasses.ODApplicationFormClass
                {
                    EmpCd = App.MyEmployeeId,
                    AppDt = App.GetDate(DateTime.Now),
                    AppFromDt = App.GetDate(DatePickerOD_FromDate.Date),
                    AppToDt = App.GetDate(DatePickerOD_ToDate.Date),
                    FromSession = (PckrOD_FromDay.SelectedIndex + 1).ToString(),
                    ToSession = (PckrOD_ToDay.SelectedIndex + 1).ToString(),
                    NoOfDays = lblNumberOfDays.Text,
                    ReasonTxt = EditorOD_Reasonbox.Text.Trim(),
                    PlaceNm = EntryPlaceName.Text.Trim(),
                };
                var JsonODForms = JsonConvert.SerializeObject(mSubmitFormRo1);

                var ODFormHttpContentResponse = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectODApplicationForm>(ServiceURL.OnDutyApplicationForm, JsonODForms);
                if (ODFormHttpContentResponse != null)
                {
                    if (ODFormHttpContentResponse.Flag == true)
                    {
                        HelperToast.LongMessage(ODFormHttpContentResponse.Message);
                        // The form is reset only after a successful reply. A rejection leaves the
                        // entries in place and shows the server message.
                        ClearODContent();
                    }
                    else
                        await DisplayAlert(AppResource.AppResources.LMessage, ODFormHttpContentResponse.Message, AppResource.AppResources.LOK);
                }
                else
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                IndicatiorLeave.IsRunning = false;
                
            }
            catch (Exception ex)
            {
                if (ex != null)
                    Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Fetches attendance records for the date range and the applied-for status. If the server
        /// returns any, it opens an LCEGList page with the list. Otherwise it sets responseflag to
        /// false and shows the server message.
        /// </summary>
        private async Task GetData(string fromdate, string todate, string status)
        {
            try
            {
                IndicatiorLeave.IsRunning = true;
                 string GETMrkAttnDetailsURL = ServiceURL.GetAttendanceData
                    + "?EmpCd=" + App.MyEmployeeId + "&FromDate=" + fromdate + "&ToDate=" + todate + "&AppliedFor=" + status;

                var Responseroot = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.LateEarlyRootObject>(GETMrkAttnDetailsURL);

                if (Responseroot != null)
                {
                    if (Responseroot.Flag)
                    {

                        // The indicator is cleared only after PushAsync finishes, while this page
                        // is still the one running the code.
                        await Navigation.PushAsync(new LCEGList(Responseroot.LstAttendanceDataDtl));
                    }
                    else if (Responseroot.Flag.Equals(false))
                    {
                        responseflag = false;
                        await DisplayAlert(AppResource.AppResources.LMessage, Responseroot.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }

                IndicatiorLeave.IsRunning = false;
            }
            catch (Exception ex)
            {
                if (ex != null)
                    Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// If pages are stacked above the root, this returns false so the platform's normal back
        /// action pops the page. At the root it replaces the whole MainPage with a new MenuMaster
        /// and returns true to consume the back press.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count > 1)
            {
                return false;
            }

            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");

            return true;
        }


        /// <summary>
        /// Adds the favorite toolbar item, sets its first icon from the repository check, and
        /// toggles between adding and removing this page on each tap.
        /// </summary>
        private void AddFavoriteImage()
        {
            // isExists is cleared before CheckFavorite so that the icon can't come from a value
            // left over by an earlier check.
            isExists = "";
            CheckFavorite();
            ToolbarItem tbi = null;
            // The constructor's action returns right away. The favorite work is done by the
            // Clicked handler attached below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
                return;
            }, ToolbarItemOrder.Default, 1);
            ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // To add the favorite menu    
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(Title + " removed from favorite.");
                }
            };
        }

        /// <summary>
        /// The repository StatusMessage value "1" means the page is already a favorite. Any other
        /// value, including the empty string set in AddFavoriteImage, shows the normal icon.
        /// </summary>
        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
                tbi.Icon = "favourite_hover.png";
            else
                tbi.Icon = "favourite_normal.png";
        }

        /// <summary>
        /// Saves the favorite under the page Title and employee id, using the ToString of the top
        /// page on the navigation stack as its page key. The repository's StatusMessage is kept in
        /// favoriteStatus afterwards.
        /// </summary>
        public void SetFavorite()
        {
            var currentPage = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, currentPage.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// Removes the favorite by Title and employee id only, without the page key used when it
        /// was saved.
        /// </summary>
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// Returns no value. The result is read from the repository's StatusMessage straight after
        /// the call, so nothing else should use the repository between the two lines.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
    }
}
