/*
 * Shows a selectable list of travel purposes fetched from a web service and hands the chosen one
 * back to the travel form. The title given to the constructor picks the behaviour: only "Select
 * Purpose" loads data when the page appears and acts on taps. Any other title shows an empty list
 * and ignores selection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropDownView : ContentPage
    {
        /// <summary>
        /// Replaced rather than filled by GetTravelPurpose on success, so it stays empty after a
        /// failed call.
        /// </summary>
        public List<ServiceClasses.ServiceClasses.LstTravelPurpose> SuggestedTravelCities = new List<ServiceClasses.ServiceClasses.LstTravelPurpose>();
        public DropDownView(string title)
        {
            InitializeComponent();
            Title = title;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            Indicatior.IsRunning = true;

            if (Title == "Select Purpose")
            {
                await GetTravelPurpose();
                // Bound after the await because GetTravelPurpose swaps in a new list instance.
                LstSuggestions.ItemsSource = SuggestedTravelCities;
            }
            Indicatior.IsRunning = false;
        }

        private async void SelectedSuggestion(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;

            (sender as ListView).SelectedItem = null;

             if (Title == "Select Purpose")
            {
                // Passes the choice back through a static field before popping.
                TravelApplicationForm.SelectedTravelPurpose = (ServiceClasses.ServiceClasses.LstTravelPurpose)e.SelectedItem;
                await Navigation.PopAsync();
            }
        }

        public async Task GetTravelPurpose()
        {
            try
            {

                var Result = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectTravelPurpose>(ServiceClasses.ServiceURL.GetTravelPurpose);

                if (Result == null)
                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                else
                {
                    if (Result.Flag)
                    {
                        foreach (var item in Result.lstListComboData)
                        {
                            item.Text = item.Text.Trim();
                        }
                            SuggestedTravelCities = Result.lstListComboData;
                    }
                    else if (!Result.Flag)
                        await DisplayAlert(AppResource.AppResources.LMessage, Result.Message, "OK");
                }

            }
            catch (Exception bb)
            {
                // Errors are only logged, so the list keeps its previous contents.
                Console.WriteLine(bb.Message);
            }
        }

    }
}
