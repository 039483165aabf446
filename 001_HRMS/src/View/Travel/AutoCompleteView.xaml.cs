/*
 * Lets the user pick a country, state or city from a list loaded from the web service, narrowing
 * the list by prefix as they type. The page's Title string picks the mode: it decides which list
 * OnAppearing loads, which list the search box filters, and which static field on
 * TravelApplicationForm or TravelExpenseForm receives the chosen item. OnAppearing loads the data
 * first and only then attaches the text-changed handler. Picking an item stores it and pops the
 * page off the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using System.Net.Http.Headers;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Newtonsoft.Json;
// using HRMS.PopUp;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoCompleteView : ContentPage
    {
        /// <summary>
        /// The full lists keep the server data, and the Suggested lists are what LstSuggestions
        /// shows. After a load, each Suggested field points to the same list object as its full
        /// list, and every search replaces it with a new list from FindAll.
        /// </summary>
        public List<ServiceClasses.ServiceClasses.LstCountryData> Countries = new List<ServiceClasses.ServiceClasses.LstCountryData>();
        public List<ServiceClasses.ServiceClasses.LstState> States = new List<ServiceClasses.ServiceClasses.LstState>();
        public List<ServiceClasses.ServiceClasses.LstCity> Cities = new List<ServiceClasses.ServiceClasses.LstCity>();
        public List<ServiceClasses.ServiceClasses.LstCity> SuggestedCities = new List<ServiceClasses.ServiceClasses.LstCity>();
        public List<ServiceClasses.ServiceClasses.LstCountryData> SuggestedCountry = new List<ServiceClasses.ServiceClasses.LstCountryData>();
        public List<ServiceClasses.ServiceClasses.LstState> SuggestedState = new List<ServiceClasses.ServiceClasses.LstState>();

        public static bool FromAutoComplete;
        public string CountryID = "" ;
        public string StateID = "";

        /// <summary>
        /// Title is compared against literal strings in every handler, so it must match them
        /// exactly. SelectedCountry and SelectedState go into the state and city query strings, and
        /// an empty SelectedState switches the city mode to loading all cities.
        /// </summary>
        public AutoCompleteView(string Title,string SelectedCountry,string SelectedState)
        {
            InitializeComponent();

            this.Title = Title;
            CountryID = SelectedCountry;
            StateID = SelectedState;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // These static flags are set on every appearance, before any data is loaded.
            TravelExpenseForm.FromDropdown = true;
            TravelExpenseForm.FromPopUp = false;
            TravelExpenseForm.FromAttachmentPopup = false;
            FromAutoComplete = true;
            Indicatior.IsRunning = true;
            // Any Title other than the country and state strings falls into the city branch,
            // including "Select Travel City".
            if(this.Title == "Select Country")
            {
                await GetCountries();
                LstSuggestions.ItemsSource = SuggestedCountry;
            }
            else if(this.Title == "Select State")
            {
                await GetState();
                LstSuggestions.ItemsSource = SuggestedState;
            }
            else
            {
                // An empty StateID calls GetAllCity with no filter, while a value such as "MH"
                // calls GetCity with both CountryID and StateID.
                if(StateID == "")
                {
                    await GetAllCity();
                }
                else
                {
                    await GetCity();
                }
                LstSuggestions.ItemsSource = SuggestedCities;
            }

            Indicatior.IsRunning = false;
            txtSearch.Focus();
            // The handler is attached only after loading and focusing, so typing filters the list
            // that has already been loaded.
            txtSearch.TextChanged += TxtSearch_TextChanged ;
            
        }

        /// <summary>
        /// Casts the selected item to the type for the current mode, writes it to a static field on
        /// the calling form, and pops the page. "Select Travel City" fills TravelExpenseForm, and
        /// any other city title fills TravelApplicationForm.SelectedCity.
        /// </summary>
        private async void SelectedSuggestion(object sender, SelectedItemChangedEventArgs e)
        {
            if(this.Title == "Select Country")
            {
                TravelApplicationForm.SelectedCountry =   (ServiceClasses.ServiceClasses.LstCountryData)e.SelectedItem ;
                await Navigation.PopAsync();

            }
            else if(this.Title == "Select State")
            {
                TravelApplicationForm.SelectedState = (ServiceClasses.ServiceClasses.LstState)e.SelectedItem;
               await Navigation.PopAsync();
            }
            else if(this.Title == "Select Travel City")
            {
                TravelExpenseForm.SelectedTravelCity = (ServiceClasses.ServiceClasses.LstCity)e.SelectedItem;
                await Navigation.PopAsync();
            }
            else
            {
                TravelApplicationForm.SelectedCity = (ServiceClasses.ServiceClasses.LstCity)e.SelectedItem;
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Matching is a case-insensitive prefix test that uppercases both sides. Typing "ne" keeps
        /// "Nepal" but not "Kathmandu". Empty text keeps every item, because every string starts
        /// with "". Each search filters the full list rather than the previous results, so deleting
        /// characters widens the list again.
        /// </summary>
        private void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.Title == "Select Country")
            {
                SuggestedCountry = Countries.FindAll(x => x.Text.ToUpper().StartsWith(e.NewTextValue.ToUpper())).ToList();
                LstSuggestions.ItemsSource = SuggestedCountry;
            }
            else if (this.Title == "Select State")
            {
                SuggestedState = States.FindAll(x => x.Text.ToUpper().StartsWith(e.NewTextValue.ToUpper())).ToList();
                LstSuggestions.ItemsSource = SuggestedState;
            }
            else
            {
                SuggestedCities = Cities.FindAll(x => x.Text.ToUpper().StartsWith(e.NewTextValue.ToUpper())).ToList();
                LstSuggestions.ItemsSource = SuggestedCities;
            }
        }
        /// <summary>
        /// Flag true stores the countries, and Flag false shows the server's message. A null
        /// response shows the not-responding alert. Exceptions are only written to the console,
        /// which leaves the lists as they were and the view showing them.
        /// </summary>
        public async Task GetCountries()
        {
            try
            {
                var manager = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectCountry>(ServiceClasses.ServiceURL.GetCountry);
                if (manager != null)
                {
                    if (manager.Flag == true)
                    {
                        Countries = manager.lstListComboData;
                        SuggestedCountry = Countries;
                    }
                    else if (manager.Flag == false)
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, manager.Message, "OK");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public async Task GetState()
        {
            try
            {
                // The country code is appended to the query string as-is, with no URL encoding.
                var manager = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectState>(ServiceClasses.ServiceURL.GetState + "?" + "CountryCd=" + CountryID );
                if (manager != null)
                {
                    if (manager.Flag == true)
                    {
                        States = manager.lstListComboData;
                        SuggestedState = States;
                    }
                    else if (manager.Flag == false)
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, manager.Message, "OK");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public async Task GetCity()
        {
            try
            {
                var manager = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectCity>(ServiceClasses.ServiceURL.GetCity + "?" + "CountryCd=" + CountryID + "&" + "StateCd=" + StateID);
                if (manager != null)
                {
                    if (manager.Flag == true)
                    {
                        // City names are trimmed in place before storing, so the prefix search is
                        // not thrown off by padding: untrimmed, " Pune" would not match "P".
                        foreach(var item in manager.lstListComboData)
                        {
                            item.Text = item.Text.Trim();
                        }
                        Cities = manager.lstListComboData;
                        SuggestedCities = Cities;
                    }
                    else if (manager.Flag == false)
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, manager.Message, "OK");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Same as GetCity but asks for every city, without country or state parameters; it is used
        /// when no state was passed in.
        /// </summary>
        public async Task GetAllCity()
        {
            try
            {
                var manager = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectCity>(ServiceClasses.ServiceURL.GetAllCity);
                if (manager != null)
                {
                    if (manager.Flag == true)
                    {
                        foreach (var item in manager.lstListComboData)
                        {
                            item.Text = item.Text.Trim();
                        }

                        Cities = manager.lstListComboData;
                        SuggestedCities = Cities;
                    }
                    else if (manager.Flag == false)
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, manager.Message, "OK");
                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
