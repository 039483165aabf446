/*
 * Runs a page where the user files one of several application types (leave, OD, COFF, missing
 * punch, late-come/early-go) by showing only one of five form grids at a time. The status picker
 * is filled once, and each change of its selection re-checks connectivity to enable or disable the
 * action buttons, then shows the matching form after clearing it. OnAppearing awaits the leave
 * setup and then wires focus chaining, date formats and day-count refreshes. OnDisappearing
 * unhooks the named handlers and empties the lookup dictionaries. App.pname changes which items,
 * fields and titles appear, and several entries reshape their text as it is typed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
// using HRMS.APIModel;
using HRMS.AppResource;
using HRMS.Controls;
using HRMS.CustomControl;
// using HRMS.PAYROLL;
using Plugin.Geolocator;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using MyPicker = HRMS.Controls.MyPicker;

namespace HRMS.View.Leave {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ApplicationForm : ContentPage {
        private string first;
        private string last;
        string isExists = "";
        string favoriteStatus = "";
        /// <summary>
        /// Maps the displayed half-day labels to the codes "one" and "two"; OnDisappearing empties
        /// it.
        /// </summary>
        Dictionary<string, string> Halves = new Dictionary<string, string> () { { "First Half", "one" }, { "Second Half", "two" } };
        /// <summary>
        /// Maps the displayed in/out labels to the codes "one" and "two", in the same way as
        /// Halves.
        /// </summary>
        Dictionary<string, string> INOUT = new Dictionary<string, string> () { { "In Time", "one" }, { "Out Time", "two" } };
        Dictionary<string, string> DicLeaveType = new Dictionary<string, string> ();
        string PickedLeaveType = "";
        public bool responseflag;
        /// <summary>
        /// Day count that the leave date handlers write into lblNoOfLeaveAppli after calling
        /// Get_Leave.
        /// </summary>
        protected float ApplyLeave;
        protected float AvailableLeave;
        /// <summary>
        /// Day count that the OD date handlers write into lblNumberOfDays after calling
        /// GetOD_Leave.
        /// </summary>
        protected float ODApplyLeave;

        public ApplicationForm ()
        {
            // Must run before any named control is touched, because InitializeComponent creates
            // them.
            InitializeComponent ();

            // Only "silver" hides the available-leave stack and pushes the applied-count stack to
            // the end.
            if (App.pname == "silver") {
                stckLeaveAvailable.IsVisible = false;
                stckNoOfLeaveAppli.HorizontalOptions = LayoutOptions.EndAndExpand;
            }
            if (App.pname != "elvaro") {
                Title = AppResources.TitleApplicationFormNew;
            }
            else
            {
                Title = AppResources.TitleApplicationForm;
            }

            AddFavoriteImage ();

            //set back button text for child page.
            NavigationPage.SetBackButtonTitle (this, "");

            // This subscribes the status picker and selects index 0, so the leave form is shown as
            // soon as the page is built.
            FillLeaveAppType ();
        }

        protected override async void OnAppearing ()
        {
            try {
                base.OnAppearing ();

                // When offline, the leave picker and its save/cancel buttons are disabled; the
                // other forms' buttons are handled by ButtonDisability when the status selection
                // changes.
                if (!App.CheckInternetConnection ()) {
                    pckrLeave.IsEnabled = false;
                    btnLeavecancel.IsEnabled = false;
                    btnLeavesave.IsEnabled = false;
                }


                DatePickerOD_FromDate.Format = "dd/MM/yyyy";
                DatePickerOD_ToDate.Format = "dd/MM/yyyy";
                DatePickerLa_FromDate.Format = "dd/MM/yyyy";
                DatePickerLa_ToDate.Format = "dd/MM/yyyy";
                DatePickerCoffFromDate.Format = "dd/MM/yyyy";
                DatePickerAttendanceDate.Format = "dd/MM/yyyy";
                DatePickerLateEarlyFromDate.Format = "dd/MM/yyyy";
                DatePckrLateEarlyToDate.Format = "dd/MM/yyyy";

                // Each EntryCompleted moves focus to the next field, so Return walks through the
                // form in order.
                txtboxLa_ContactDetail.EntryCompleted += (sender, e) => { txtboxLa_Reason.Focus (); };
                EntryPlaceName.EntryCompleted += (sender, e) => { EditorOD_Reasonbox.Focus (); };
                txtNoOfCOFF.EntryCompleted += (sender,e) => { txtTotalOTHours.Focus (); };
                txtTotalOTHours.EntryCompleted += (sender, e) => { txtboxCoffReason.Focus (); };
                // The form stays hidden and the spinner runs until leave data has loaded; an
                // exception restores both in the catch below.
                ScrollLeave.IsVisible = false;
                IndicatiorLeave.IsRunning = true;
                // The leave setup is awaited so it finishes before the miss-punch and OD setups
                // and before the handlers below are attached.
                await InitiallizationLeave ();

                InitializationMissPunch ();
                InitializationOD ();

                // The constructor already subscribed this handler; removing it before adding it
                // again keeps a single subscription.
                PckrStatusType.SelectedIndexChanged -= PckrStatusType_SelectedIndexChanged;
               
                PckrStatusType.SelectedIndexChanged += PckrStatusType_SelectedIndexChanged;

                // Focusing either leave date recomputes the applied day count, but only for
                // "elvaro"; other names leave the label as it is.
                DatePickerLa_FromDate.Focused += (object sender,FocusEventArgs e)=> {
                    if (App.pname == "elvaro")
                    {
                            Get_Leave();
                            lblNoOfLeaveAppli.Text = ApplyLeave.ToString();
                    }
                };
                DatePickerLa_ToDate.Focused += (object sender, FocusEventArgs e) => {
                    if (App.pname == "elvaro")
                    {
                            Get_Leave();
                            lblNoOfLeaveAppli.Text = ApplyLeave.ToString();
                    }
                };

                // The OD day count is recomputed on focus for every App.pname value.
                DatePickerOD_FromDate.Focused += (object sender, FocusEventArgs e) => {
                        GetOD_Leave();
                        lblNumberOfDays.Text = ODApplyLeave.ToString();
                };

                DatePickerOD_ToDate.Focused += (object sender, FocusEventArgs e) => {
                        GetOD_Leave();
                        lblNumberOfDays.Text = ODApplyLeave.ToString();
                };

                txtboxLa_ContactDetail.EntryTextChanged += OnTextChangedEntry;
                DatePickerCoffFromDate.DateSelected += DatePickerCoffFromDate_DateSelected;

                // Half-day pickers are enabled only for "elvaro"; otherwise they keep whatever
                // state the XAML gives them.
                if(App.pname=="elvaro"){
                        PckrLa_FromDay.IsEnabled = true;
                        PckrLa_ToDay.IsEnabled = true;
                }

                IndicatiorLeave.IsRunning = false;
                ScrollLeave.IsVisible = true;
            } catch (Exception ex) {
                // Any failure is only logged; the spinner stops and the form is shown again, so
                // the page stays usable.
                Console.WriteLine (ex.Message);
                IndicatiorLeave.IsRunning = false;
                ScrollLeave.IsVisible = true;
            }
        }

        protected override void OnDisappearing ()
        {
            try {
                base.OnDisappearing ();
                // Each named handler attached elsewhere is detached here; the lambdas added in
                // OnAppearing are not removed.
                PckrStatusType.SelectedIndexChanged -= PckrStatusType_SelectedIndexChanged;
                PckrOD_ToDay.SelectedIndexChanged -= PckrToDay_SelectedIndexChanged;
                PckrOD_FromDay.SelectedIndexChanged -= PckrFromDay_SelectedIndexChanged;
                DatePickerOD_ToDate.DateSelected -= DatePickerToDate_DateSelected;
                DatePickerOD_FromDate.DateSelected -= DatePickerFromDate_DateSelected;
                PckrLa_ToDay.SelectedIndexChanged -= PckrToDay_SelectedIndexChanged;
                PckrLa_FromDay.SelectedIndexChanged -= PckrFromDay_SelectedIndexChanged;
                DatePickerLa_ToDate.DateSelected -= DatePickerToDate_DateSelected;
                DatePickerLa_FromDate.DateSelected -= DatePickerFromDate_DateSelected;
                pckrLeave.SelectedIndexChanged -= PckrLeave_SelectedIndexChanged;
                txtboxLa_ContactDetail.EntryTextChanged -= OnTextChangedEntry;

                // The dictionaries are emptied in place, not replaced.
                DicLeaveType.Clear ();
                Halves.Clear ();
                INOUT.Clear ();
            } catch (Exception ex) {
                Console.WriteLine (ex.Message);
            }
        }

        void FillLeaveAppType()
        {
            try
            {
                // Items are added only when the picker is empty. "silver" gets just the first two
                // entries; every other name gets all five.
                if (PckrStatusType.Items.Count <= 0)
                {
                    PckrStatusType.Items.Add(AppResources.LLeaveApplication);
                    PckrStatusType.Items.Add(AppResources.LODApplication);
                    if (App.pname != "silver")
                    {
                        PckrStatusType.Items.Add(AppResources.LCOFFApplication);
                        PckrStatusType.Items.Add(AppResources.LMissingPunchApplication);
                        PckrStatusType.Items.Add(AppResources.LLateComeEarlyGo);
                    }
                }

                // The handler is attached before SelectedIndex is set, so moving from the initial
                // index to 0 raises it and opens the leave form.
                PckrStatusType.SelectedIndexChanged += PckrStatusType_SelectedIndexChanged;
                PckrStatusType.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void CalenderImageTapped (object sender, EventArgs args)
        {
            // The sender must be an Image, because ClassId is read through an "as" cast. Each
            // ClassId maps to the picker beside that icon, and an unknown ClassId does nothing.
            var item = (sender as Image).ClassId;
            switch (item) {
            case "FrmODToShift":
                PckrOD_ToDay.Focus ();
                break;
            case "FrmODFromShift":
                PckrOD_FromDay.Focus ();
                break;
            case "ImgODFromDate":
                DatePickerOD_FromDate.Focus ();
                // The OD day count is refreshed when the date icon is tapped, as well as when the
                // picker takes focus.
                GetOD_Leave ();
                lblNumberOfDays.Text = ODApplyLeave.ToString ();
                break;
            case "ImgOdToDate":
                DatePickerOD_ToDate.Focus ();
                GetOD_Leave ();
                lblNumberOfDays.Text = ODApplyLeave.ToString ();
                break;
            case "ImgLAToDate":
                DatePickerLa_ToDate.Focus ();
                if(App.pname=="elvaro"){
                    Get_Leave ();
                    lblNoOfLeaveAppli.Text = ApplyLeave.ToString ();
                }
                break;
            case "ImgLAFromDate":
                DatePickerLa_FromDate.Focus ();
                if(App.pname=="elvaro"){
                    Get_Leave ();
                    lblNoOfLeaveAppli.Text = ApplyLeave.ToString ();
                }
                break;
            case "ImgCoffFromDate":
                DatePickerCoffFromDate.Focus ();
                break;
            case "ImgLETodate":
                DatePckrLateEarlyToDate.Focus ();
                break;
            case "ImgLEFromdate":
                DatePickerLateEarlyFromDate.Focus ();
                break;
            case "ImgMissPunchDate":
                DatePickerAttendanceDate.Focus ();
                break;
            }
        }

        public bool ValidateTime (string time)
        {
            try {
                // The pattern is not anchored, so it checks for a 24-hour HH:mm:ss time anywhere
                // in the text. For example, "at 09:15:00" returns true and "24:00:00" returns
                // false.
                Regex rx = new Regex (@"(([0-1][0-9])|([2][0-3])):([0-5][0-9]):([0-5][0-9])");
                return rx.IsMatch (time);
            } catch (Exception ex) {
                throw ex;
            }
        }
        public bool ValidateText (string text)
        {
            try {
                // Returns true when the text contains at least one listed symbol, such as "@", "_"
                // or "-". Letters, digits and spaces alone give false.
                Regex rx = new Regex (@"[~`!@#$%^&*()+=|\{}':;<>/?[\]_-]");
                return rx.IsMatch (text);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Keeps the COFF count in a d.d mask as it is typed. Typing "1" becomes "1." and then
        /// "1.5". A fourth character, as in "1.55", is cut back to "1.5".
        /// </summary>
        void OnChangeNoOfCoff (object sender, EventArgs e)
        {
            var entry = sender as Entry;
            var val = entry.Text;

            // This assumes an "N" or "-" is the character just typed, so the last character is
            // dropped rather than the offending one.
            if (val.Contains ("N") || val.Contains ("-"))
                val = val.Remove (val.Length - 1);
            
            //regex expression of not allowed character
            val =  Regex.Replace(val,@"[^\w\.-]", "", RegexOptions.None, TimeSpan.FromSeconds(0.5));

            // A dot anywhere but position 1 means the last keystroke broke the mask, so it is
            // removed.
            if (val.Contains (".") && val.IndexOf ('.') != 1)
                val = val.Remove (val.Length - 1);
            // The dot is added only when the text grew. After a backspace from "1." to "1", it is
            // not put back.
            if (val.Length == 1 && !(e is TextChangedEventArgs t && (t.OldTextValue ?? "").Length > val.Length))
                val += ".";
            if (val.Length == 4)
                val = val.Remove (val.Length - 1);

            entry.Text = val;
        }

        /// <summary>
        /// Keeps the OT hours in an HH:mm mask. "08" becomes "08:", then "08:30". A sixth
        /// character, as in "08:301", is trimmed to "08:30".
        /// </summary>
        void CoffTimeChanged (object sender, EventArgs e)
        {
            var entry = sender as Entry;
            var val = entry.Text;

            // A "." is not allowed in the time, so the last character is dropped whenever one is
            // present.
            if (val.Contains ("."))
                val = val.Remove (val.Length - 1);

            if (val.Contains (":") && val.IndexOf(':') != 2)
                val = val.Remove (val.Length - 1);

            // As in OnChangeNoOfCoff, the colon is added only while typing forward, so backspacing
            // past it works.
            if (val.Length == 2 && !(e is TextChangedEventArgs t && (t.OldTextValue ?? "").Length > val.Length))
                val += ":";
            if (val.Length == 6)
                val = val.Remove (val.Length - 1);

            entry.Text = val;
        }

        /// <summary>
        /// Limits the contact entry to at most 12 characters, keeping only letters, digits,
        /// underscore, dot and hyphen. "N", "-" and "." each cause the last character to be dropped
        /// first.
        /// </summary>
        void OnTextChangedEntry (object sender, EventArgs e)
        {
            var entry = sender as Entry;
            var val = entry.Text;
            string count = "12";

            if (val.Contains ("N") || val.Contains ("-") || val.Contains ("."))
                val = val.Remove (val.Length - 1);

            //regex expression of not allowed character
            val =  Regex.Replace(val,@"[^\w\.-]", "", RegexOptions.None, TimeSpan.FromSeconds(0.5));

            entry.Text = val;
            // "12" is parsed to give the length limit. Only one character is removed per change,
            // which covers a single keystroke past the limit.
            if (val.Length > (int.Parse (count))) {
                val = val.Remove (val.Length - 1);
                entry.Text = val;
            }
        }

        /// <summary>
        /// Turns the save/cancel buttons of all five forms, plus Get Data and Reset, on or off
        /// together.
        /// </summary>
        void ButtonDisability (bool flag)
        {
            btnODsave.IsEnabled = flag;
            btnODcancel.IsEnabled = flag;
            btnLeavesave.IsEnabled = flag;
            btnLeavecancel.IsEnabled = flag;
            btnCoffsave.IsEnabled = flag;
            btnCoffcancel.IsEnabled = flag;
            btnMissPunchsave.IsEnabled = flag;
            btnMissPunchcancel.IsEnabled = flag;
            btnGetData.IsEnabled = flag;
            btnReset.IsEnabled = flag;
        }

        /// <summary>
        /// Every form is hidden and disabled first, so at most one is visible afterwards. A name
        /// matching no resource string leaves all five hidden.
        /// </summary>
        void DisableGrid (string GridName)
        {
            LeaveApplicationForm.IsVisible = false;
            ODApplicationForm.IsVisible = false;
            CoofApplicationForm.IsVisible = false;
            LateEarlyApplicationForm.IsVisible = false;
            MissPunchApplicationForm.IsVisible = false;

            LeaveApplicationForm.IsEnabled = false;
            ODApplicationForm.IsEnabled = false;
            CoofApplicationForm.IsEnabled = false;
            LateEarlyApplicationForm.IsEnabled = false;
            MissPunchApplicationForm.IsEnabled = false;

            // The names are the same localized strings that FillLeaveAppType adds to the picker,
            // so the picked item text chooses the form. The chosen form is cleared before it is
            // shown.
            if (GridName == AppResources.LLeaveApplication) {
                ClearLeaveContent ();
                LeaveApplicationForm.IsVisible = true;
                LeaveApplicationForm.IsEnabled = true;
            } else if (GridName == AppResources.LODApplication) {
                ClearODContent ();
                ODApplicationForm.IsVisible = true;
                ODApplicationForm.IsEnabled = true;
            } else if (GridName == AppResources.LCOFFApplication) {
                clearCoffContent ();
                CoofApplicationForm.IsVisible = true;
                CoofApplicationForm.IsEnabled = true;
                // The OT hours field appears only for "elvaro".
                if(App.pname=="elvaro"){
                lblTotalOTHours.IsVisible = true;
                txtTotalOTHours.IsVisible = true;
                }
                else{
                    lblTotalOTHours.IsVisible = false;
                    txtTotalOTHours.IsVisible = false;
                }
            } else if (GridName == AppResources.LLateComeEarlyGo) {
                clearLateEarlyContent ();
                LateEarlyApplicationForm.IsVisible = true;
                LateEarlyApplicationForm.IsEnabled = true;
            } else if (GridName == AppResources.LMissingPunchApplication) {
                clearMisspunchContent ();
                MissPunchApplicationForm.IsVisible = true;
                MissPunchApplicationForm.IsEnabled = true;
            }
        }

        void PckrStatusType_SelectedIndexChanged (object sender, EventArgs e)
        {
            // Connectivity is re-checked on each selection, so reconnecting and then switching
            // forms enables the buttons again.
            if (!App.CheckInternetConnection ()) {
                ButtonDisability (false);
            } else {
                ButtonDisability (true);
            }
            // A null sender or an empty selection skips the form switch, but the buttons are still
            // updated.
            if (sender != null && (sender as Picker).SelectedItem != null) {
                DisableGrid ((sender as Picker).SelectedItem.ToString ());

            }
        }
    }
}
