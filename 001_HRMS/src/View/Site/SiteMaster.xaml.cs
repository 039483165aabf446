/*
 * Fetches the site list from a web service, lets the user filter it by name, and records the
 * tapped site's details in static App properties before returning to the previous page.
 * OnAppearing resets index and calls GetAllSiteInfo, which rebuilds lstSiteName sorted by
 * SiteDetail and gives SitePicker a copy headed by a hidden placeholder row. The text-changed
 * handler filters lstSiteName, while the item-selected handler parses the prefixed coordinate
 * strings and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.ServiceClasses;
using HRMS.AppResource;
using HRMS.CommonClass;

namespace HRMS.View.Site
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SiteMaster : ContentPage
    {
        /// <summary>
        /// SiteDetail value to highlight, set only by the one-argument constructor; matching rows
        /// are drawn in orange.
        /// </summary>
        string selected;
        public SiteMaster()
	    {
	        InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");    
	    }

        public SiteMaster(string text)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            selected = text;
        }

        private int index = 1;
        /// <summary>
        /// Runs each time the page is shown, so the list is fetched again after every return to
        /// this page.
        /// </summary>
        protected override async void OnAppearing()
        {
            // With index at 1 the check in GetAllSiteInfo always recreates lstSiteName, so
            // repeated appearances do not add duplicate rows.
            index = 1;
            Indicatior.IsRunning = true;
            await GetAllSiteInfo();
            Indicatior.IsRunning = false;
        }

        /// <summary>
        /// lstSiteName holds the sorted real sites and is the source for search filtering; tempLst
        /// is the same list with the placeholder row in front.
        /// </summary>
        List<LstSiteInfoDtl> lstSiteName = new List<LstSiteInfoDtl>();
        List<LstSiteInfoDtl> tempLst = new List<LstSiteInfoDtl>();
        private async Task GetAllSiteInfo()
        {
            try
            {
                Indicatior.IsRunning = true;
                if (App.CheckInternetConnection())
                {
                    RootObjectLstSiteInfoDtl _RootObject = await GetResponseFromWebService.GetResponse<RootObjectLstSiteInfoDtl>(ServiceURL.GetSiteInfo);
                    if (_RootObject != null)
                    {
                        if (_RootObject.Flag == true)
                        {

                            // Nothing else changes index, so this branch clears the list on every
                            // fetch.
                            if (lstSiteName == null || index == 1)
                            {
                                lstSiteName = new List<LstSiteInfoDtl>();
                            }
                            tempLst = new List<LstSiteInfoDtl>();
                            Indicatior.IsRunning = true;
                            foreach (var item in _RootObject.LstSiteInfoDtl)
                            {
                                // The selected site gets colour #f15a23 and every other site gets
                                // black; the two branches are otherwise identical.
                                if (item.SiteDetail == selected)
                                {
                                    // The "Latitude :" and "Longitude :" prefixes hold the only
                                    // colon, which SitePicker_ItemSelected relies on: "Latitude
                                    // :18.52" splits into "Latitude " and "18.52", and part [1] is
                                    // parsed.
                                    lstSiteName.Add(new LstSiteInfoDtl
                                    {
                                        SiteDetail = item.SiteDetail,
                                        SiteId = item.SiteId,
                                        SiteShortNm = item.SiteShortNm,
                                        Location = item.Location,
                                        Latitude = "Latitude :" + item.Latitude,
                                        Longitude = "Longitude :" + item.Longitude,
                                        Radius = item.Radius,
                                        TextColor = Color.FromHex("#f15a23"),
                                        Visibility = true,
                                        ConfigValue = item.ConfigValue
                                    });
                                }
                                else
                                {
                                    lstSiteName.Add(new LstSiteInfoDtl
                                    {
                                        SiteDetail = item.SiteDetail,
                                        SiteId = item.SiteId,
                                        SiteShortNm = item.SiteShortNm,
                                        Location = item.Location,
                                        Latitude = "Latitude :" + item.Latitude,
                                        Longitude = "Longitude :" + item.Longitude,
                                        Radius = item.Radius,
                                        TextColor = Color.Black,
                                        Visibility = true,
                                        ConfigValue = item.ConfigValue
                                    });
                                }

                            }
                            // Sorts with the default string comparer; the sorted list is what the
                            // search filter later works on.
                            lstSiteName = lstSiteName.OrderBy(a => a.SiteDetail).ToList();
                            // Placeholder first row with Visibility false and zero coordinates; "
                            // 00.00000" after the colon parses to 0 if it is ever tapped.
                            tempLst.Add(new LstSiteInfoDtl()
                            {
                                SiteDetail = "Select Site Name",
                                SiteId = "00000",
                                SiteShortNm = "00000",
                                Location = "00000",
                                Latitude = "Latitude : 00.00000",
                                Longitude = "Longitude : 00.00000",
                                Radius = "00000",
                                TextColor = Color.Black,
                                Visibility = false,
                                ConfigValue = ""
                            });
                            // Copies each sorted site into new objects after the placeholder, so
                            // tempLst and lstSiteName do not share entries.
                            foreach (var item in lstSiteName)
                            {
                                tempLst.Add(new LstSiteInfoDtl
                                {
                                    SiteDetail = item.SiteDetail,
                                    SiteId = item.SiteId,
                                    SiteShortNm = item.SiteShortNm,
                                    Location = item.Location,
                                    Latitude = item.Latitude,
                                    Longitude = item.Longitude,
                                    Radius = item.Radius,
                                    TextColor = item.TextColor,
                                    Visibility = item.Visibility,
                                    ConfigValue = item.ConfigValue
                                });
                            }
                            SitePicker.ItemsSource = tempLst;
                            Indicatior.IsRunning = false;
                        }
                        else if (_RootObject.Flag == false)
                        {
                            // Both branches show the same message, so the server's Message text is
                            // never displayed.
                            if (string.IsNullOrEmpty(_RootObject.Message))
                            {
                                HelperToast.LongMessage(AppResources.LNoSiteAvailable);
                            }
                            else
                            {
                                HelperToast.LongMessage(AppResources.LNoSiteAvailable);
                            }
                        }
                    }
                    else
                    {
                        HelperToast.LongMessage(AppResources.LNoSiteAvailable);
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.LInternetConnection);
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; finally still stops the indicator.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                Indicatior.IsRunning = false;
            }
        }

        private void searchbar_EntryTextChanged(object sender, EventArgs e)
        {
            var searchbar = sender as Entry;
            // An empty box shows lstSiteName, not tempLst, so the placeholder row is gone after
            // any search, even once the text is cleared.
            if (string.IsNullOrEmpty(searchbar.Text))
            {
                Indicatior.IsRunning = true;
                SitePicker.ItemsSource = lstSiteName;
                Indicatior.IsRunning = false;
            }
            else
            {
                Indicatior.IsRunning = true;
                // Case-insensitive substring match on SiteDetail: "pun" matches "Pune Office". The
                // lazy Where query is evaluated by the ListView.
                SitePicker.ItemsSource = lstSiteName.Where(a => a.SiteDetail.ToLower().Contains(searchbar.Text.ToLower()));
                Indicatior.IsRunning = false;
            }
            
        }

        private async void SitePicker_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                Indicatior.IsRunning = true;
                // Clearing the selection below raises this event again with a null item, and this
                // return ends that second call.
                if (e.SelectedItem == null)
                {
                    return;
                }
                (sender as ListView).SelectedItem = null;
                var Obj = (LstSiteInfoDtl)e.SelectedItem;
                App.SiteID = Obj.SiteId;
                string[] latitude = Obj.Latitude.Split(':');
                string[] longitude = Obj.Longitude.Split(':');
                // The invariant culture makes "." the decimal separator whatever the device
                // locale, so "18.52" is not read as 1852.
                App.User_lat = Convert.ToDouble(latitude[1], System.Globalization.CultureInfo.InvariantCulture);
                App.User_long = Convert.ToDouble(longitude[1], System.Globalization.CultureInfo.InvariantCulture);
                App.SiteName = Obj.SiteDetail;
                App.SiteRadius = Obj.Radius;
                // The App statics are the only way the chosen site leaves this page, and they are
                // all set before PopAsync.
                App.IsMobileSelfie = Obj.ConfigValue;
                await Task.Delay(200);
                Indicatior.IsRunning = false;
                // Returns to the page that pushed this one. An exception anywhere above skips the
                // pop and is only logged.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
