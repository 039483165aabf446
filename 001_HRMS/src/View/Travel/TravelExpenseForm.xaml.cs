/*
 * Code-behind for a travel expense form that lets an employee record six kinds of expense against
 * one travel application, with each kind shown in its own section (A to F). The constructor takes
 * the SbFindMode object, keeps its expense id, creates the local repositories and limits every
 * date picker to the trip's date range. OnAppearing and OnDisappearing attach and detach the same
 * button and amount handlers as a pair, and OnDisappearing saves the visible section in
 * App.ExpenseType so the next OnAppearing reopens it. The web-service methods fill lookup pickers
 * and get an expense id; any failure is shown in an alert or logged to the console.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using HRMS.AppResource;
// using HRMS.DataModelLayer.Model;
// using HRMS.DependencyServices;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableRepository;
using HRMS.View.MenuMaster;
// using HRMS.View.PopUpPages.PopUpScrollPage;
// using HRMS.View.PopUpPages;
// using HRMS.View.Travel.Fragment;
// using HRMS.View.TravelApply_Page;


namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        #region Variable
        /// <summary>
        /// Holds the travel application the page was opened for; the constructor replaces this
        /// empty instance with the one passed in, and its dates and ids drive the rest of the page.
        /// </summary>
        SbFindMode AppFindObj = new SbFindMode();
        /// <summary>
        /// Maps each travel mode shown in PckrTravelMode_A to the code that is sent to the service,
        /// e.g. choosing "Railway" gives "RR".
        /// </summary>
        Dictionary<string, string> DicTravelMode = new Dictionary<string, string>
        {
            { "Air", "AT" },
            { "Railway", "RR" },
            { "Bus", "BS"}
        };

        /// <summary>
        /// Unlike DicTravelMode, the lookup dictionaries filled from the service are keyed by the
        /// service's Value, with the display Text as the value.
        /// </summary>
        Dictionary<string, string> DicTraveClass_A = new Dictionary<string, string>();
        Dictionary<string, string> DicOtherType_F = new Dictionary<string, string>();
        Dictionary<string, string> DicTraveClass_B = new Dictionary<string, string>();

        /// <summary>
        /// Maps each vehicle type shown in PckVehicalType_E to its service code; the keys are added
        /// to the picker in this order, so "Four Wheeler(AC)" comes second even though its code is
        /// "3".
        /// </summary>
        Dictionary<string, string> DicVehichleType = new Dictionary<string, string>
        {
            { "Two Wheeler", "1" },
            { "Four Wheeler(AC)",  "3"},
            { "Four Wheeler(Non AC)", "2"}
        };

        /// <summary>
        /// These start empty and are only declared here; no code in this file reads or writes them.
        /// </summary>
        string OldDistance_E = "";
        string OldAmount_F = "";
        string OldAmount_D = "";
        string OldAmount_C = "";
        string OldAmount_E = "";
        string OldAmount_B = "";
        string OldAmount_A = "";
        #endregion

        #region Constructor
        /// <summary>
        /// The page takes all of its travel context from findobj, so TravelFromDate and
        /// TravelToDate must be in dd/MM/yyyy form for the date limits below to be set.
        /// </summary>
        public TravelExpenseForm (SbFindMode findobj)
        {
            // Any exception, such as a date string that does not match the format, is written to
            // the console and the page is still built; pickers after the failing line keep their
            // default limits.
            try
            {
                // Must run before any named control is touched, because it creates the controls
                // from the XAML.
                InitializeComponent();

                NavigationPage.SetBackButtonTitle(this, "");
                FromDropdown = false;
                FromPopUp = false;
                FromAttachmentPopup = false;
                AttachmentType = "";
                AppFindObj = findobj;

                // Both copies start empty and take the application's existing expense id when it
                // has one; GetExpenseId later relies on strExpenseId being empty to decide whether
                // to ask the service for a new id.
                strExpenseId = string.Empty;
                strExpenseId1 = string.Empty;
                if (!string.IsNullOrEmpty(AppFindObj.TravelExpenseApplicationID))
                {
                    strExpenseId = AppFindObj.TravelExpenseApplicationID;
                    strExpenseId1 = AppFindObj.TravelExpenseApplicationID;
                }

                // Clears any city chosen earlier, so OnAppearing shows the "select city" prompt
                // until a city is picked on this page.
                SelectedTravelCity.Text = null;
                SelectedTravelCity.Value = null;

                // Reset to 0 so the first OnAppearing opens the first expense section;
                // OnDisappearing changes this value later.
                App.ExpenseType = 0;
                FromGallery = false;

                // Creates the six expense repositories on MenuMaster's static fields, all using
                // App._dbpath, so each new page replaces the instances that are shared there.
                HRMS.View.MenuMaster.MenuMaster.repoTravelModeRepository = new TravelModeRepository(App._dbpath);
                HRMS.View.MenuMaster.MenuMaster.repoLocalConveyanceRepository = new LocalConveyanceRepository(App._dbpath);
                HRMS.View.MenuMaster.MenuMaster.repoLodgingExpenseRepository = new LodgingExpenseRepository(App._dbpath);
                HRMS.View.MenuMaster.MenuMaster.repoMealExpenseRepository = new MealExpenseRepository(App._dbpath);
                HRMS.View.MenuMaster.MenuMaster.repoPersonalConveyanceRepository = new PersonalConveyanceRepository(App._dbpath);
                HRMS.View.MenuMaster.MenuMaster.repoOtherExpenseRepository = new OtherExpenseRepository(App._dbpath);


                // Every expense date picker gets the same lower limit, the trip's start date; for
                // example a trip from 10/03/2024 lets no expense be dated 09/03/2024.
                DpckrTravelDate_A.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrTravelDate_B.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_C.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DPckrFromDate_C.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DPckrToDate_C.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_D.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_E.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_F.MinimumDate = DateTime.ParseExact(findobj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                // The upper limit is the trip's end date, so together with the lines above every
                // expense date must fall inside the trip.
                DpckrTravelDate_A.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrTravelDate_B.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_C.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DPckrFromDate_C.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DPckrToDate_C.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_D.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_E.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DpckrExpense_F.MaximumDate = DateTime.ParseExact(findobj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        #endregion
        #region ------------- Overrides Events ----------
        /// <summary>
        /// Runs each time the page is shown, and also when the expense-type popup closes, because
        /// ExpenseTypeFrameTapped calls it from the popup's Disappearing event. While FromPopUp is
        /// true the whole setup block is skipped and only the handlers and camera check below run.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The picker fills, list handlers and form visibility are set only when the page is
            // not coming back from a popup.
            if (!FromPopUp)
            {
                // Reopens the section saved in App.ExpenseType, so the section the user was on
                // when the page last disappeared is shown again.
                if(App.ExpenseType != 0)
                {
                    await ExpeseSelectionChanged(App.ExpenseType);
                }
                else
                {
                    await ExpeseSelectionChanged(0);
                }

                // The chosen city is shown on the lodging section's label only while the lodging
                // section is active; otherwise the label goes back to the prompt text.
                if (!string.IsNullOrEmpty(SelectedTravelCity.Text) && lblExpenseType.Text == AppResources.LTravelLodgingExp)
                {
                    lblCity.Text = SelectedTravelCity.Text;
                }
                else
                {
                    lblCity.Text = AppResources.LSelectCity;
                }

                // The same rule applies to the meals section's own city label, so a city chosen
                // for one section is not shown on the other.
                if (!string.IsNullOrEmpty(SelectedTravelCity.Text) && lblExpenseType.Text == AppResources.LTravelMealsExp)
                {
                    lblCity_D.Text = SelectedTravelCity.Text;
                }
                else
                {
                    lblCity_D.Text = AppResources.LSelectCity;
                }

                // Recomputes the lodging day count whenever either date changes, counting both
                // ends: from 10/03 to 12/03 is a difference of 2 days, shown as "3", and the same
                // date twice is shown as "1".
                DPckrFromDate_C.DateSelected += (sender, e) =>
                {
                    if ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays == 0)
                    {
                        TxtLodgingDays_C.Text = "1";
                    }
                    else if ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays != 0)
                    {
                        TxtLodgingDays_C.Text = ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays + 1).ToString();
                    }
                };
                // Same calculation as the From picker, so the count stays right whichever date the
                // user changes last.
                DPckrToDate_C.DateSelected += (sender, e) =>
                {
                    if ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays == 0)
                    {
                        TxtLodgingDays_C.Text = "1";
                    }
                    else if ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays != 0)
                    {
                        TxtLodgingDays_C.Text = ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays + 1).ToString();
                    }
                };

                // Shows every date picker as dd/MM/yyyy, the same format the trip dates are parsed
                // from.
                DpckrExpense_C.Format = "dd/MM/yyyy";
                DpckrExpense_D.Format = "dd/MM/yyyy";
                DpckrExpense_E.Format = "dd/MM/yyyy";
                DpckrExpense_F.Format = "dd/MM/yyyy";
                DPckrFromDate_C.Format = "dd/MM/yyyy";
                DPckrToDate_C.Format = "dd/MM/yyyy";
                DpckrTravelDate_A.Format = "dd/MM/yyyy";
                DpckrTravelDate_B.Format = "dd/MM/yyyy";



                // Re-reads the expense id each time the page appears, which can clear an id from
                // GetExpenseId when the application itself has none.
                if (AppFindObj != null)
                {
                    strExpenseId = AppFindObj.TravelExpenseApplicationID;
                    // When the application is already approved, or there is no internet
                    // connection, all six entry forms and their MaxMin toggles are hidden so no
                    // new expense can be entered.
                    if ((!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved")) || !App.CheckInternetConnection())
                    {
                        MaxMin_A.IsVisible = false;
                        MaxMin_B.IsVisible = false;
                        MaxMin_C.IsVisible = false;
                        MaxMin_D.IsVisible = false;
                        MaxMin_E.IsVisible = false;
                        MaxMin_F.IsVisible = false;

                        FormA.IsVisible = false;
                        FormB.IsVisible = false;
                        FormC.IsVisible = false;
                        FormD.IsVisible = false;
                        FormE.IsVisible = false;
                        FormF.IsVisible = false;


                    }
                }
                // Shows the travel application id in the page header label.
                AppID.Text = AppFindObj.ApplicationID;
                // The fill is skipped when the picker already has items, because OnAppearing runs
                // many times and would otherwise add the modes again.
                if(PckrTravelMode_A.Items.Count <= 0)
                {
                    foreach (var item in DicTravelMode.Keys)
                    {
                        PckrTravelMode_A.Items.Add(item);
                    }
                }
                if(PckVehicalType_E.Items.Count <= 0)
                {
                    foreach (var item in DicVehichleType.Keys)
                    {
                        PckVehicalType_E.Items.Add(item);
                    }
                }

                // The class and other-type lists come from the service, so they are only fetched
                // when online and only while their dictionaries are still empty.
                if (App.CheckInternetConnection())
                {
                    if(DicTraveClass_B.Count <= 0)
                    {
                        await GetTravelClass_B();
                    }
                    if(DicOtherType_F.Count <= 0)
                    {
                        await GetTravelOtherType();
                    }
                }

                // The bill choice for the meals section is a fixed Yes/No list, added once.
                if(PckrIsBill_D.Items.Count == 0)
                {
                    PckrIsBill_D.Items.Add("Yes");
                    PckrIsBill_D.Items.Add("No");
                }

                // Each list clears its own selection right after a tap, so no row stays
                // highlighted and the same row can be tapped again.
                lst_A.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                lst_B.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                lst_C.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                lst_D.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                lst_E.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                lst_F.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };

                // The GrandLst lists get the same selection-clearing handler as lst_A to lst_F.
                GrandLstA.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                GrandLstB.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                GrandLstC.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                GrandLstD.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                GrandLstE.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
                GrandLstF.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };
            }

            // These handlers are attached on every appearance, even after a popup, and
            // OnDisappearing detaches the same set, so each button and entry has exactly one copy
            // attached while the page is visible.
            btnSubmit_A.Clicked += BtnSubmit_A_Clicked;
            btnCancel_A.Clicked += BtnCancel_A_Clicked;

            btnSubmit_B.Clicked += BtnSubmit_B_Clicked;
            btnCancel_B.Clicked += BtnCancel_B_Clicked;

            btnSubmit_C.Clicked += BtnSubmit_C_Clicked;
            btnCancel_C.Clicked += BtnCancel_C_Clicked;

            btnSubmit_D.Clicked += BtnSubmit_D_Clicked;
            btnCancel_D.Clicked += BtnCancel_D_Clicked;

            btnSubmit_E.Clicked += BtnSubmit_E_Clicked;
            btnCancel_E.Clicked += BtnCancel_E_Clicked;

            btnSubmit_F.Clicked += BtnSubmit_F_Clicked;
            btnCancel_F.Clicked += BtnCancel_F_Clicked;



            // All six browse buttons share one handler, which has to find out from the sender
            // which section it belongs to.
            BtnBrowse_A.Clicked += BtnBrowseClicked;
            BtnBrowse_B.Clicked += BtnBrowseClicked;
            BtnBrowse_E.Clicked += BtnBrowseClicked;
            BtnBrowse_C.Clicked += BtnBrowseClicked;
            BtnBrowse_D.Clicked += BtnBrowseClicked;
            BtnBrowse_F.Clicked += BtnBrowseClicked;

            // Amount and distance entries use the custom EntryTextChanged event, not TextChanged,
            // and each has its own handler.
            TxtAmount_A.EntryTextChanged += TxtAmount_A_TextChanged;
            TxtAmount_B.EntryTextChanged += TxtAmount_B_TextChanged;
            TxtAmount_E.EntryTextChanged += TxtAmount_E_TextChanged;


            TxtExpenseAmount_C.EntryTextChanged += TxtExpenseAmount_C_TextChanged;
            TxtExpenseAmount_D.EntryTextChanged += TxtExpenseAmount_D_TextChanged;
            TxtExpenseAmount_F.EntryTextChanged += TxtExpenseAmount_F_TextChanged;

            TxtDistance_E.EntryTextChanged += TxtDistance_E_TextChanged;

            // The camera permission check runs last, after the form is wired up.
            await CheckCameraPermission();

        }

        /// <summary>
        /// Detaches every handler attached at the end of OnAppearing, then saves which section is
        /// visible so the next OnAppearing reopens it.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            btnSubmit_A.Clicked -= BtnSubmit_A_Clicked;
            btnCancel_A.Clicked -= BtnCancel_A_Clicked;

            btnSubmit_B.Clicked -= BtnSubmit_B_Clicked;
            btnCancel_B.Clicked -= BtnCancel_B_Clicked;

            btnSubmit_C.Clicked -= BtnSubmit_C_Clicked;
            btnCancel_C.Clicked -= BtnCancel_C_Clicked;

            btnSubmit_D.Clicked -= BtnSubmit_D_Clicked;
            btnCancel_D.Clicked -= BtnCancel_D_Clicked;

            btnSubmit_E.Clicked -= BtnSubmit_E_Clicked;
            btnCancel_E.Clicked -= BtnCancel_E_Clicked;

            btnSubmit_F.Clicked -= BtnSubmit_F_Clicked;
            btnCancel_F.Clicked -= BtnCancel_F_Clicked;

            BtnBrowse_A.Clicked -= BtnBrowseClicked;
            BtnBrowse_B.Clicked -= BtnBrowseClicked;
            BtnBrowse_E.Clicked -= BtnBrowseClicked;
            BtnBrowse_C.Clicked -= BtnBrowseClicked;
            BtnBrowse_D.Clicked -= BtnBrowseClicked;
            BtnBrowse_F.Clicked -= BtnBrowseClicked;

            TxtAmount_A.EntryTextChanged -= TxtAmount_A_TextChanged;
            TxtAmount_B.EntryTextChanged -= TxtAmount_B_TextChanged;
            TxtAmount_E.EntryTextChanged -= TxtAmount_E_TextChanged;

            TxtExpenseAmount_C.EntryTextChanged -= TxtExpenseAmount_C_TextChanged;
            TxtExpenseAmount_D.EntryTextChanged -= TxtExpenseAmount_D_TextChanged;
            TxtExpenseAmount_F.EntryTextChanged -= TxtExpenseAmount_F_TextChanged;

            TxtDistance_E.EntryTextChanged -= TxtDistance_E_TextChanged;

            // The checks run in order A to F and do not stop, so if more than one stack were
            // visible the last one wins; if none is visible App.ExpenseType keeps its old value.
            if (StackA.IsVisible)
                App.ExpenseType = 0;
            if (StackB.IsVisible)
                App.ExpenseType = 1;
            if (StackC.IsVisible)
                App.ExpenseType = 2;
            if (StackD.IsVisible)
                App.ExpenseType = 3;
            if (StackE.IsVisible)
                App.ExpenseType = 4;
            if (StackF.IsVisible)
                App.ExpenseType = 5;
        }

        #endregion
        #region Event Click
        /// <summary>
        /// Opens the expense-type popup, but only when no request is running and no editor or
        /// amount, day or distance entry has focus, so a tap cannot switch sections while the user
        /// is typing.
        /// </summary>
        public async void ExpenseTypeFrameTapped(object sender, EventArgs args)
        {
            if (!MainIndicator.IsRunning && !EditorDetails_A.IsFocused && !EditorDetails_B.IsFocused && !EditorDetails_C.IsFocused && !EditorDetails_D.IsFocused && !EditorDetails_E.IsFocused && !EditorDetails_F.IsFocused 
                && !TxtAmount_A.IsFocused && !TxtAmount_B.IsFocused && !TxtExpenseAmount_C.IsFocused && !TxtExpenseAmount_D.IsFocused && !TxtAmount_E.IsFocused && !TxtExpenseAmount_F.IsFocused &&
                !TxtLodgingDays_C.IsFocused && !TxtDistance_E.IsFocused)
            {
                // A new popup is created on each tap, so these lambdas are attached to that
                // instance only.
                _ExpensePickerPopup = new ExpensePickerPopup();

                // Closing the popup runs OnAppearing again, which reads the section choice that
                // the popup stored.
                _ExpensePickerPopup.Disappearing += (temp, e) =>
                {
                    OnAppearing();
                };
                // Opening the popup runs OnDisappearing, which detaches the page's handlers and
                // saves the current section while the popup is on top.
                _ExpensePickerPopup.Appearing += (temp, e) =>
                {
                    OnDisappearing();
                };
                await this.Navigation.PushPopupAsync(_ExpensePickerPopup);
            }

           

        }

        #endregion
        #region --------------- Methods ---------------
        /// <summary>
        /// Makes sure strExpenseId holds an expense id before an expense is saved, asking the
        /// service for a new one only when none is known yet.
        /// </summary>
        public async Task GetExpenseId()
        {
            try
            {
                // The request sends the employee code and the travel application id; a response
                // with Flag true supplies the new id.
                if(string.IsNullOrEmpty(strExpenseId))
                {
                    var json = JsonConvert.SerializeObject(new HRMS.ServiceClasses.ServiceClasses.ExpenseId
                    {
                        EmpCd = App.MyEmployeeId,
                        TravelApplicationID = AppFindObj.ApplicationID
                    });

                    var res = await GetResponseFromWebService.GetResponsePostData<HRMS.ServiceClasses.ServiceClasses.RootObjectExpenseId>(ServiceURL.PostExpenseId, json);

                    if (res != null)
                    {
                        if (res.Flag == true)
                        {
                            // Storing the id here means later calls take the else branch and make
                            // no new request.
                            strExpenseId = res.TravelExpenseApplicationID;
                            return;
                        }
                        else
                        {
                            // When Flag is not true the service's own message is shown and
                            // strExpenseId stays empty, so the next call asks again.
                            await DisplayAlert(AppResources.LMessage, res.Message, AppResources.LOK);
                        }
                    }
                    else
                    {
                        // A null response is treated as a server error.
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                else
                {
                    // An id that already exists is replaced by the one the page was opened with,
                    // when the page was opened with one.
                    if (!string.IsNullOrEmpty(AppFindObj.TravelExpenseApplicationID))
                        strExpenseId = AppFindObj.TravelExpenseApplicationID;
                }
            }
            catch(Exception ex)
            {
                // Network and parsing errors are only logged, leaving strExpenseId as it was.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Fills the travel class picker for section A from the service, filtered by TravelModeKey,
        /// which is a code from DicTravelMode such as "AT" for Air.
        /// </summary>
        public async Task GetTravelClass(string TravelModeKey)
        {
            try
            {
                // The mode code is added to the URL as the TravelBy query value.
                var res = await GetResponseFromWebService.GetResponse<HRMS.ServiceClasses.ServiceClasses.RootobjectTravelClass_A>(ServiceURL.GetTravelClass + "?TravelBy=" + TravelModeKey);

                if (res != null)
                {
                    if (res.Flag == true)
                    {
                        // Each class is added to the picker by its text and to DicTraveClass_A by
                        // value; a value that is already in the dictionary makes Add throw, and
                        // the catch below only logs it, so the loop stops there.
                        foreach(var item in res.lstListComboData)
                        {
                            pckrTravelClass_A.Items.Add(item.Text);
                            DicTraveClass_A.Add(item.Value, item.Text);
                        }
                        // The class picker is enabled only after a successful load.
                        pckrTravelClass_A.IsEnabled = true;
                        return;
                    }
                    else
                    {
                        if(res.Flag == false)
                        {
                            await DisplayAlert(AppResources.LMessage, res.Message, AppResources.LOK);
                        }
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Loads the section B travel class list, which takes no parameter; OnAppearing calls it
        /// only while DicTraveClass_B is empty.
        /// </summary>
        public async Task GetTravelClass_B()
        {
            try
            {
                var res = await GetResponseFromWebService.GetResponse<HRMS.ServiceClasses.ServiceClasses.RootobjectTravelClass_A>(ServiceURL.GetTravelClass_B);

                if (res != null)
                {
                    if (res.Flag == true)
                    {
                        // Adds to both the picker and DicTraveClass_B, which also acts as the
                        // 'already loaded' flag OnAppearing checks.
                        foreach (var item in res.lstListComboData)
                        {
                            pckrTravelClass_B.Items.Add(item.Text);
                            DicTraveClass_B.Add(item.Value, item.Text);
                        }
                        return;
                    }
                    else
                    {
                        if(res.Flag == false)
                        {
                            await DisplayAlert(AppResources.LMessage, res.Message, AppResources.LOK);
                        }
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

        /// <summary>
        /// Loads the section F 'other expense' types valid for the trip's dates.
        /// </summary>
        public async Task GetTravelOtherType()
        {
            try
            {
                var FromDate = AppFindObj.TravelFromDate;
                var ToDate = AppFindObj.TravelToDate;
                // The trip dates go in as the raw strings from the application, in the same
                // dd/MM/yyyy form the constructor parses.
                var res = await GetResponseFromWebService.GetResponse<HRMS.ServiceClasses.ServiceClasses.RootObjectTravelOtherType>(ServiceURL.FillOtherTravelType + "?FromDate=" + FromDate + "&ToDate=" + ToDate);

                if (res != null)
                {
                    if (res.Flag == true)
                    {
                        // Items are added only when the picker is empty, but a successful response
                        // still counts as done.
                        if(OtherType_F.Items.Count <= 0)
                        {
                            foreach (var item in res.lstListComboData)
                            {
                                OtherType_F.Items.Add(item.Text);
                                // The index is set on every pass, so after the loop the first type
                                // is selected as the default.
                                OtherType_F.SelectedIndex = 0;
                                DicOtherType_F.Add(item.Value, item.Text);
                            }
                        }
                        return;
                    }
                    else
                    {
                        if(res.Flag == false)
                        {
                            // When Flag is false the service's message is shown and both the
                            // picker and DicOtherType_F stay empty, so the next OnAppearing tries
                            // again.
                            await DisplayAlert(AppResources.LMessage, res.Message, AppResources.LOK);
                        }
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
    }
}
