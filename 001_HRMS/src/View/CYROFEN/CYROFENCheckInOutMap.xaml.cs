/*
 * Shows one check-in/out location on a map for one of three record kinds (a live check-in record,
 * a stored report record, or an LstODCheckIODtl record), each passed to its own constructor. Each
 * record constructor puts the record in a one-item list, rebuilds the static customPins list from
 * it, sets the title, starts at a wide 750-mile view and stores a page code. When the page
 * appears, OnAppearing waits two seconds behind a spinner and then calls GetPinLocations. That
 * method uses the page code and the connection state to zoom to 100 metres around the record. The
 * Android back button replaces the app's main page with the menu.
 */
namespace HRMS.View.CYROFEN
{
    using HRMS.Controls;
    using static HRMS.ServiceClasses.ServiceClasses;
    using HRMS.TableAttributes;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Maps;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENCheckInOutMap : ContentPage
    {
        #region Variable
        /// <summary>
        /// Static, so every instance of this page shares it; each record constructor replaces it
        /// with a new one-pin list, so the most recently built page decides its contents.
        /// </summary>
        public static List<CustomPin> customPins = new List<CustomPin>();
        /// <summary>
        /// Filled only by the LstCheckInCheckOuter constructor; GetPinLocations reads item[0] for
        /// page 1 when online and offLineOuter is empty.
        /// </summary>
        private List<LstCheckInCheckOuter> item = new List<LstCheckInCheckOuter>();
        private List<LstODCheckIODtl> LstODitem = new List<LstODCheckIODtl>();
        /// <summary>
        /// Non-empty only when built from a CheckInOutRptOuter; a count above zero sends
        /// GetPinLocations to its else branch even when a connection is available.
        /// </summary>
        private List<CheckInOutRptOuter> offLineOuter = new List<CheckInOutRptOuter>();
        private List<CheckInOutRptInner> offLineInner = new List<CheckInOutRptInner>();
        /// <summary>
        /// Page code for GetPinLocations: 0 from the parameterless constructor (wide view only), 1
        /// for both check-in record kinds, 2 for LstODCheckIODtl records.
        /// </summary>
        private int page;
        #endregion

        #region Constructor
        /// <summary>
        /// With no record, no pins are built and page stays 0, so GetPinLocations moves to the same
        /// wide view again.
        /// </summary>
        public CYROFENCheckInOutMap()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                          new Position(20.5937, 78.9629),
                                   Distance.FromMiles(750)));
            page = 0;
        }

        public CYROFENCheckInOutMap(LstCheckInCheckOuter data)
        {
            InitializeComponent();
            GC.Collect();
            // Sets the shared App.cyrofenDash value to "map"; every record constructor does the
            // same.
            App.cyrofenDash = "map";
            NavigationPage.SetBackButtonTitle(this, "");
            item.Add(data);
            // The title is the employee name from the only record in the list.
            Title = item[0].Emp_Nm;

            myMap.Pins.Clear();
            customPins = new List<CustomPin>();
            // The loop runs once because the list holds just the record added above; the pin's
            // address is the raw latitude and longitude joined by a comma, e.g. "12.97, 77.59".
            foreach (var pitem in item)
            {
                var pin = new CustomPin
                {
                    MapPin = new Pin
                    {
                        Type = PinType.Generic,
                        Position = new Position(Convert.ToDouble(pitem.Latitude), Convert.ToDouble(pitem.Longitude)),
                        Label = pitem.PlaceName,
                        Address = pitem.Latitude + ", " + pitem.Longitude,
                    }
                };
                customPins.Add(pin);
            }

            // Starts at the wide view; the close zoom happens only in OnAppearing, after its
            // delay.
            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                   new Position(20.5937, 78.9629),
                            Distance.FromMiles(750)));

            // Both the live and the stored check-in/out constructors use page 1, so
            // GetPinLocations picks the list by connection state and by whether a stored record was given.
            page = 1;
        }

        public CYROFENCheckInOutMap(CheckInOutRptOuter data)
        {
            InitializeComponent();
            GC.Collect();
            App.cyrofenDash = "map";
            NavigationPage.SetBackButtonTitle(this, "");
            offLineOuter.Add(data);
            Title = offLineOuter[0].Emp_Nm;

            myMap.Pins.Clear();
            customPins = new List<CustomPin>();
            foreach (var pitem in offLineOuter)
            {
                var pin = new CustomPin
                {
                    MapPin = new Pin
                    {
                        Type = PinType.Generic,
                        Position = new Position(Convert.ToDouble(pitem.Latitude), Convert.ToDouble(pitem.Longitude)),
                        Label = pitem.PlaceName,
                        Address = pitem.Latitude + ", " + pitem.Longitude,
                    }
                };
                customPins.Add(pin);
            }

            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                   new Position(20.5937, 78.9629),
                            Distance.FromMiles(750)));

            page = 1;
        }

        public CYROFENCheckInOutMap(LstODCheckIODtl data)
        {
            InitializeComponent();
            GC.Collect();
            App.cyrofenDash = "map";
            NavigationPage.SetBackButtonTitle(this, "");
            LstODitem.Add(data);
            // SiteDetail may be null, so the title falls back to an empty string.
            if (LstODitem[0].SiteDetail != null)
            {
                Title = LstODitem[0].SiteDetail;
            }
            else
            {
                Title = "";
            }

            myMap.Pins.Clear();
            customPins = new List<CustomPin>();
            foreach (var pitem in LstODitem)
            {
                var pin = new CustomPin
                {
                    MapPin = new Pin
                    {
                        Type = PinType.Generic,
                        Position = new Position(Convert.ToDouble(pitem.Latitude), Convert.ToDouble(pitem.Longitude)),
                        Label = pitem.PlaceName,
                        Address = pitem.Latitude + ", " + pitem.Longitude,
                    }
                };
                customPins.Add(pin);
            }

            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                   new Position(20.5937, 78.9629),
                            Distance.FromMiles(750)));

            // Page 2 makes GetPinLocations read LstODitem[0] in both branches, whatever the
            // connection state.
            page = 2;
        }
        #endregion

        #region Page life cycle
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            loadCenterMap.IsVisible = true;
            loadCenterMap.IsRunning = true;
            // The spinner stays visible for two seconds before the zoom. The spinner is hidden
            // afterwards because GetPinLocations catches its own exceptions.
            await Task.Delay(2000);
            this.GetPinLocations();
            loadCenterMap.IsVisible = false;
            loadCenterMap.IsRunning = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GC.Collect();
        }

        void GetPinLocations()
        {
            try
            {
                // Both conditions must hold for the live lists to be used. For example, a page
                // built from a CheckInOutRptOuter while online has offLineOuter.Count equal to 1,
                // so it still takes the else branch.
                if (App.CheckInternetConnection() && offLineOuter.Count == 0)
                {
                    if (page == 1)
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                            new Position(Convert.ToDouble(item[0].Latitude), Convert.ToDouble(item[0].Longitude)),
                                     Distance.FromMeters(100)));
                    }
                    else if (page == 2)
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                            new Position(Convert.ToDouble(LstODitem[0].Latitude), Convert.ToDouble(LstODitem[0].Longitude)),
                                     Distance.FromMeters(100)));
                    }
                    else
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                           new Position(20.5937, 78.9629),
                                    Distance.FromMiles(750)));
                    }
                }
                else
                {
                    // Offline, or with a stored record, page 1 reads offLineOuter[0], which only the
                    // CheckInOutRptOuter constructor fills.
                    if (page == 1)
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                            new Position(Convert.ToDouble(offLineOuter[0].Latitude), Convert.ToDouble(offLineOuter[0].Longitude)),
                                     Distance.FromMeters(100)));
                    }
                    else if (page == 2)
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                            new Position(Convert.ToDouble(LstODitem[0].Latitude), Convert.ToDouble(LstODitem[0].Longitude)),
                                     Distance.FromMeters(100)));
                    }
                    else
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(
                           new Position(20.5937, 78.9629),
                                    Distance.FromMiles(750)));
                    }
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }
        }
        #endregion

        #region Back Button override
        //Android back button
        protected override bool OnBackButtonPressed()
        {
            // Instead of popping this page, the app's root page is replaced with a new MenuMaster;
            // returning true stops the default back handling.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
        #endregion
    }
}
