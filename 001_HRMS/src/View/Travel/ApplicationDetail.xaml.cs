/*
 * Shows the current employee's travel applications, fetched from a web service, and lets the user
 * pick one to fill a shared from/to application-number range. The two-argument constructor stores
 * the selection mode and an optional lower bound. On every appearance the page checks connectivity
 * and reloads the list, keeping only applications at or above that bound. Tapping a row writes its
 * number into the shared SelectedAppNo object according to the mode and returns to the previous
 * page.
 */
using HRMS.ServiceClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationDetail : ContentPage
    {
        string G_strselection;
        string G_FromAppNo;
        List<LstListAppData> objLstListAppData;
        public ApplicationDetail()
        {
            InitializeComponent();
            // Clearing the selection right away keeps rows from staying highlighted; picks are
            // handled by the row tap handler instead.
            ListApplicationDetail.ItemSelected += (sender, e) => { ((ListView)sender).SelectedItem = null; };
        }

        public ApplicationDetail(string strselection, string strFromAppNo)
        {
            try
            {
                InitializeComponent();
                G_strselection = strselection;
                G_FromAppNo = strFromAppNo;
                ListApplicationDetail.ItemSelected += (sender, e) => { ((ListView)sender).SelectedItem = null; };
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (App.CheckInternetConnection())
            {
                // The indicator is always switched off afterwards, because the fetch method
                // catches its own exceptions.
                actIndicator2.IsRunning = true;
                await CallWebServiceForFillTravelApplicationId();
                actIndicator2.IsRunning = false;
            }
            else
            {
                // When offline, no list is loaded and the visibility of the list and the no-record
                // panel is left unchanged.
                await DisplayAlert(HRMS.AppResource.AppResources.LAlert, HRMS.AppResource.AppResources.LInternetConnection, "OK");
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        async Task CallWebServiceForFillTravelApplicationId()
        {
            try
            {
                RootObject_LstListAppData objApplicationDetail = await GetResponseFromWebService.GetResponse<RootObject_LstListAppData>(ServiceURL.FillTravelApplicationId + "?UserId=" + App.MyEmployeeId);
                if (objApplicationDetail != null)
                {
                    if (objApplicationDetail.Flag == true)
                    {
                        stkForNoRecordFound.IsVisible = false;
                        ListApplicationDetail.IsVisible = true;
                        objLstListAppData = new List<LstListAppData>();
                        // "Select Application" is treated like null, meaning no lower bound; the
                        // full list is shown.
                        if (G_FromAppNo != null && G_FromAppNo != "Select Application")
                        {
                              objLstListAppData = objApplicationDetail.lstListAppData;
                              // The comparison is numeric, so with G_FromAppNo "105", apps 105 and
                              // 106 are kept and 104 is dropped. A non-numeric AppNo throws here;
                              // the catch only logs it, and the list stays visible with its
                              // earlier contents.
                              objLstListAppData = objLstListAppData.Where(s => Convert.ToInt32(s.AppNo)>= Convert.ToInt32(G_FromAppNo))
                                                     .ToList();
                            ListApplicationDetail.ItemsSource = objLstListAppData;
                        }
                        else
                        {
                            objLstListAppData = objApplicationDetail.lstListAppData;
                            ListApplicationDetail.ItemsSource = objApplicationDetail.lstListAppData;
                        }
                        return;
                    }
                    else
                    {
                        // A response whose Flag is false is shown the same way as a null response:
                        // the no-record panel replaces the list.
                        stkForNoRecordFound.IsVisible = true;
                        ListApplicationDetail.IsVisible = false;
                    }
                }
                else
                {
                    stkForNoRecordFound.IsVisible = true;
                    ListApplicationDetail.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        public async void stkAppDetail_Tapped(object sender, EventArgs args)
        {
            var stackLayout = (sender as StackLayout);
            // The tapped layout's ClassId carries the application number for that row.
            string G_Appno = stackLayout.ClassId;
            if (G_strselection == "FromApp")
            {
                // Choosing a start application also resets the end to the same number, so the
                // range begins as that single application.
                ServiceClasses.ServiceClasses.SelectedAppNo.FromAppNo = G_Appno;
                ServiceClasses.ServiceClasses.SelectedAppNo.ToAppNo = G_Appno;
            }

            if (G_strselection == "ToApp")
            {
                ServiceClasses.ServiceClasses.SelectedAppNo.ToAppNo = G_Appno;
            }

            // The page returns even when the mode matches neither value, in which case nothing is
            // stored.
            await Navigation.PopAsync();
        }
    }
}
