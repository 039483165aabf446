/*
 * Drives the screen for creating or editing a travel application. A constructor either fills the
 * location, purpose, date, address and remarks holders from an existing record or fills only
 * country and state from local storage. OnAppearing copies those holders into the labels, loads
 * the currency list and then the travel type list on first show, and wires the rule that the
 * domestic travel type selects the rupee currency. Save checks every field, then
 * SubmitTravelApplication posts it as JSON and ClearFormContent returns the form to new-entry
 * mode. Toolbar code toggles a favorite entry for this page, keyed by its title and the employee.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelApplicationForm : ContentPage
    {
        /// <summary>
        /// True only after the record constructor runs, even if it was given null. It makes the
        /// first appearance restore the record's travel type and currency, and it makes a submit an
        /// update. ClearFormContent sets it back to false.
        /// </summary>
        bool IsComesFromApplicationList;
        /// <summary>
        /// isExists takes the favorite repository's status message; SetFavoriteImage treats "1" as
        /// already a favorite.
        /// </summary>
        string isExists = "", favoriteStatus = "";
        /// <summary>
        /// Display text of the travel type containing "Domestic", set while the travel types load.
        /// It is compared against the picker item to decide when to force the rupee currency.
        /// </summary>
        string domesticTravelType = string.Empty;
        /// <summary>
        /// Rupee display label, set only when a currency item contains "Rs"; left empty, IndexOf
        /// returns -1 and the currency selection is cleared.
        /// </summary>
        string CurrencyType = string.Empty;
        /// <summary>
        /// Starts true and goes false as soon as a location frame is tapped. While it is true, a
        /// record being edited keeps its stored address instead of having it overwritten by the
        /// city name.
        /// </summary>
        bool Flag = true;
        string selectedTravelType, selectedCurrencyCode, selectedApplicationId, selectedAddress;
        SbFindMode Object = new SbFindMode();
        /// <summary>
        /// Both dictionaries map the server key to the display label shown in the picker. Submit
        /// looks them up in reverse by label, so the labels must stay in step with the picker
        /// items.
        /// </summary>
        Dictionary<string, string> DicTravelType = new Dictionary<string, string>();
        Dictionary<string, string> DicCurrency = new Dictionary<string, string>();
        /// <summary>
        /// Edit-mode constructor: copies the record into the selection holders and keeps its travel
        /// type, currency code and id, because the pickers are still empty until OnAppearing loads
        /// them.
        /// </summary>
        public TravelApplicationForm(SbFindMode Obj)
        {
            try
            {
                InitializeComponent();
                NavigationPage.SetBackButtonTitle(this, "");
                AddFavoriteImage();
                IsComesFromApplicationList = true;
                Object = Obj;
                if (Obj != null)
                {
                    SelectedCountry.Text = Obj.Country;
                    SelectedCountry.Value = Obj.CountryID;
                    SelectedState.Text = Obj.State;
                    SelectedState.Value = Obj.StateId;
                    SelectedCity.Text = Obj.City;
                    SelectedCity.Value = Obj.CityId;
                    SelectedTravelPurpose.Text = Obj.TravelPurpose;
                    SelectedTravelPurpose.Value = Obj.TravelPurposeId;
                    // Dates must be exactly dd/MM/yyyy. Any other text throws a FormatException,
                    // which the catch only logs, so the rest of the fields stay unset.
                    DatePickerFrom.Date = DateTime.ParseExact(Obj.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    DatePickerTo.Date = DateTime.ParseExact(Obj.TravelToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // selectedAddress keeps the stored address so OnAppearing can put it back
                    // after it syncs the city label.
                    EditorAddress.Text = selectedAddress = Obj.Address;
                    EditorRemarks.Text = Obj.Remarks;
                    SelectedTravelPurpose.Text = Obj.TravelPurpose;
                    selectedTravelType = Obj.TravelTypeNm;
                    selectedCurrencyCode = Obj.CurrencyCode;
                    selectedApplicationId = Obj.ApplicationID;
                    btnODsave.Text = "UPDATE";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// New-entry constructor: purpose and city start empty, and country and state default to
        /// the first locally stored row when storage returns a list.
        /// </summary>
        public TravelApplicationForm()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
            SelectedTravelPurpose.Text = null;
            SelectedTravelPurpose.Value = null;
            // Only null is checked here, so an empty list would fail at index 0.
            var listStorage = App.repoStorage.GetAllData();
            if (listStorage != null)
            {
                SelectedCountry.Text = listStorage[0].CountryName;
                SelectedCountry.Value = listStorage[0].CountryCd;
                SelectedState.Text = listStorage[0].StateName;
                SelectedState.Value = listStorage[0].StateCd;
            }
            else {
                SelectedCountry.Text = null;
                SelectedCountry.Value = null;
                SelectedState.Text = null;
                SelectedState.Value = null;
            }
            SelectedCity.Text = null;
            SelectedCity.Value = null;
            btnODsave.Text = "SAVE";
        }
        /// <summary>
        /// Runs on first show and again each time a pushed picker page is popped. It re-syncs the
        /// labels from the selection holders and loads the picker data only when it is missing.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Offline, every input and both buttons are disabled; the lists are not loaded and an
            // alert is shown further down.
            if (!App.CheckInternetConnection())
            {
                PckrTravelType.IsEnabled = false;
                FrmPurpose.IsEnabled = false;
                PickerCurrency.IsEnabled = false;
                FrmCity.IsEnabled = false;
                FrmState.IsEnabled = false;
                FrmCountry.IsEnabled = false;
                btnODsave.IsEnabled = false;
                btnODcancel.IsEnabled = false;
            }
            // A country label that is already filled but differs from the held country means the
            // country changed since the last display, so the state and city picked for the old
            // country are dropped. For example, label "A" with held "B" clears state and city,
            // while a "Select Country" label clears nothing.
            if (SelectedCountry != null && !string.IsNullOrEmpty(SelectedCountry.Text) && lblCountry.Text != "Select Country" && SelectedCountry.Text != lblCountry.Text)
            {
                SelectedState.Text = null;
                SelectedState.Value = null;
                SelectedCity.Text = null;
                SelectedCity.Value = null;
            }
            if (SelectedCountry != null && !string.IsNullOrEmpty(SelectedCountry.Text))
            { lblCountry.Text = SelectedCountry.Text; }
            else { lblCountry.Text = "Select Country"; }
            if (SelectedState != null && !string.IsNullOrEmpty(SelectedState.Text))
            {
                lblState.Text = SelectedState.Text;
            }
            else { lblState.Text = "Select State"; }
            // Compares against the label before it is updated, so this is true only for a city not
            // yet shown.
            bool cityChanged = SelectedCity.Text != lblCity.Text;
            if(cityChanged && !string.IsNullOrEmpty(SelectedCity.Text))
            {
                EditorAddress.Text = SelectedCity.Text;
            }
            if (SelectedCity != null && !string.IsNullOrEmpty(SelectedCity.Text))
            {
                lblCity.Text = SelectedCity.Text;
                if (cityChanged)
                {
                    EditorAddress.Text = lblCity.Text;
                    // On the first appearance of an edited record, before any frame tap, the
                    // stored address wins. Once a new city is chosen, the address becomes that
                    // city's name.
                    if (IsComesFromApplicationList && Flag)
                    {
                        EditorAddress.Text = selectedAddress;
                    }
                    else { EditorAddress.Text = SelectedCity.Text; }
                }
            }
            else { lblCity.Text = "Select City"; }
            if (SelectedTravelPurpose != null && !string.IsNullOrEmpty(SelectedTravelPurpose.Text))
            {
                lblTravelPurpose.Text = SelectedTravelPurpose.Text;
            }
            else { lblTravelPurpose.Text = "Select Purpose"; }
            // A domestic travel type selects the rupee currency; any other type clears the
            // currency so the user must choose one.
            PckrTravelType.SelectedIndexChanged += (sender, e) =>
            {
                if (PckrTravelType.SelectedIndex >= 0 && PckrTravelType.Items[PckrTravelType.SelectedIndex].Equals(domesticTravelType))
                {
                    int index = PickerCurrency.Items.IndexOf(CurrencyType);
                    PickerCurrency.SelectedIndex = Convert.ToInt32(index);
                }
                else
                {
                    PickerCurrency.SelectedIndex = -1;
                }
            };
            DatePickerFrom.Format = "dd/MM/yyyy";
            DatePickerTo.Format = "dd/MM/yyyy";
            // Both dates can be set at most 30 days ahead of now. Dates in the past are not
            // limited.
            DatePickerFrom.MaximumDate = DateTime.Now.AddDays(30);
            DatePickerTo.MaximumDate = DateTime.Now.AddDays(30);
            if (App.CheckInternetConnection())
            {
                Indicatior.IsRunning = true;
                // Taken before loading, so the edit-mode preselection below runs once and does not
                // overwrite picker choices on later appearances.
                bool firstLoad = DicTravelType.Count <= 0;
                // Currency must load first, because GetTravelType reads CurrencyType to preselect
                // the currency when it meets the domestic type.
                if (DicCurrency.Count <= 0) { await GetCurrency(); }
                if (DicTravelType.Count <= 0) { await GetTravelType(); }
                Indicatior.IsRunning = false;
                if (IsComesFromApplicationList && firstLoad)
                {
                    PckrTravelType.SelectedIndex = PckrTravelType.Items.IndexOf(selectedTravelType);
                    // Code "1" selects the first currency item, code "2" the second, and any other
                    // code falls back to the first, in the order GetCurrency added them.
                    if (selectedCurrencyCode == "1")
                    {
                        PickerCurrency.SelectedIndex = 0;
                    }
                    else if (selectedCurrencyCode == "2")
                    {
                        PickerCurrency.SelectedIndex = 1;
                    }
                    else { PickerCurrency.SelectedIndex = 0; }
                }
            }
            else { await this.DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK"); }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        /// <summary>
        /// Fills DicTravelType and the travel type picker from the service in response order. A
        /// false Flag shows the server message and a null response shows a server error. Any
        /// exception, including a duplicate key from Add, ends in the not-responding alert.
        /// </summary>
        public async Task GetTravelType()
        {
            try
            {
                var objResult = await GetResponseFromWebService.GetResponse<RootObjectCityTravelType>(ServiceURL.GetTravelType);
                if (objResult != null)
                {
                    if (objResult.Flag)
                    {
                        foreach (LstTravelType item in objResult.lstListComboData)
                        {
                            DicTravelType.Add(item.Value, item.Text);
                            PckrTravelType.Items.Add(item.Text);
                            // Each item containing "Domestic" becomes the selection, so if several
                            // match the last one wins. It then selects the rupee currency, or
                            // clears the currency when CurrencyType is empty.
                            if (item.Text.Contains("Domestic"))
                            {
                                PckrTravelType.SelectedIndex = PckrTravelType.Items.Count - 1;
                                domesticTravelType = item.Text;
                                if (PckrTravelType.Items[PckrTravelType.SelectedIndex].Equals(domesticTravelType))
                                {
                                    int index = PickerCurrency.Items.IndexOf(CurrencyType);
                                    PickerCurrency.SelectedIndex = Convert.ToInt32(index);
                                }
                            }
                        }
                    }
                    else if (!objResult.Flag)
                    {
                        await DisplayAlert(AppResources.LMessage, objResult.Message, "OK");
                    }
                }
                else { await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK"); }
            }
            catch (Exception ex)
            {
                if (ex != null)
                { await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, "OK"); Console.WriteLine(ex.Message); }
            }
        }
        /// <summary>
        /// Fills DicCurrency and the currency picker. Items whose text contains "Rs" get the rupee
        /// label and all other items get the dollar label, so the picker shows fixed labels rather
        /// than the server text.
        /// </summary>
        public async Task GetCurrency()
        {
            try
            {
                var objResult = await GetResponseFromWebService.GetResponse<RootObjectCurrency>(ServiceURL.GetCurrency);
                if (objResult != null)
                {
                    if (objResult.Flag)
                    {
                        foreach (LstCurrency item in objResult.lstListComboData)
                        {
                            // Two non-rupee items produce two identical dollar labels in the
                            // picker, and the reverse lookup in Submit would return the first key
                            // for both.
                            if (item.Text.Contains("Rs"))
                            {
                                DicCurrency.Add(item.Value, "₹ - INR Rupee");
                                PickerCurrency.Items.Add("₹ - INR Rupee");
                                CurrencyType = "₹ - INR Rupee";
                            }
                            else { DicCurrency.Add(item.Value, "$ - Dollar"); PickerCurrency.Items.Add("$ - Dollar"); }
                        }
                    }
                    else if (!objResult.Flag)
                    {
                        await DisplayAlert(AppResources.LMessage, objResult.Message, "OK");
                    }
                }
                else { await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK"); }
            }
            catch (Exception ex)
            {
                if (ex != null)
                { await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, "OK"); Console.WriteLine(ex.Message); }
            }
        }
        /// <summary>
        /// Builds the post body from the current form and sends it. Save has already checked that
        /// both pickers have a selection, which the Items[SelectedIndex] lookups here depend on.
        /// Errors are only logged.
        /// </summary>
        public async Task SubmitTravelApplication()
        {
            try
            {
                // Reverse lookup from the selected label to the server key. FirstOrDefault returns
                // the first key whose label matches.
                string TravelType = DicTravelType.FirstOrDefault(X => X.Value == PckrTravelType.Items[PckrTravelType.SelectedIndex]).Key;
                string TravelPurpose = SelectedTravelPurpose.Value;
                string CurrencyCode = DicCurrency.FirstOrDefault(X => X.Value == PickerCurrency.Items[PickerCurrency.SelectedIndex]).Key;
                TravelPostClass objPost = new TravelPostClass
                {
                    TravelAppDate = App.GetDate(DateTime.Now),
                    EmpCd = App.MyEmployeeId,
                    TravelTypeId = TravelType,
                    TravelPurposeId = TravelPurpose,
                    FromDate = App.GetDate(DatePickerFrom.Date),
                    ToDate = App.GetDate(DatePickerTo.Date),
                    CountryId = SelectedCountry.Value,
                    StateId = SelectedState.Value,
                    CityId = SelectedCity.Value,
                    Address = EditorAddress.Text,
                    IsAutoApproved = "Y",
                    CurrencyCode = CurrencyCode,
                    Remarks = EditorRemarks.Text,
                };
                // An edited record is sent with its own id and status "U". A new entry is sent
                // with id "0" and status "I".
                if (IsComesFromApplicationList)
                {
                    objPost.TravelAppID = selectedApplicationId; objPost.AppStatus = "U";
                }
                else { objPost.TravelAppID = "0"; objPost.AppStatus = "I"; }
                string StrJsonFormat = JsonConvert.SerializeObject(objPost);
                var objResult = await GetResponseFromWebService.GetResponsePostData<RootObjectTravelForm>(ServiceURL.PostTravelForm, StrJsonFormat);
                if (objResult != null)
                {
                    if (objResult.Flag)
                    {
                        HelperToast.LongMessage(objResult.Message);
                        // Only a successful post clears the form. On a server refusal the entered
                        // data stays for correction.
                        ClearFormContent();
                    }
                    else if (!objResult.Flag)
                    {
                        await DisplayAlert(AppResources.LMessage, objResult.Message, "OK");
                    }
                }
                else { await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK"); }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Returns the form to new-entry mode. The travel type goes back to domestic with its
        /// currency, dates to today, text to empty, and country and state to the stored defaults,
        /// as the parameterless constructor does.
        /// </summary>
        public void ClearFormContent()
        {
            // Cleared so that a later submit from this same page is sent as a new application.
            IsComesFromApplicationList = false;
            var index = PckrTravelType.Items.IndexOf(domesticTravelType);
            PckrTravelType.SelectedIndex = Convert.ToInt32(index);
            var indexCurrency = PickerCurrency.Items.IndexOf(CurrencyType);
            PickerCurrency.SelectedIndex = Convert.ToInt32(indexCurrency);
            DatePickerFrom.Date = DateTime.Now;
            DatePickerTo.Date = DateTime.Now;
            EditorAddress.Text = ""; EditorRemarks.Text = "";
            SelectedCountry.Text = null;
            SelectedCountry.Value = null;
            SelectedState.Text = null;
            SelectedState.Value = null;
            SelectedCity.Text = null;
            SelectedCity.Value = null;
            lblCountry.Text = "Select Country";
            lblState.Text = "Select State";
            lblCity.Text = "Select City";
            lblTravelPurpose.Text = "Select Purpose";
            // Set to the placeholder rather than null; Save treats that text as no purpose chosen.
            SelectedTravelPurpose.Text = "Select Purpose";
            btnODsave.Text = "SAVE";
            // Same default as the parameterless constructor: the first stored row supplies country
            // and state, and the city stays empty.
            var listStorage = App.repoStorage.GetAllData();
            if (listStorage != null)
            {
                SelectedCountry.Text = listStorage[0].CountryName;
                SelectedCountry.Value = listStorage[0].CountryCd;
                SelectedState.Text = listStorage[0].StateName;
                SelectedState.Value = listStorage[0].StateCd;
            }
            else
            {
                SelectedCountry.Text = null;
                SelectedCountry.Value = null;
                SelectedState.Text = null;
                SelectedState.Value = null;
            }
            SelectedCity.Text = null;
            SelectedCity.Value = null;

            if (SelectedCountry != null && !string.IsNullOrEmpty(SelectedCountry.Text) && lblCountry.Text != "Select Country" && SelectedCountry.Text != lblCountry.Text)
            {
                SelectedState.Text = null;
                SelectedState.Value = null;
                SelectedCity.Text = null;
                SelectedCity.Value = null;
            }
            // The country and state labels are rebuilt from the defaults just restored, so they
            // show the stored names instead of the placeholders set above.
            if (SelectedCountry != null && !string.IsNullOrEmpty(SelectedCountry.Text))
            { lblCountry.Text = SelectedCountry.Text; }
            else { lblCountry.Text = "Select Country"; }
            if (SelectedState != null && !string.IsNullOrEmpty(SelectedState.Text))
            {
                lblState.Text = SelectedState.Text;
            }
            else { lblState.Text = "Select State"; }
        }
        #region Control Events
        //Calender Control
        public void CalenderImageTapped(object sender, EventArgs args)
        {
            // Each calendar image's ClassId says which date picker to open; any other ClassId does
            // nothing.
            var s = (sender as Image).ClassId;
            switch (s)
            {
                case "FromDate":
                    {
                        DatePickerFrom.Focus();
                        break;
                    }
                case "ToDate":
                    {
                        DatePickerTo.Focus();
                        break;
                    }
            }
        }
        /// <summary>
        /// Opens the autocomplete page for country, state or city, with each level needing its
        /// parent. State needs a country, and city needs both country and state, passing their
        /// values so the list can be narrowed. Offline, the tap is ignored.
        /// </summary>
        public async void AutoCompTap(object sender, EventArgs args)
        {
            try
            {
                Frame s = sender as Frame;
                if (App.CheckInternetConnection())
                {
                    // The frame stays disabled until the push completes, which blocks double taps.
                    // Flag is cleared so OnAppearing will use the new city instead of the stored
                    // address.
                    s.IsEnabled = false;
                    Flag = false;
                    if (s.ClassId != null && s.ClassId == "Select Country")
                    {
                        // Picking a country again drops the state, city and address that belonged
                        // to the old one.
                        if (SelectedState.Value != null && SelectedState.Text != null)
                        {
                            SelectedState.Value = null;
                            SelectedState.Text = null;
                            SelectedCity.Value = null;
                            SelectedCity.Text = null;
                            EditorAddress.Text = string.Empty;
                        }
                        // Pushes only if the top page is not already an autocomplete page, so fast
                        // taps cannot stack two copies.
                        if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(AutoCompleteView))
                        {
                            await Navigation.PushAsync(new AutoCompleteView(s.ClassId, "", ""));
                        }
                    }
                    else if (s.ClassId != null && s.ClassId == "Select State" && !string.IsNullOrEmpty(SelectedCountry.Text))
                    {
                        // Picking a state again drops the city and address chosen under the old
                        // state.
                        if (SelectedCity.Value != null && SelectedCity.Text != null)
                        {
                            SelectedCity.Value = null;
                            SelectedCity.Text = null;
                            EditorAddress.Text = string.Empty;
                        }
                        if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(AutoCompleteView))
                        {
                            await Navigation.PushAsync(new AutoCompleteView(s.ClassId, SelectedCountry.Value, ""));
                        }
                    }
                    else if (!string.IsNullOrEmpty(SelectedCountry.Text) && !string.IsNullOrEmpty(SelectedState.Text))
                    {
                        if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(AutoCompleteView))
                        {
                            await Navigation.PushAsync(new AutoCompleteView(s.ClassId, SelectedCountry.Value, SelectedState.Value));
                        }
                    }
                    s.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Opens the purpose list page only for the frame whose ClassId is "Select Purpose", with
        /// the same disable-while-pushing and top-of-stack guard as AutoCompTap.
        /// </summary>
        public async void DropDownTap(object sender, EventArgs args)
        {
            Frame s = sender as Frame;
            if (App.CheckInternetConnection())
            {
                s.IsEnabled = false;
                if (s.ClassId != null && s.ClassId == "Select Purpose")
                {
                    if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(DropDownView))
                    {
                        await Navigation.PushAsync(new DropDownView(s.ClassId));
                    }
                }
                s.IsEnabled = true;
            }
        }

        /// <summary>
        /// The cancel button is disabled while the form is cleared and enabled again afterwards.
        /// </summary>
        private void Cancel(object sender, EventArgs e)
        {
            btnODcancel.IsEnabled = false;
            ClearFormContent();
            btnODcancel.IsEnabled = true;
        }
        /// <summary>
        /// Checks the fields in a fixed order and shows only the first failing message. The save
        /// button stays disabled until the checks and any submit finish, which prevents double
        /// submission.
        /// </summary>
        private async void Save(object sender, EventArgs e)
        {
            btnODsave.IsEnabled = false;
            if (PckrTravelType.SelectedIndex == -1)
            {
                await DisplayAlert(AppResources.LMessage, "Please select travel type.", "OK");
            }
            else if (string.IsNullOrEmpty(SelectedTravelPurpose.Text) || SelectedTravelPurpose.Text == "Select Purpose")
            {
                await DisplayAlert(AppResources.LMessage, "Please select travel purpose.", "OK");
            }
            else if ((DatePickerTo.Date - DatePickerFrom.Date).Days < 0)
            {
                await DisplayAlert(AppResources.LMessage, "To date should be greater than from date.", "OK");
            }
            else if (string.IsNullOrEmpty(SelectedCountry.Text))
            {
                await DisplayAlert(AppResources.LMessage, "Please select country.", "OK");
            }
            else if (string.IsNullOrEmpty(SelectedState.Text))
            {
                await DisplayAlert(AppResources.LMessage, "Please select state.", "OK");
            }
            else if (string.IsNullOrEmpty(SelectedCity.Text))
            {
                await DisplayAlert(AppResources.LMessage, "Please select city.", "OK");
            }
            else if (string.IsNullOrEmpty(EditorAddress.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid address with city.", "OK");
            }
            else if (PickerCurrency.SelectedIndex == -1)
            {
                await DisplayAlert(AppResources.LMessage, "Please select currency.", "OK");
            }
            else if (!string.IsNullOrEmpty(EditorRemarks.Text) && string.IsNullOrEmpty(EditorRemarks.Text.Trim()))
            {
                await DisplayAlert(AppResources.LMessage, "Please add valid remarks.", "OK");
            }
            else
            {
                if (App.CheckInternetConnection())
                {
                    Indicatior.IsRunning = true;
                    await SubmitTravelApplication();
                    Indicatior.IsRunning = false;
                    // Object starts as a new instance and only the record constructor replaces it,
                    // so this is false only when that constructor got null. Otherwise the page is
                    // popped after the submit attempt.
                    if (this.Object != null)
                    {
                        await Navigation.PopAsync();
                    }
                }
                else { await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK"); }
            }
            btnODsave.IsEnabled = true;
        }
        #endregion

        #region Toolbar Favorite
        /// <summary>
        /// Checks the repository first so the icon shows the stored favorite state. The icon file
        /// name then serves as the toggle state on each click.
        /// </summary>
        private void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            // The constructor action is empty; all click handling is done by the Clicked handler
            // added below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
              {
              });
            this.ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (object sender, EventArgs e) =>
            {
                // The normal icon means the page is not yet a favorite. Clicking switches the icon
                // first and then adds or removes the repository entry.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }
            };
        }
        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (this.isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }
        /// <summary>
        /// Records the page now on top of the navigation stack, by its ToString text, together with
        /// the title and employee id; the repository's status message is kept afterwards.
        /// </summary>
        public void SetFavorite()
        {
            Page objNavPage = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, objNavPage.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        /// <summary>
        /// Runs from the constructor, so it uses whatever Title the page has at that point as the
        /// key.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion
        /// <summary>
        /// Returning true cancels the default back navigation. Instead the whole main page is
        /// replaced by a new menu page, which leaves this navigation stack.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
    }
}
