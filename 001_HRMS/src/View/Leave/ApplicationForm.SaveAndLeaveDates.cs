/*
 * Handles saving, clearing and day-count calculation for the leave, on-duty (OD), compensatory-off
 * (COFF), miss-punch and late/early-punch forms of one page. Each Save handler disables its
 * button, checks the fields in a fixed order and stops at the first failure with an alert, and
 * only with a connection calls a web-service method that posts the form as JSON. A successful post
 * shows a toast and calls the matching clear method. Leave day counts are either computed locally
 * by Get_Leave or requested from the server, depending on App.pname. InitiallizationLeave fills
 * the leave pickers and attaches the handlers that keep the count current.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins;
using Plugin.Media;
// using HRMS.DATABASE;
// using HRMS.Popup;
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.Model;
using Newtonsoft.Json;
using HRMS.ServiceClasses;
using HRMS.Controls;

namespace HRMS.View.Leave
{
    public partial class ApplicationForm : ContentPage
    {
        /// <summary>
        /// Runs when the COFF from-date changes and asks the server for the COFF count and overtime
        /// hours for that date. clearCoffContent detaches this handler while it resets the date, so
        /// a reset does not start a lookup.
        /// </summary>
        async void DatePickerCoffFromDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                // The spinner covers only the awaited lookup and is stopped as soon as the call
                // returns.
                IndicatiorCoff.IsRunning = true;

                await CallWebServiceCOffAppDtlFromDateChange();

                IndicatiorCoff.IsRunning = false;
            }
            else
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
        }
        #region OD
        void CancelOD(object sender, EventArgs e)
        {
            // The button is disabled while the form is reset and then enabled again.
            // ClearODContent runs synchronously, so the button is off only for that short span.
            btnODcancel.IsEnabled = false;

            ClearODContent();

            btnODcancel.IsEnabled = true;
        }
        /// <summary>
        /// Resets every OD field to today's date with the default half-day choices. It then calls
        /// GetOD_Leave so the day label shows the count for the reset dates rather than the literal
        /// "0".
        /// </summary>
        public void ClearODContent()
        {
            EntryPlaceName.Text = "";
            DatePickerOD_FromDate.Date = DateTime.Now;
            DatePickerOD_ToDate.Date = DateTime.Now;
            // To-day index 1 with from-day index 0 is the full-day pairing, matching the default
            // that ClearLeaveContent uses for the leave form.
            PckrOD_ToDay.SelectedIndex = 1;
            PckrOD_FromDay.SelectedIndex = 0;

            // For this one App.pname value the half-day pickers are locked, so OD is always
            // applied with the default sessions.
            if (App.pname == "braleren")
            {
                PckrOD_ToDay.IsEnabled = false;
                PckrOD_FromDay.IsEnabled = false;
            }

            // This "0" is overwritten a few lines below by the value that GetOD_Leave computes.
            lblNumberOfDays.Text = "0";
            EditorOD_Reasonbox.Text = string.Empty;

            GetOD_Leave();

            lblNumberOfDays.Text = ODApplyLeave.ToString();
        }
        /// <summary>
        /// Validates the OD form and submits it through CallWebServiceForODForms. The button stays
        /// disabled for the whole validation and await, so a second tap cannot send the form twice.
        /// </summary>
        async void SaveOD(object sender, EventArgs e)
        {
            btnODsave.IsEnabled = false;

            // The checks run in this order and only the first failing one raises an alert. The
            // Trim calls assume the entry and editor texts are not null.
            if (string.IsNullOrEmpty(EntryPlaceName.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid Place Name.", AppResources.LOK);
            }
            else if ((DatePickerOD_ToDate.Date - DatePickerOD_FromDate.Date).Days < 0)
            {
                await DisplayAlert(AppResources.LMessage, "From date should be less than to date", AppResources.LOK);
            }
            else if (ODApplyLeave <= 0)
            {
                await DisplayAlert(AppResources.LMessage, "Please select Proper Dates", AppResources.LOK);
            }           
            else if (string.IsNullOrEmpty(EditorOD_Reasonbox.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid Reason", AppResources.LOK);
            }
            else if (ValidateText(EntryPlaceName.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "No Special Character in Place Name.", AppResources.LOK);
            }
            else if (ValidateText(EditorOD_Reasonbox.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "No Special Character in Reason.", AppResources.LOK);
            }
            else if (App.CheckInternetConnection())
            {
                IndicatiorOD.IsRunning = true;

                await CallWebServiceForODForms();
                
                IndicatiorOD.IsRunning = false;
            }
            else
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);

            // Reached after every branch, whether the form failed validation, had no connection or
            // was posted, so the button is always enabled again.
            btnODsave.IsEnabled = true;
        }
        #endregion
        #region Leave
        /// <summary>
        /// Validates the leave form and posts it with the leave code held in PickedLeaveType. The
        /// balance check comes last, so format errors are reported before an insufficient balance.
        /// </summary>
        async void SaveLeave(object sender, EventArgs e)
        {
            btnLeavesave.IsEnabled = false;

            // An index of -1 means no leave type is chosen, which is the state ClearLeaveContent
            // leaves the picker in.
            if (pckrLeave.SelectedIndex == -1)
            {
                await DisplayAlert(AppResources.LMessage, "Please select leave type.", AppResources.LOK);
            }
            else if ((DatePickerLa_ToDate.Date - DatePickerLa_FromDate.Date).Days < 0)
            {
                await DisplayAlert(AppResources.LMessage, "From date should be less than to date", AppResources.LOK);
            }
            else if (float.Parse(lblNoOfLeaveAppli.Text) <= 0)
            {
                await DisplayAlert(AppResources.LMessage, "Apply leave for more than zero days.", AppResources.LOK);
            }            
            else if (!string.IsNullOrEmpty(txtboxLa_ContactDetail.Text.Trim()) && txtboxLa_ContactDetail.Text.Trim().Length < 10)
            {
                await DisplayAlert(AppResources.LMessage, "Please enter min. 10 and max. 12 characters in Contact Detail.", AppResources.LOK);
            }            
            else if (string.IsNullOrEmpty(txtboxLa_Reason.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid reason", AppResources.LOK);
            }
            else if ((AvailableLeave >= ApplyLeave) || PickedLeaveType == "LWP")
            {
                if (App.CheckInternetConnection())
                {
                    IndicatiorLeave.IsRunning = true;

                    await CallWebServiceForLeaveForms(PickedLeaveType);
                    
                    IndicatiorLeave.IsRunning = false;
                }
                else
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
            else
            {
                await DisplayAlert(AppResources.LMessage, "You dont have enough leave available", AppResources.LOK);
            }

            btnLeavesave.IsEnabled = true;
        }
        /// <summary>
        /// Puts the leave form back to its start state: today for both dates, default sessions, no
        /// leave type and zero balances. It is also called from PckrLeave_SelectedIndexChanged when
        /// the chosen type maps to an empty code.
        /// </summary>
        public void ClearLeaveContent()
        {
            DatePickerLa_FromDate.Date = DateTime.Now;
            DatePickerLa_ToDate.Date = DateTime.Now;

            // For this App.pname both day pickers start at index 0, which is the same pairing
            // InitiallizationLeave sets up.
            if(App.pname=="elvaro")
                PckrLa_ToDay.SelectedIndex = 0;
            else
                PckrLa_ToDay.SelectedIndex = 1;

            PckrLa_FromDay.SelectedIndex = 0;

            if (pckrLeave.SelectedIndex != -1)
            {
                // The leave-type handler is detached while the selection is cleared to -1.
                // Otherwise that change would run the handler, which looks up the selected item
                // and may start a server calculation. It is attached again right after.
                pckrLeave.SelectedIndexChanged -= PckrLeave_SelectedIndexChanged;
                pckrLeave.SelectedIndex = -1;
                pckrLeave.SelectedIndexChanged += PckrLeave_SelectedIndexChanged;
            }

            txtboxLa_ContactDetail.Text = "";
            PickedLeaveType = "";
            ApplyLeave = 0;
            AvailableLeave = 0;
            txtboxLeaveAvailable.Text = "0";
            // Starts at "1", which matches a same-day full-day request. The final block below
            // replaces it for one App.pname.
            lblNoOfLeaveAppli.Text = "1";
            txtboxLa_Reason.Text = string.Empty;

            // For one App.pname the available-leave panel is not forced visible. Instead that
            // branch enables both day pickers and pushes the count panel to the end of its row.
            if (App.pname != "silver")
            {
                stckLeaveAvailable.IsVisible = true;
            }
            else
            {
                PckrLa_FromDay.IsEnabled = true;
                PckrLa_ToDay.IsEnabled = true;
                stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;
            }

            stckLeaveAvailable.HorizontalOptions = LayoutOptions.Start;

            // Only for this App.pname is the count recomputed locally. Get_Leave on today-to-today
            // with sessions 0 and 0 gives 0.5, so the label shows "0.5" instead of "1".
            if(App.pname=="elvaro")
            {
                Get_Leave();
                lblNoOfLeaveAppli.Text = ApplyLeave != 0 ? ApplyLeave.ToString() : "0";
            }
        }
        void CancelLeave(object sender, EventArgs e)
        {
            btnLeavecancel.IsEnabled = false;

            ClearLeaveContent();

            btnLeavecancel.IsEnabled = true;
        }
        #endregion
        #region COFF
        /// <summary>
        /// Validates the COFF form and posts it through CallCoffWebServiceForForms. The checks
        /// compare the raw label text, so the count must not be exactly "0" and the hours must not
        /// be exactly "00:00".
        /// </summary>
        async void SaveCoff(object sender, EventArgs e)
        {
            btnCoffsave.IsEnabled = false;
            if (txtNoOfCOFF.Text == "0")
            {
                await DisplayAlert(AppResources.LMessage, "Number of coffs should greater then zero", AppResources.LOK);
            }
            else if (txtTotalOTHours.Text == "00:00")
            {
                await DisplayAlert(AppResources.LMessage, "Number of hours cannot be zero.", AppResources.LOK);
            }
            else if (!ValidateTime(txtTotalOTHours.Text + ":00"))
            {
                await DisplayAlert(AppResources.LMessage, "Time format is not proper.", AppResources.LOK);
            }
            else if (string.IsNullOrEmpty(txtboxCoffReason.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid Reason.", AppResources.LOK);
            }
            else if (App.CheckInternetConnection())
            {
                IndicatiorCoff.IsRunning = true;

                await CallCoffWebServiceForForms();

                IndicatiorCoff.IsRunning = false;
            }
            else
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
            btnCoffsave.IsEnabled = true;
        }
        /// <summary>
        /// Resets the COFF form without calling the server. The DateSelected handler is detached
        /// around the date reset so that moving back to today does not start a COFF lookup.
        /// </summary>
        public void clearCoffContent()
        {
            DatePickerCoffFromDate.DateSelected -= DatePickerCoffFromDate_DateSelected;
            DatePickerCoffFromDate.Date = DateTime.Now;
            DatePickerCoffFromDate.DateSelected += DatePickerCoffFromDate_DateSelected;
            txtboxCoffReason.Text = "";
            // The count is cleared to an empty string, not "0". A save right after a clear
            // therefore passes the "0" check in SaveCoff.
            txtNoOfCOFF.Text = "";
            txtTotalOTHours.Text = "00:00";
        }
        void CancelCoff(object sender, EventArgs e)
        {
            btnCoffcancel.IsEnabled = false;

            clearCoffContent();

            btnCoffcancel.IsEnabled = true;
        }
        #endregion
        #region Miss Punch
        /// <summary>
        /// Validates only the reason and then posts the miss-punch form. The date, the in/out type
        /// and the time are read inside CallWebServiceMissPunchForms.
        /// </summary>
        async void SaveMissPunch(object sender, EventArgs e)
        {
            btnMissPunchsave.IsEnabled = false;
            if (string.IsNullOrEmpty(txtboxMissPunchReason.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid reason", AppResources.LOK);
            }
            else if (App.CheckInternetConnection())
            {
                IndicatiorMisspunch.IsRunning = true;

                await CallWebServiceMissPunchForms();

                IndicatiorMisspunch.IsRunning = false;
            }
            else
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            btnMissPunchsave.IsEnabled = true;
        }
        public void clearMisspunchContent()
        {
            DatePickerAttendanceDate.Date = DateTime.Now;
            PckrAppType_INOUT.SelectedIndex = 0;
            // DateTime.MinValue.TimeOfDay is a zero TimeSpan, so the time picker resets to
            // midnight.
            TimePckr.Time = DateTime.MinValue.TimeOfDay;
            txtboxMissPunchReason.Text = "";
        }
        void CancelMissPunch(object sender, EventArgs e)
        {
            btnMissPunchcancel.IsEnabled = false;

            clearMisspunchContent();

            btnMissPunchcancel.IsEnabled = true;
        }
        #endregion
        #region Late Early Punch
        /// <summary>
        /// Maps the application-type picker to a code and passes it, together with the two dates
        /// formatted by App.GetDate, to the GetData overload that takes three strings. Index 0
        /// gives "ALL", index 1 gives "EG", and any other index, including -1, gives "LC".
        /// </summary>
        async void GetData(object sender, EventArgs e)
        {
            btnGetData.IsEnabled = false;
            string AppType = "";

            if (PckrAppType_LateEarly.SelectedIndex == 0)
            {
                AppType = "ALL";
            }
            else if (PckrAppType_LateEarly.SelectedIndex == 1)
            {
                AppType = "EG";
            }
            else
            {
                AppType = "LC";
            }

            if (App.CheckInternetConnection())
            {
                await GetData(App.GetDate(DatePickerLateEarlyFromDate.Date), App.GetDate(DatePckrLateEarlyToDate.Date), AppType);
            }
            else
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);

            btnGetData.IsEnabled = true;
        }
        /// <summary>
        /// Resets the late/early filters to today and the first type. It does not refetch; the list
        /// only changes on the next GetData.
        /// </summary>
        void Reset(object sender, EventArgs e)
        {
            btnReset.IsEnabled = false;

            clearLateEarlyContent();

            btnReset.IsEnabled = true;
        }
        public void clearLateEarlyContent()
        {
            DatePckrLateEarlyToDate.Date = DateTime.Now;
            DatePickerLateEarlyFromDate.Date = DateTime.Now;
            PckrAppType_LateEarly.SelectedIndex = 0;
        }
        #endregion
        #region COFF
        /// <summary>
        /// Builds the COFF request from the form, with today as the application date and the text
        /// fields sent as typed, and posts it as JSON. When the response Flag is true the server
        /// message is shown as a toast and the form is cleared; when it is false the message is
        /// shown as an alert.
        /// </summary>
        public async Task CallCoffWebServiceForForms()
        {
            try
            {
                IndicatiorLeave.IsRunning = true;
                var cOffApplicationFormClass = new ServiceClasses.ServiceClasses.COffApplicationFormClass
                {
                    EmpCd = App.MyEmployeeId,
                    AppDt = App.GetDate(DateTime.Now),
                    FromDt = App.GetDate(DatePickerCoffFromDate.Date),
                    NoofCOff = txtNoOfCOFF.Text,
                    Reason = txtboxCoffReason.Text.Trim(),
                    TotalOTHrs = txtTotalOTHours.Text
                };

                string data = JsonConvert.SerializeObject(cOffApplicationFormClass);
                ServiceClasses.ServiceClasses.RootObjectCoffApplicationForm cOffResponseFromServer = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectCoffApplicationForm>(
                    ServiceClasses.ServiceURL.COffApplicationForm, data);
                if (cOffResponseFromServer != null)
                {
                    if (cOffResponseFromServer.Flag == true)
                    {
                        HelperToast.LongMessage(cOffResponseFromServer.Message);
                        clearCoffContent();
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, cOffResponseFromServer.Message, AppResources.LOK);
                    }
                }
                else
                {
                    // A null response is taken as a server failure and shows the generic
                    // server-error alert.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
                IndicatiorLeave.IsRunning = false;
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
        /// <summary>
        /// Queries the COFF details for the employee and the chosen from-date through a GET with
        /// EmpCd and FromDate in the query string. It then normalises the returned count and
        /// overtime hours before showing them.
        /// </summary>
        async Task CallWebServiceCOffAppDtlFromDateChange()
        {
            try
            {
                IndicatiorLeave.IsRunning = true;
                var cOffApplicationFormCOFFDetails = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.Get_C_Off_ByDate>(
                    ServiceClasses.ServiceURL.COffAppDtlFromDateChange + "?EmpCd=" + App.MyEmployeeId + "&FromDate=" + App.GetDate(DatePickerCoffFromDate.Date));
                if (cOffApplicationFormCOFFDetails != null)
                {
                    if (cOffApplicationFormCOFFDetails.Flag == true)
                    {
                        // A one-character count gets ".0" added, so "1" is shown as "1.0". Longer
                        // values such as "1.5" are shown unchanged, and an empty value clears the
                        // box.
                        if (string.IsNullOrEmpty(cOffApplicationFormCOFFDetails.NoofLeave))
                            txtNoOfCOFF.Text = "";
                        else if (cOffApplicationFormCOFFDetails.NoofLeave.Length == 1)
                            txtNoOfCOFF.Text = cOffApplicationFormCOFFDetails.NoofLeave + ".0";
                        else
                            txtNoOfCOFF.Text = cOffApplicationFormCOFFDetails.NoofLeave;


                        if (string.IsNullOrEmpty(cOffApplicationFormCOFFDetails.TotalOTHours))
                        {
                            txtTotalOTHours.Text = "";
                        }
                        else
                        {
                            // The hours value is split at the colon into first and last. Each part
                            // is padded to two digits: "7:5" becomes "07:05", "12:5" becomes
                            // "12:05" and "3:45" becomes "03:45". Parts of any other length leave
                            // the box as it was.
                            if (cOffApplicationFormCOFFDetails.TotalOTHours.Contains(":"))
                            {
                                string[] words = cOffApplicationFormCOFFDetails.TotalOTHours.Split(':');
                                first = words[0];
                                last = words[1];
                            }

                            if (first.Length == 2 && last.Length == 2)
                            {
                                txtTotalOTHours.Text = first + ":" + last;
                            }
                            else if (first.Length == 1 && last.Length == 1)
                            {
                                txtTotalOTHours.Text = "0" + first + ":0" + last;
                            }
                            else if (first.Length == 2 && last.Length == 1)
                            {
                                txtTotalOTHours.Text = first + ":0" + last;
                            }
                            else if (first.Length == 1 && last.Length == 2)
                            {
                                txtTotalOTHours.Text = "0" + first + ":" + last;
                            }
                        }
                    }
                    else if (cOffApplicationFormCOFFDetails.Flag == false)
                    {
                        txtNoOfCOFF.Text = "0.0";
                        txtTotalOTHours.Text = "00:00";
                        await DisplayAlert(AppResources.LMessage, cOffApplicationFormCOFFDetails.Message, AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
                IndicatiorLeave.IsRunning = false;
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
        #endregion
        #region Leave
        /// <summary>
        /// Loads the leave types from the server and fills the pickers, then attaches the handlers
        /// that recalculate the leave count. It does nothing without a connection.
        /// </summary>
        public async Task InitiallizationLeave()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    await CallWebServiceForLeaveType();

                    // The pickers are filled only while empty, so running this again does not add
                    // duplicate items. The leave picker shows the DicLeaveType values, and the
                    // handlers map the chosen value back to its key.
                    if (pckrLeave.Items.Count <= 0)
                    {
                        foreach (string item in DicLeaveType.Values)
                        {
                            pckrLeave.Items.Add(item);
                        }
                    }

                    // Both day pickers get the same Halves keys, so index 0 and index 1 mean the
                    // same session in each. CallWebServiceForLeaveForms sends these indexes as
                    // sessions "1" and "2".
                    if (PckrLa_ToDay.Items.Count <= 0)
                    {
                        foreach (string item in Halves.Keys)
                        {
                            PckrLa_ToDay.Items.Add(item);
                            PckrLa_FromDay.Items.Add(item);
                        }
                    }
                    
                    PckrLa_FromDay.SelectedIndex = 0;

                    if(App.pname=="elvaro")
                        PckrLa_ToDay.SelectedIndex = 0;
                    else
                        PckrLa_ToDay.SelectedIndex = 1;

                    // Each handler is removed before it is added, so repeated calls keep exactly
                    // one subscription and one change does not trigger several calculations.
                    PckrLa_ToDay.SelectedIndexChanged -= PckrToDay_SelectedIndexChanged;
                    PckrLa_ToDay.SelectedIndexChanged += PckrToDay_SelectedIndexChanged;
                    PckrLa_FromDay.SelectedIndexChanged -= PckrFromDay_SelectedIndexChanged;
                    PckrLa_FromDay.SelectedIndexChanged += PckrFromDay_SelectedIndexChanged;
                    DatePickerLa_ToDate.DateSelected -= DatePickerToDate_DateSelected;
                    DatePickerLa_ToDate.DateSelected += DatePickerToDate_DateSelected;
                    DatePickerLa_FromDate.DateSelected -= DatePickerFromDate_DateSelected;
                    DatePickerLa_FromDate.DateSelected += DatePickerFromDate_DateSelected;
                    pckrLeave.SelectedIndexChanged -= PckrLeave_SelectedIndexChanged;
                    pckrLeave.SelectedIndexChanged += PckrLeave_SelectedIndexChanged;
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Maps the chosen display text back to its DicLeaveType key and stores it in
        /// PickedLeaveType. An empty key clears the form. Otherwise the day count is requested from
        /// one of two server calculations chosen by App.pname.
        /// </summary>
        async void PckrLeave_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var leaveValue = sender as Picker;
                var selectedLeave = DicLeaveType.FirstOrDefault(x => x.Value == leaveValue.Items[leaveValue.SelectedIndex]).Key;

                PickedLeaveType = selectedLeave;

                if (App.CheckInternetConnection())
                {
                    if (PickedLeaveType == "")
                    {
                        ClearLeaveContent();
                    }
                    else if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                    {
                        // For these four codes the sessions are forced to the full-day pairing
                        // before the calculation. When an index really changes, the day-picker
                        // handlers also fire and request a calculation of their own.
                        if (PickedLeaveType == "GL"
                            || PickedLeaveType == "PATL"
                            || PickedLeaveType == "PDL"
                            || PickedLeaveType == "PL")
                        {
                            PckrLa_FromDay.SelectedIndex = 0;
                            PckrLa_ToDay.SelectedIndex = 1;
                        }

                        await CallWebServiceForLeaveCalculateBraleren(selectedLeave);
                    }
                    else
                        await CallWebServiceForLeaveCalculate(selectedLeave);
                }
                else
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Recalculates the day count when the from-date changes. For the three listed App.pname
        /// values it uses the server, but only once a leave type is chosen and the dates are in
        /// order; otherwise it uses Get_Leave and writes ApplyLeave to the label.
        /// </summary>
        async void DatePickerFromDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            try
            {
                if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver") 
                {
                    if (PickedLeaveType != "")
                    {
                        // Reversed dates only produce a toast and skip the calculation. The label
                        // keeps its previous count until the dates are in order again.
                        if (DatePickerLa_FromDate.Date > DatePickerLa_ToDate.Date)
                        {
                            HelperToast.LongMessage("From date should be less than to date");
                            return;
                        }

                        await CallWebServiceForLeaveCalculateBraleren(PickedLeaveType);
                    }
                }
                else
                {
                    Get_Leave();
                    lblNoOfLeaveAppli.Text = ApplyLeave.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Mirrors the from-date handler for the to-date, with the same branch by App.pname and the
        /// same check on date order.
        /// </summary>
        async void DatePickerToDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            try
            {
                if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                {
                    if (PickedLeaveType != "")
                    {
                        if (DatePickerLa_FromDate.Date > DatePickerLa_ToDate.Date)
                        {
                            HelperToast.LongMessage("From date should be less than to date");
                            return;
                        }

                        await CallWebServiceForLeaveCalculateBraleren(PickedLeaveType);
                    }
                }
                else
                {
                    Get_Leave();
                    lblNoOfLeaveAppli.Text = ApplyLeave.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }        
        /// <summary>
        /// Recalculates when the from-session changes. The server branch has no date-order check
        /// here, and the local branch leaves ApplyLeave unchanged when the dates are reversed.
        /// </summary>
        async void PckrFromDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                {
                    if (PickedLeaveType != "")
                    {
                        await CallWebServiceForLeaveCalculateBraleren(PickedLeaveType);
                    }
                }
                else
                {
                    Get_Leave();
                    lblNoOfLeaveAppli.Text = ApplyLeave.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Same as the from-session handler, but raised by the to-session picker.
        /// </summary>
        async void PckrToDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                {
                    if (PickedLeaveType != "")
                    {
                        await CallWebServiceForLeaveCalculateBraleren(PickedLeaveType);
                    }
                }
                else
                {
                    Get_Leave();
                    lblNoOfLeaveAppli.Text = ApplyLeave.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Computes ApplyLeave from the whole-day difference between the dates plus a session
        /// adjustment. With a 2-day difference: sessions 0 and 1 give 3, sessions 0 and 0 give 2.5,
        /// sessions 1 and 1 give 2.5, and sessions 1 and 0 give 2. For the same date these give 1,
        /// 0.5, 0.5 and 0. Reversed dates leave ApplyLeave unchanged.
        /// </summary>
        public void Get_Leave()
        {
            if (DatePickerLa_FromDate.Date <= DatePickerLa_ToDate.Date)
            {
                if (PckrLa_FromDay.SelectedIndex == 0)
                {
                    if (PckrLa_ToDay.SelectedIndex == 0)
                        ApplyLeave = (float)((DatePickerLa_ToDate.Date - DatePickerLa_FromDate.Date).TotalDays + 0.5);
                    else
                        ApplyLeave = (float)((DatePickerLa_ToDate.Date - DatePickerLa_FromDate.Date).TotalDays + 1);
                }
                else if (PckrLa_FromDay.SelectedIndex == 1)
                {
                    if (PckrLa_ToDay.SelectedIndex == 0)
                        ApplyLeave = (float)((DatePickerLa_ToDate.Date - DatePickerLa_FromDate.Date).TotalDays);
                    else
                        ApplyLeave = (float)((DatePickerLa_ToDate.Date - DatePickerLa_FromDate.Date).TotalDays + 0.5);
                }
            }
        }

        #endregion
        #region Profile
        /// <summary>
        /// Reloads the employee profile after a leave post so that the balances held on App match
        /// the server. It copies the first PrInfoList entry into a Profile, updates the App fields
        /// and stores the Profile through App.repoStorage.
        /// </summary>
        async Task CallWebServiceForUserProfile()
        {
            try
            {
                var profileResponse = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + App.MyEmployeeId);
                if (profileResponse != null)
                {
                    HRMS.ServiceClasses.ServiceClasses.Profile profileDB = new HRMS.ServiceClasses.ServiceClasses.Profile();
                    if (profileResponse.Flag == true)
                    {
                        // Most text fields turn null into an empty string. Photo and the state and
                        // country fields keep null as it is.
                        profileDB.BranchCd = profileResponse.PrInfoList[0].BranchCd != null ? profileResponse.PrInfoList[0].BranchCd : string.Empty;
                        profileDB.CLBalance = profileResponse.PrInfoList[0].CLBalance != null ? profileResponse.PrInfoList[0].CLBalance : string.Empty;
                        profileDB.COFFBalance = profileResponse.PrInfoList[0].COFFBalance != null ? profileResponse.PrInfoList[0].COFFBalance : string.Empty;
                        profileDB.Designation = profileResponse.PrInfoList[0].Designation != null ? profileResponse.PrInfoList[0].Designation : string.Empty;
                        profileDB.SLBalance = profileResponse.PrInfoList[0].SLBalance != null ? profileResponse.PrInfoList[0].SLBalance : string.Empty;
                        profileDB.EmpCode = profileResponse.PrInfoList[0].EmpCode != null ? profileResponse.PrInfoList[0].EmpCode : string.Empty;
                        profileDB.EmpName = profileResponse.PrInfoList[0].EmpName != null ? profileResponse.PrInfoList[0].EmpName : string.Empty;
                        profileDB.Grade = profileResponse.PrInfoList[0].Grade != null ? profileResponse.PrInfoList[0].Grade : string.Empty;
                        profileDB.HOD = profileResponse.PrInfoList[0].HOD != null ? profileResponse.PrInfoList[0].HOD : string.Empty;
                        profileDB.PLBalance = profileResponse.PrInfoList[0].PLBalance != null ? profileResponse.PrInfoList[0].PLBalance : string.Empty;
                        profileDB.LocCd = profileResponse.PrInfoList[0].LocCd != null ? profileResponse.PrInfoList[0].LocCd : string.Empty;
                        profileDB.ReportingTo = profileResponse.PrInfoList[0].ReportingTo != null ? profileResponse.PrInfoList[0].ReportingTo : string.Empty;
                        profileDB.Unit = profileResponse.PrInfoList[0].Unit != null ? profileResponse.PrInfoList[0].Unit : string.Empty;
                        profileDB.Photo = profileResponse.PrInfoList[0].Photo != null ? profileResponse.PrInfoList[0].Photo : null;                        
                        profileDB.Join_Dt = profileResponse.PrInfoList[0].Join_Dt != null ? profileResponse.PrInfoList[0].Join_Dt : string.Empty;
                        profileDB.RoleID = profileResponse.PrInfoList[0].RoleID;
                        profileDB.StateCd = profileResponse.PrInfoList[0].StateCd != null ? profileResponse.PrInfoList[0].StateCd : null;
                        profileDB.StateName = profileResponse.PrInfoList[0].StateName != null ? profileResponse.PrInfoList[0].StateName : null;
                        profileDB.CountryCd = profileResponse.PrInfoList[0].CountryCd != null ? profileResponse.PrInfoList[0].CountryCd : null;
                        profileDB.CountryName = profileResponse.PrInfoList[0].CountryName != null ? profileResponse.PrInfoList[0].CountryName : null;
                        profileDB.DeviceId = App.DeviceId;

                        App.MyEmployeeId = profileDB.EmpCode;
                        // Empty balances are stored on App as "0.00", so an empty PL balance shows
                        // as "0.00" rather than blank.
                        App.CLBalance = string.IsNullOrEmpty(profileDB.CLBalance) ? "0.00" : profileDB.CLBalance;
                        App.PLBalance = string.IsNullOrEmpty(profileDB.PLBalance) ? "0.00" : profileDB.PLBalance;
                        App.COFFBalance = string.IsNullOrEmpty(profileDB.COFFBalance) ? "0.00" : profileDB.COFFBalance;
                        App.SLBalance = string.IsNullOrEmpty(profileDB.SLBalance) ? "0.00" : profileDB.SLBalance;
                        App.Designation = profileDB.Designation;
                        App.Join_Dt = profileDB.Join_Dt;
                        App.Role_Id = profileResponse.PrInfoList[0].RoleID;
                        App.repoStorage.Save(profileDB);
                    }
                    else if (profileResponse.Flag == false)
                    {
                        await DisplayAlert(AppResources.LMessage, profileResponse.Message, AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        
        #endregion
        /// <summary>
        /// Posts the leave application for LeaveType. NoOfLeave is taken from the label, so the
        /// request carries whatever count the local or server calculation last showed. A successful
        /// post clears the form and then refreshes the profile balances.
        /// </summary>
        public async Task CallWebServiceForLeaveForms(string LeaveType)
        {
            try
            {
                IndicatiorLeave.IsRunning = true;
                var leaveApplicationFormClass = new ServiceClasses.ServiceClasses.LeaveApplicationFormClass
                {
                    EmpCd = App.MyEmployeeId,
                    LeaveCd = LeaveType,
                    AppDt = App.GetDate(DateTime.Now),
                    FromDt = App.GetDate(DatePickerLa_FromDate.Date),
                    ToDt = App.GetDate(DatePickerLa_ToDate.Date),
                    FromSession = PckrLa_FromDay.SelectedIndex == 0 ? "1" : "2",
                    ToSession = PckrLa_ToDay.SelectedIndex == 0 ? "1" : "2",
                    NoOfLeave = lblNoOfLeaveAppli.Text,
                    Reason = txtboxLa_Reason.Text.Trim(),
                    ContactDtl = txtboxLa_ContactDetail.Text.Trim()
                };

                string data = JsonConvert.SerializeObject(leaveApplicationFormClass);
                ServiceClasses.ServiceClasses.RootObjectLeaveApplicationForm leaveResponseFromServer = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectLeaveApplicationForm>(
                    ServiceClasses.ServiceURL.LeaveApplicationForm, data);
                if (leaveResponseFromServer != null)
                {
                    if (leaveResponseFromServer.Flag == true)
                    {
                        HelperToast.LongMessage(leaveResponseFromServer.Message);
                        ClearLeaveContent();

                        // This call runs after ClearLeaveContent, so the form is already reset
                        // while the profile is being fetched.
                        await CallWebServiceForUserProfile();
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, leaveResponseFromServer.Message, AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
                IndicatiorLeave.IsRunning = false;
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
