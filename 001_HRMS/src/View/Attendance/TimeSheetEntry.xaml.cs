/*
 * Lets an employee create a daily timesheet entry or edit an existing one, loading activity-type
 * and self-activity lists from web services and posting the entry as JSON. The parameterless
 * constructor leaves the page in insert mode (OpFlag "I", id "0"), while the other constructor
 * keeps the passed row and switches to update mode ("U"). OnAppearing fills the pickers and, in
 * update mode, preloads the stored values, detaching change handlers around programmatic
 * selections so the preload does not trigger reloads; OnDisappearing detaches what OnAppearing
 * attached. Picker selections are mapped back to codes through two code-to-text dictionaries,
 * Time_diff keeps the computed hours in Final_Working_Hours, and the save handler validates all of
 * this before CallPostWebService sends it. A toolbar item toggles the page in a favorites
 * repository keyed by page title and employee id.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Controls;
using HRMS.ServiceClasses;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetEntry : ContentPage
    {
        /// <summary>
        /// Read once, when the page is constructed; the save handler refuses to post while it is
        /// null or empty.
        /// </summary>
        public string EmpCode = App.MyEmployeeId;

        /// <summary>
        /// Both dictionaries map a server code (key) to display text (value), with a placeholder
        /// under the empty-string key, so a picked text can be looked up back to its code.
        /// </summary>
        Dictionary<string, string> DicObjActivityType;
        Dictionary<string, string> DicObjSelfActivity;

        /// <summary>
        /// Codes of the current picks, sent in the post; ClearForm resets both to empty, which the
        /// save validation treats as nothing selected.
        /// </summary>
        string PickedActivityType = string.Empty;
        string PickedSelfActivity = string.Empty;

        TimeSheetEntryFormClass objTimeSheetEntryFormClass;
        /// <summary>
        /// "I" inserts and "U" updates; it decides whether a successful save pops the page and
        /// whether the date picker may be re-enabled.
        /// </summary>
        string OpFlag = "I";
        string pdailyId = "0";
        /// <summary>
        /// Written by Time_diff and by the update-mode preload, and sent as WorkHr in the post.
        /// </summary>
        string Final_Working_Hours = string.Empty;
        LstTimeSheetDtl objForLstTimeSheetDtl;
        
        TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
        public TimeSheetEntry()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
        }        
        
        /// <summary>
        /// A non-null row puts the page into update mode and supplies the daily id that the post
        /// sends.
        /// </summary>
        public TimeSheetEntry(LstTimeSheetDtl objLstTimeSheetDtl_SelectedItem)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
            //Preload Data
            if (objLstTimeSheetDtl_SelectedItem != null)
            {
                objForLstTimeSheetDtl = new LstTimeSheetDtl();
                OpFlag = "U";
                objForLstTimeSheetDtl = objLstTimeSheetDtl_SelectedItem;
                pdailyId = objForLstTimeSheetDtl.dailyId;
            }
        }

        /// <summary>
        /// Runs on every appearance, so the button and time-picker subscriptions made here are
        /// balanced by the unsubscriptions in OnDisappearing.
        /// </summary>
        protected override async void OnAppearing()
        {
            // When offline, the main inputs and both buttons are disabled; the web calls below are
            // skipped anyway and an alert is shown instead.
            if (!App.CheckInternetConnection())
            {
                PckrActivityType.IsEnabled = false;
                btnTimeSheetEntrysave.IsEnabled = false;
                btnTimeSheetEntrycancel.IsEnabled = false;
            }

            DatePickerDate.MaximumDate = DateTime.Now;

            this.DatePickerDate.Focused += (sender, e) => {
            };

            btnTimeSheetEntrysave.Clicked += BtnTimeSheetEntrysave_Clicked;
            btnTimeSheetEntrycancel.Clicked += BtnTimeSheetEntrycancel_Clicked;

            // Index 0 is a placeholder, so the save validation accepts only indexes 1 and 2.
            Pckrflags.Items.Clear();
            Pckrflags.Items.Add("Select Flag");
            Pckrflags.Items.Add("Productive");
            Pckrflags.Items.Add("Non - Productive");

            // Update mode: the date is fixed to the stored entry and every field is preloaded from
            // it.
            if (objForLstTimeSheetDtl != null)
            {
                btnTimeSheetEntrysave.Text = AppResources.BUpdate;

                DatePickerDate.IsEnabled = false;
                // The stored date must be exactly in day/month/four-digit-year form, otherwise
                // ParseExact throws.
                DatePickerDate.Date = DateTime.ParseExact(objForLstTimeSheetDtl.ActivityDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                PckrActivityType.SelectedIndexChanged += PckrActivityType_SelectedIndexChanged;

                PckrSelfActivity.Items.Clear();
                PckrSelfActivity.SelectedIndexChanged += PckrSelfActivity_SelectedIndexChanged;

                PckrSelfActivity.IsEnabled = true;

                if (App.CheckInternetConnection())
                {
                    actIndicator1.IsRunning = true;
                    MakeControlDisable(false);
                    // The self-activity list is loaded directly for the stored type code, because
                    // the type picker's handler is detached while the stored type is selected.
                    await CallGetWebService_ActivityType();

                    await CallGetWebService_SelfActivity(objForLstTimeSheetDtl.ActivityTypeCd);
                    MakeControlDisable(true);
                    actIndicator1.IsRunning = false;

                    // Selecting the stored type with the handler attached would clear and reload
                    // the self-activity list just loaded, so the handler is removed and the code
                    // is set by hand.
                    PckrActivityType.SelectedIndexChanged -= PckrActivityType_SelectedIndexChanged;
                    PckrActivityType.SelectedIndex = PckrActivityType.Items.IndexOf(objForLstTimeSheetDtl.ActivityTypeNm);
                    PickedActivityType = objForLstTimeSheetDtl.ActivityTypeCd;
                    PckrActivityType.SelectedIndexChanged += PckrActivityType_SelectedIndexChanged;

                    // Same pattern for the self-activity picker: select the stored text silently,
                    // then set its code directly.
                    PckrSelfActivity.SelectedIndexChanged -= PckrSelfActivity_SelectedIndexChanged;
                    PckrSelfActivity.SelectedIndex = PckrSelfActivity.Items.IndexOf(objForLstTimeSheetDtl.SelfActivityNm);
                    PckrSelfActivity.SelectedIndexChanged += PckrSelfActivity_SelectedIndexChanged;
                    PickedSelfActivity = objForLstTimeSheetDtl.SelfActivityCd;
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
                }

                // A flag equal to the placeholder resource leaves nothing selected, "Productive"
                // selects index 1, and any other value selects index 2.
                if (objForLstTimeSheetDtl.Flag == AppResources.PHFlag)
                {
                    Pckrflags.SelectedIndex = -1;
                }
                else if (objForLstTimeSheetDtl.Flag == "Productive")
                {
                    Pckrflags.SelectedIndex = 1;
                }
                else
                {
                    Pckrflags.SelectedIndex = 2;
                }

                // The times are set before PropertyChanged is attached, so loading them does not
                // run Time_diff and the stored WorkHr is shown unchanged.
                TimeSpan time1 = TimeSpan.Parse(objForLstTimeSheetDtl.FromTime);
                TimePckrFromTime.Time = time1;
                TimePckrFromTime.PropertyChanged += TimePicker_PropertyChanged;

                TimeSpan time2 = TimeSpan.Parse(objForLstTimeSheetDtl.ToTime);
                TimePckrToTime.Time = time2;
                TimePckrToTime.PropertyChanged += TimePicker_PropertyChanged;

                lblTotalWorkingHours.Text = Final_Working_Hours = objForLstTimeSheetDtl.WorkHr;
                txtboxReason.Text = objForLstTimeSheetDtl.WorkDetail;
            }
            else
            {
                // Insert mode: the date defaults to today, and the self-activity picker stays
                // disabled until an activity type is chosen.
                DatePickerDate.Date = DateTime.Now;
                DatePickerDate.MaximumDate = DateTime.Now;

                PckrSelfActivity.IsEnabled = false;

                // The self-activity handler reads Items[SelectedIndex], which would throw for
                // index -1, so both handlers are detached while the selection is reset.
                PckrActivityType.SelectedIndexChanged -= PckrActivityType_SelectedIndexChanged;
                PckrActivityType.SelectedIndex = -1;
                PckrActivityType.SelectedIndexChanged += PckrActivityType_SelectedIndexChanged;

                PckrSelfActivity.SelectedIndexChanged -= PckrSelfActivity_SelectedIndexChanged;
                PckrSelfActivity.SelectedIndex = -1;
                PckrSelfActivity.SelectedIndexChanged += PckrSelfActivity_SelectedIndexChanged;


                if (App.CheckInternetConnection())
                {
                    actIndicator1.IsRunning = true;
                    MakeControlDisable(false);
                    await CallGetWebService_ActivityType();
                    MakeControlDisable(true);
                    actIndicator1.IsRunning = false;
                    stkMain.IsEnabled = true;
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
                }

                Pckrflags.SelectedIndex = -1;

                TimePckrFromTime.PropertyChanged += TimePicker_PropertyChanged;

                TimePckrToTime.PropertyChanged += TimePicker_PropertyChanged;

                // The label and the working hours start at zero, which the save validation rejects
                // until valid times are picked.
                lblTotalWorkingHours.Text = Final_Working_Hours = "00:00";

                txtboxReason.Text = string.Empty;
            }
        }

        /// <summary>
        /// Without these removals each later OnAppearing would add another copy of every handler,
        /// and a save click would post more than once.
        /// </summary>
        protected override void OnDisappearing()
        {
            PckrActivityType.SelectedIndexChanged -= PckrActivityType_SelectedIndexChanged;
            PckrSelfActivity.SelectedIndexChanged -= PckrSelfActivity_SelectedIndexChanged;

            btnTimeSheetEntrysave.Clicked -= BtnTimeSheetEntrysave_Clicked;
            btnTimeSheetEntrycancel.Clicked -= BtnTimeSheetEntrycancel_Clicked;

            TimePckrFromTime.PropertyChanged -= TimePicker_PropertyChanged;
            TimePckrToTime.PropertyChanged -= TimePicker_PropertyChanged;
        }

        /// <summary>
        /// Only changes to Time recompute the hours; other property changes on the time pickers are
        /// ignored.
        /// </summary>
        private void TimePicker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
            {
                Time_diff();
            }
        }
      
        /// <summary>
        /// On success the type picker is rebuilt from the response; a false Flag shows the server
        /// message and disables the picker, and a null response shows a server error.
        /// </summary>
        async Task CallGetWebService_ActivityType()
        {
            try
            {
                RootObject_LstListComboData objRootObject_LstListComboData = await GetResponseFromWebService.GetResponse<RootObject_LstListComboData>(ServiceURL.GetActivityType);
                if (objRootObject_LstListComboData != null)
                {
                    if (objRootObject_LstListComboData.Flag)
                    {
                        // Every item is added under its code, so a repeated code throws in Add and
                        // the catch below leaves the picker with its previous items.
                        DicObjActivityType = new Dictionary<string, string> { { "", AppResources.PHActivityType } };

                        foreach (var item in objRootObject_LstListComboData.lstListComboData)
                        {
                            DicObjActivityType.Add(item.Value, item.Text);
                        }
                        
                        // The picker is cleared only after the dictionary is built, so its texts
                        // always correspond to the current dictionary.
                        PckrActivityType.Items.Clear();
                        foreach (var item in DicObjActivityType.Values)
                        {
                            PckrActivityType.Items.Add(item);
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, objRootObject_LstListComboData.Message, "OK");

                        PckrActivityType.IsEnabled = false;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        /// <summary>
        /// The type code goes into the query string; for example a code "A1" requests
        /// GetSelfActivity followed by "ActivityTypeCd=A1".
        /// </summary>
        async Task CallGetWebService_SelfActivity(string strkey)
        {
            try
            {
                RootObject_LstListComboData objRootObject_LstListComboData = await GetResponseFromWebService.GetResponse<RootObject_LstListComboData>(ServiceURL.GetSelfActivity + "ActivityTypeCd=" + strkey);
                if (objRootObject_LstListComboData != null)
                {
                    if (objRootObject_LstListComboData.Flag)
                    {
                        // Unlike the activity-type loader, this one does not clear the picker;
                        // callers clear PckrSelfActivity first.
                        DicObjSelfActivity = new Dictionary<string, string> { { "", AppResources.PHSelfActivity } };

                        // A successful response with no list leaves the dictionary holding only
                        // the placeholder and adds nothing to the picker.
                        if (objRootObject_LstListComboData.lstListComboData != null)
                        {
                            foreach (var item in objRootObject_LstListComboData.lstListComboData)
                            {
                                DicObjSelfActivity.Add(item.Value, item.Text);
                            }

                            foreach (var item in DicObjSelfActivity.Values)
                            {
                                PckrSelfActivity.Items.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // A false Flag disables the picker without a message.
                        PckrSelfActivity.IsEnabled = false;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }
        
        /// <summary>
        /// Builds the form from the current page state and posts it; callers must have validated it
        /// first, because Items[SelectedIndex] on the flag picker needs an index of 0 or more.
        /// </summary>
        async Task CallPostWebService()
        {
            objTimeSheetEntryFormClass = new TimeSheetEntryFormClass
            {
                OpFlag = OpFlag,
                pdailyId = pdailyId,
                EmpCd = EmpCode,
                ActivityDate = App.GetDate(DatePickerDate.Date),
                ActivityTypeCd = PickedActivityType,
                SelfActivityCd = PickedSelfActivity,
                Flag = Pckrflags.Items[Pckrflags.SelectedIndex],
                FromTime = TimePckrFromTime.Time.ToString("hh\\:mm"),
                ToTime = TimePckrToTime.Time.ToString("hh\\:mm"),
                WorkHr = Final_Working_Hours,
                WorkDetail = txtboxReason.Text.Trim()
            };
            // On success the form is cleared; in update mode the page is then popped, while in
            // insert mode it stays open for another entry.
            var JSON_Data = JsonConvert.SerializeObject(objTimeSheetEntryFormClass);
            RootObject_PostTimeSheetEntry objRootObject_PostTimeSheetEntry = await GetResponseFromWebService.GetResponsePostData<RootObject_PostTimeSheetEntry>(ServiceURL.PostDailyTimeSheet, JSON_Data);
            if (objRootObject_PostTimeSheetEntry != null)
            {
                if (objRootObject_PostTimeSheetEntry.Flag)
                {
                    HelperToast.LongMessage(objRootObject_PostTimeSheetEntry.Message);
                    ClearForm();
                    if (objTimeSheetEntryFormClass.OpFlag == "U")
                    {
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LMessage, objRootObject_PostTimeSheetEntry.Message, "OK");
                }
            }
            else
            {
                await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
            }
        }
        
        /// <summary>
        /// Maps the picked text back to its type code and reloads the self-activity list for that
        /// code.
        /// </summary>
        async void PckrActivityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker objActivityType = sender as Picker;

                // FirstOrDefault on no match yields a default pair whose Key is null, and the null
                // check below then skips the reload.
                var ObjOpFlagwiseGetActivityType = DicObjActivityType.FirstOrDefault(x => x.Value == objActivityType.Items[objActivityType.SelectedIndex]).Key;
                PickedActivityType = ObjOpFlagwiseGetActivityType;


                if (ObjOpFlagwiseGetActivityType != null)
                {
                    if (App.CheckInternetConnection())
                    {
                        // Picker items exist only after the dictionary has been built, so a
                        // non-zero count means DicObjSelfActivity is non-null and safe to clear.
                        if (PckrSelfActivity.Items.Count > 0)
                        {
                            DicObjSelfActivity.Clear();
                            PckrSelfActivity.Items.Clear();
                        }

                        PckrSelfActivity.IsEnabled = true;

                        actIndicator2.IsRunning = true;
                        await CallGetWebService_SelfActivity(ObjOpFlagwiseGetActivityType);
                        actIndicator2.IsRunning = false;

                    }
                    else
                    {
                        await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }
        
        /// <summary>
        /// Stores the code of the picked self activity; the placeholder maps back to the empty key.
        /// </summary>
        void PckrSelfActivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker objSelfActivity = sender as Picker;

            var ObjOpFlagWiseSelfActivity = DicObjSelfActivity.FirstOrDefault(x => x.Value == objSelfActivity.Items[objSelfActivity.SelectedIndex]).Key;
            PickedSelfActivity = ObjOpFlagWiseSelfActivity;
        }

        /// <summary>
        /// The save button is disabled while this runs so repeated taps cannot start a second post,
        /// and it is enabled again after the checks or the post.
        /// </summary>
        async void BtnTimeSheetEntrysave_Clicked(object sender, EventArgs e)
        {
            try
            {
                btnTimeSheetEntrysave.IsEnabled = false;

                // Checks run in order and only the first failure is reported, so the post is
                // reached only when every earlier check passes.
                if (string.IsNullOrEmpty(EmpCode))
                {
                    await DisplayAlert(AppResources.LMessage, "Employee code is null", "OK");
                }
                else if (string.IsNullOrEmpty(PickedActivityType) || PickedActivityType == "-1" || PckrActivityType.SelectedIndex == -1)
                {
                    await DisplayAlert(AppResources.LMessage, "Please Select Activity Type", "OK");
                }
                else if (Pckrflags.SelectedIndex == -1 || Pckrflags.SelectedIndex == 0)
                {
                    await DisplayAlert(AppResources.LMessage, "Please Select Flag Type", "OK");
                }
                else if (Time_diff() == 1)
                {
                    // Time_diff returns 1 when To is earlier than From, 2 when they are equal, and
                    // 0 otherwise; it also updates the label and Final_Working_Hours.
                    await DisplayAlert(AppResources.LMessage, "From Time Should be less than To Time", "Ok");
                    lblTotalWorkingHours.Text = "00:00";
                }
                else if (Time_diff() == 2)
                {
                    await DisplayAlert(AppResources.LMessage, "From Time and To Time should not be same", "Ok");
                    lblTotalWorkingHours.Text = "00:00";
                }
                else if (string.IsNullOrEmpty(lblTotalWorkingHours.Text) || lblTotalWorkingHours.Text == "00:00")
                {
                    // The label holds "00:00" whenever Time_diff found a negative or zero span, so
                    // this also catches those cases.
                    await DisplayAlert(AppResources.LMessage, "Total Working hours should not be null", "OK");
                }
                else if (Final_Working_Hours == "00:00")
                {
                    await DisplayAlert(AppResources.LMessage, "From Time and To Time Should not be equal", "OK");
                }
                else if (string.IsNullOrEmpty(txtboxReason.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, "Reason should not be blank", "OK");
                }
                else if (App.CheckInternetConnection())
                {
                    // All inputs are disabled during the post and re-enabled afterwards.
                    actIndicator2.IsRunning = true;
                    MakeControlDisable(false);
                    await CallPostWebService();                   
                    MakeControlDisable(true);
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
                }
                btnTimeSheetEntrysave.IsEnabled = true;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        /// <summary>
        /// Update mode is recognized by the save button's text, which OnAppearing sets to the
        /// update caption and ClearForm sets back to the save caption.
        /// </summary>
        async void BtnTimeSheetEntrycancel_Clicked(object sender, EventArgs e)
        {
            if (btnTimeSheetEntrysave.Text == AppResources.BUpdate)
            {
                ClearForm();
                await Navigation.PopAsync();
            }
            else
            {
                ClearForm();
            }
        }

        /// <summary>
        /// Computes To minus From, shows it on the label and returns a status code: for From 09:30
        /// and To 18:15 the span is 08:45, so the label shows "08:45" and 0 is returned.
        /// </summary>
        public int Time_diff()
        {
            try
            {
                // Time Difference
                TimeSpan DuratinDiff = TimePckrToTime.Time - TimePckrFromTime.Time;

                // The custom "hh\:mm" format prints no sign, so a span of minus nine hours becomes
                // "09:00"; the sign check below therefore uses the default ToString.
                Final_Working_Hours = DuratinDiff.ToString("hh\\:mm");

                // For From 18:00 and To 09:00 the default string is "-09:00:00", which contains
                // "-", so the label is zeroed and 1 is returned.
                if (DuratinDiff.ToString().Contains("-"))
                {
                    lblTotalWorkingHours.Text = "00:00";
                    return 1;
                }
                else if (Final_Working_Hours == "00:00")
                {
                    // Equal times give "00:00" and return 2.
                    lblTotalWorkingHours.Text = "00:00";
                    return 2;
                }
                else
                {
                    lblTotalWorkingHours.Text = Final_Working_Hours;
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Returns the page to insert mode with empty fields, so a later save creates a new record
        /// rather than updating the previous one.
        /// </summary>
        private void ClearForm()
        {
            try
            {
                DatePickerDate.MaximumDate = DateTime.Now;

                // Handlers are detached while the selections go to -1, because their lookups would
                // index the items with -1.
                PckrActivityType.SelectedIndexChanged -= PckrActivityType_SelectedIndexChanged;
                PckrActivityType.SelectedIndex = -1;
                PckrActivityType.SelectedIndexChanged += PckrActivityType_SelectedIndexChanged;

                PckrSelfActivity.SelectedIndexChanged -= PckrSelfActivity_SelectedIndexChanged;
                PckrSelfActivity.SelectedIndex = -1;
                PckrSelfActivity.SelectedIndexChanged += PckrSelfActivity_SelectedIndexChanged;

                PckrSelfActivity.IsEnabled = false;
                Pckrflags.SelectedIndex = -1;

                // Both times become midnight; the time-picker handler stays attached, so Time_diff
                // runs and leaves the label at "00:00".
                TimePckrFromTime.Time = DateTime.MinValue.TimeOfDay;
                TimePckrToTime.Time = DateTime.MinValue.TimeOfDay;
                lblTotalWorkingHours.Text = "00:00";
                txtboxReason.Text = "";

                btnTimeSheetEntrysave.Text = AppResources.BSave;

                // Resetting the mode and id here is what makes a save after a cancel or a
                // successful insert create a new entry.
                OpFlag = "I";
                pdailyId = "0";
                PickedActivityType = string.Empty;
                PickedSelfActivity = string.Empty;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Passing false disables the inputs and detaches the activity-type handler, and passing
        /// true re-enables them and attaches the handler again.
        /// </summary>
        private void MakeControlDisable(bool VisibilityFlag)
        {
            try
            {
                PckrActivityType.IsEnabled = VisibilityFlag;
                Pckrflags.IsEnabled = VisibilityFlag;
                TimePckrToTime.IsEnabled = VisibilityFlag;
                TimePckrFromTime.IsEnabled = VisibilityFlag;
                txtboxReason.IsEnabled = VisibilityFlag;
                btnTimeSheetEntrycancel.IsEnabled = VisibilityFlag;
                btnTimeSheetEntrysave.IsEnabled = VisibilityFlag;
                // In update mode the date picker stays disabled even when the other controls are
                // enabled, keeping the stored entry's date fixed.
                DatePickerDate.IsEnabled = VisibilityFlag && OpFlag != "U";

                if (VisibilityFlag)
                {
                    PckrActivityType.SelectedIndexChanged += PckrActivityType_SelectedIndexChanged;
                }
                else
                {
                    PckrActivityType.SelectedIndexChanged -= PckrActivityType_SelectedIndexChanged;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Back replaces the whole main page with a new menu page instead of popping this one;
        /// returning true stops the default back navigation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        #region FavoriteButton

        /// <summary>
        /// Both fields take the repository's StatusMessage right after each repository call;
        /// isExists equal to "1" means the page is already a favorite.
        /// </summary>
        private String isExists = "";
        private String favoriteStatus = "";

        /// <summary>
        /// Called from the constructors after InitializeComponent, so Title is already set when it
        /// is used as the favorite key.
        /// </summary>
        void AddFavoriteImage()
        {
            isExists = string.Empty;
            //If already in favorite
            CheckFavorite();

            ToolbarItem tbi = null;
            // The toolbar item's own command is empty; the toggle logic lives in the Clicked
            // handler attached below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {

            }, ToolbarItemOrder.Default, 0);

            ToolbarItems.Add(tbi);

            
            // The starting icon reflects the CheckFavorite result obtained above.
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {
                // The current icon file name is the toggle state: the normal icon means not a
                // favorite, so a click adds the page and switches to the hover icon.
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

        void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists=="1")
            {
                tbi.Icon ="favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }

        public void SetFavorite()
        {
            // The favorite is stored with the page title and the ToString of the page on top of
            // the navigation stack.
            Page currentPage = (Page)Navigation.NavigationStack.LastOrDefault();

            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, currentPage.ToString(), 
                                                                 App.MyEmployeeId);
            // StatusMessage is read right after the call, since the repository reports its result
            // there.
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// Sets isExists from the repository's status message, which SetFavoriteImage then compares
        /// with "1".
        /// </summary>
        public void CheckFavorite()
        { 
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists   = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        #endregion
    }
}
