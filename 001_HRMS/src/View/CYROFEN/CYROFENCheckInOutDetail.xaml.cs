/*
 * Shows one employee's check-in and check-out trail as a list and a map. The list is built from
 * either service rows handed in by a caller or rows read from the local database. The constructor
 * used decides the source: only the database constructor sets repoCheckInOutDtl, and every handler
 * tests whether it is null, together with the connection state, to choose the branch. OnAppearing
 * turns the source rows into display copies with pin images, colours and visibility flags, binds
 * them to the list, waits two seconds and then centres the map on the first row. Selecting a row
 * zooms the map to it, and tapping a selfie opens the viewer.
 */
using FFImageLoading.Forms;
using HRMS.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using CBOT = HRMS.CommonClass;

using ServiceClasses_ = HRMS.ServiceClasses.ServiceClasses;
using Tables = HRMS.TableAttributes;

using TblRepo = HRMS.TableRepository;

using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENCheckInOutDetail : ContentPage
    {
        /// <summary>
        /// Static, so the pins survive between page instances; each data constructor replaces it
        /// with a new list, one pin per row.
        /// </summary>
        public static List<CustomPin> customPins = new List<CustomPin>();
        /// <summary>
        /// Static service rows, set by the service constructor; a page built with the default
        /// constructor reads whatever an earlier page left here.
        /// </summary>
        public static List<ServiceClasses_.LstCheckInCheckInner> data = new List<ServiceClasses_.LstCheckInCheckInner>();
        /// <summary>
        /// Static database rows, filled by the database constructor and read by every branch that
        /// has no live service data.
        /// </summary>
        public static List<Tables.CheckInOutRptInner> Innerdata = new List<Tables.CheckInOutRptInner>();
        /// <summary>
        /// Display copies of data that are bound to the list; rebuilt on every appearance.
        /// </summary>
        private List<ServiceClasses_.LstCheckInCheckInner> ListnewData = new List<ServiceClasses_.LstCheckInCheckInner>();
        private List<Tables.CheckInOutRptInner> ListnewInnerData = new List<Tables.CheckInOutRptInner>();
        /// <summary>
        /// CheckID of the last row; a row with this ID can get the red pin only if its Type is
        /// "CheckOut".
        /// </summary>
        string checkOutImg = "";
        /// <summary>
        /// CheckID of the first row; a row with this ID always gets the green pin.
        /// </summary>
        string checkInImg = "";
        /// <summary>
        /// Set only by the database constructor; null means the page was built from service rows or
        /// with the default constructor.
        /// </summary>
        private TblRepo.CheckInOutDtlRepository repoCheckInOutDtl;
        #region Constructor
        public CYROFENCheckInOutDetail()
        {
            // built in
            InitializeComponent();
            GC.Collect();


            NavigationPage.SetBackButtonTitle(this, "");
            // Starts with a fixed 750-mile view; GetPinLocations later replaces it with a 5-mile
            // view around the first row.
            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(20.5937, 78.9629), Distance.FromMiles(750)));
        }

        public CYROFENCheckInOutDetail(ServiceClasses_.LstCheckInCheckOuter item)
        {

            // built in
            InitializeComponent();
            GC.Collect();

            App.cyrofenDash = "detail";
            NavigationPage.SetBackButtonTitle(this, "");
            this.Title = item.Emp_Nm;
            // Holds a reference to the caller's list, not a copy, so changes the caller makes
            // later show up here.
            data = item.lstCheckInCheckInner;
            // The first and last CheckID mark which rows get the green and red pins; an empty list
            // leaves both null.
            checkInImg = data.FirstOrDefault()?.CheckID;
            checkOutImg = data.LastOrDefault()?.CheckID;
            myMap.Pins.Clear();
            customPins = new List<CustomPin>();
            foreach (var itm in data)
            {
                var customPin = new CustomPin
                {
                    MapPin = new Pin
                    {
                        Type = PinType.Generic,
                        Position = new Position(Convert.ToDouble(itm.Latitude), Convert.ToDouble(itm.Longitude)),
                        Label = itm.PlaceName,
                        Address = itm.Latitude + ", " + itm.Longitude
                    }
                };

                customPins.Add(customPin);
            }
            // The view stays this wide until OnAppearing runs GetPinLocations.
            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(20.5937, 78.9629), Distance.FromMiles(750)));
        }

        public CYROFENCheckInOutDetail(List<Tables.CheckInOutRptOuter> OuterItem)
        {

            // built in
            InitializeComponent();
            GC.Collect();
            repoCheckInOutDtl = new TblRepo.CheckInOutDtlRepository(App._dbpath);
            App.cyrofenDash = "detail";
            NavigationPage.SetBackButtonTitle(this, "");
            // Only the first outer row is used; an empty list throws ArgumentOutOfRangeException
            // before any data is loaded.
            this.Title = OuterItem[0].Emp_Nm;

            List<Tables.CheckInOutRptInner> Inner = new List<Tables.CheckInOutRptInner>();
            // The rows are looked up by the first outer row's track date and employee code, and
            // their order sets which rows count as first and last.
            Innerdata = repoCheckInOutDtl.GetFilteredCheckInOutRptInner(OuterItem[0].TrackDate, OuterItem[0].EmpCd);
            checkInImg = Innerdata.FirstOrDefault()?.CheckID;
            checkOutImg = Innerdata.LastOrDefault()?.CheckID;
            myMap.Pins.Clear();
            customPins = new List<CustomPin>();
            foreach (var itm in Innerdata)
            {
                var customPin = new CustomPin
                {
                    MapPin = new Pin
                    {
                        Type = PinType.Generic,
                        Position = new Position(Convert.ToDouble(itm.Latitude), Convert.ToDouble(itm.Longitude)),
                        Label = itm.PlaceName,
                        Address = itm.Latitude + ", " + itm.Longitude
                    }
                };

                customPins.Add(customPin);
            }

            myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(20.5937, 78.9629), Distance.FromMiles(750)));
        }
        #endregion

        #region Page View Events
        /// <summary>
        /// Runs async void so the delay doesn't block the UI thread. The list is bound first, and
        /// the map move runs two seconds later even if the page has already been left.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            GC.Collect();
            ModifyListData();
            await Task.Delay(2000);
            GetPinLocations();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            GC.Collect();
        }

        private void ModifyListData()
        {
            try
            {
                // A page built from stored rows always reads Innerdata; otherwise the branch is
                // picked by the connection state at appearance time.
                if (repoCheckInOutDtl == null && App.CheckInternetConnection())
                {
                    Indicatior.IsRunning = true;
                    // Each loop pass replaces this instance with a new object, so every list entry
                    // is a separate copy.
                    ServiceClasses_.LstCheckInCheckInner _newLst = new ServiceClasses_.LstCheckInCheckInner();
                    ListnewData = new List<ServiceClasses_.LstCheckInCheckInner>();

                    for (int i = 0; i < data.Count; i++)
                    {
                        _newLst = new ServiceClasses_.LstCheckInCheckInner
                        {
                            CheckID = data[i].CheckID,
                            Latitude = data[i].Latitude,
                            Longitude = data[i].Longitude,
                            SiteDetails = data[i].SiteDetails,
                            SiteID = data[i].SiteID,
                            SiteShortNm = data[i].SiteShortNm,
                            Track_DateTime = data[i].Track_DateTime,
                            AttachementLink = data[i].AttachementLink,
                            PlaceName = data[i].PlaceName.Replace(Environment.NewLine, " ")
                        };
                        // The text "Place Name Not Found." and an empty name both hide the place
                        // label.
                        if (_newLst.PlaceName == "Place Name Not Found." || _newLst.PlaceName == "")
                        {
                            _newLst.PlaceNameVisible = false;
                        }
                        else
                        {
                            _newLst.PlaceNameVisible = true;
                        }
                        if (_newLst.SiteDetails == null || _newLst.SiteDetails == "")
                        {
                            _newLst.SiteNameVisible = false;
                        }
                        else
                        {
                            _newLst.SiteNameVisible = true;
                        }
                        _newLst.Remarks = data[i].Remarks;
                        // Only an empty string hides the remark; a null Remarks leaves
                        // RemarkVisible true.
                        if (_newLst.Remarks == "")
                        {
                            _newLst.RemarkVisible = false;
                        }
                        else
                        {
                            _newLst.RemarkVisible = true;
                        }
                        // "CheckIn" becomes "(CheckIn)" and "CheckOut" becomes "(CheckOut)". An
                        // empty Type stays empty, and any other value leaves Type as the new
                        // object set it.
                        if (data[i].Type == "CheckIn")
                        {
                            _newLst.Type = "(" + data[i].Type + ")";
                        }
                        else if (data[i].Type == "CheckOut")
                        {
                            _newLst.Type = "(" + data[i].Type + ")";
                        }
                        else if (data[i].Type == "")
                        {
                            _newLst.Type = data[i].Type;
                        }

                        // With IDs A, B, C where C has Type "CheckOut", A is green, C is red and B
                        // is yellow. If C has Type "CheckIn", C is yellow. A single row is green,
                        // because the green test runs first.
                        if (data[i].CheckID == checkInImg)
                        {
                            _newLst.PositionImage = "pingreen.png";
                            _newLst.StatusColor = Color.Green;
                        }
                        else if (data[i].CheckID == checkOutImg && data[i].Type == "CheckOut" && data[i].CheckID != checkInImg)
                        {
                            _newLst.PositionImage = "pinred.png";
                            _newLst.StatusColor = Color.Red;
                        }
                        else
                        { _newLst.PositionImage = "pinyellow.png"; _newLst.StatusColor = Color.FromHex("#ffcd70"); }

                        // A missing link is replaced with the placeholder name, which
                        // ImgSelfie_Tapped tests for when it decides whether a selfie can be
                        // shown.
                        if (data[i].AttachementLink == null || data[i].AttachementLink == "")
                        {
                            _newLst.AttachementLink = "no_img_ava.png";
                        }
                        else
                        {
                            _newLst.AttachementLink = data[i].AttachementLink.Trim();
                        }
                        ListnewData.Add(_newLst);
                    }
                    // Both the page and the list get the same list instance.
                    BindingContext = ListnewData;
                    lstEmpChkInOut.ItemsSource = ListnewData;
                    Indicatior.IsRunning = false;
                }
                else
                {
                    // Database rows get no attachment link and no site-name flag, and their
                    // colours are hex strings rather than Color values.
                    Tables.CheckInOutRptInner _newLst = new Tables.CheckInOutRptInner();
                    ListnewInnerData = new List<Tables.CheckInOutRptInner>();

                    for (int i = 0; i < Innerdata.Count; i++)
                    {
                        _newLst = new Tables.CheckInOutRptInner
                        {
                            CheckID = Innerdata[i].CheckID,
                            Latitude = Innerdata[i].Latitude,
                            Longitude = Innerdata[i].Longitude,
                            SiteDetails = Innerdata[i].SiteDetails,
                            SiteID = Innerdata[i].SiteID,
                            SiteShortNm = Innerdata[i].SiteShortNm,
                            Track_DateTime = Innerdata[i].Track_DateTime,
                            PlaceName = Innerdata[i].PlaceName.Replace(Environment.NewLine, " ")
                        };
                        if (_newLst.PlaceName == "Place Name Not Found." || _newLst.PlaceName == "")
                        {
                            _newLst.PlaceNameVisible = false;
                        }
                        else
                        {
                            _newLst.PlaceNameVisible = true;
                        }
                        _newLst.Remarks = Innerdata[i].Remarks;
                        if (_newLst.Remarks == "")
                        {
                            _newLst.RemarkVisible = false;
                        }
                        else
                        {
                            _newLst.RemarkVisible = true;
                        }
                        if (Innerdata[i].Type == "CheckIn")
                        {
                            _newLst.Type = "(" + Innerdata[i].Type + ")";
                        }
                        else if (Innerdata[i].Type == "CheckOut")
                        {
                            _newLst.Type = "(" + Innerdata[i].Type + ")";
                        }
                        else if (Innerdata[i].Type == "")
                        {
                            _newLst.Type = Innerdata[i].Type;
                        }

                        // Same colour rule as the service branch.
                        if (Innerdata[i].CheckID == checkInImg)
                        {
                            _newLst.PositionImage = "pingreen.png";
                            _newLst.StatusColor = "#008000";
                        }
                        else if (Innerdata[i].CheckID == checkOutImg && Innerdata[i].Type == "CheckOut" && Innerdata[i].CheckID != checkInImg)
                        {
                            _newLst.PositionImage = "pinred.png";
                            _newLst.StatusColor = "#FF0000";
                        }
                        else
                        { _newLst.PositionImage = "pinyellow.png"; _newLst.StatusColor = "#ffcd70"; }

                        ListnewInnerData.Add(_newLst);
                    }
                    // Replaces the earlier binding with this appearance's copies.
                    BindingContext = ListnewInnerData;
                    lstEmpChkInOut.ItemsSource = ListnewInnerData;
                }


            }
            catch (Exception ex)
            {
                // Errors are only written to the console; the list keeps whatever it was bound to
                // before.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Zooms to a 5-mile radius around the first row of the active source. An empty source
        /// throws ArgumentOutOfRangeException, which the catch logs.
        /// </summary>
        private void GetPinLocations()
        {
            try {
                if (repoCheckInOutDtl == null && App.CheckInternetConnection())
                {
                    Indicatior.IsRunning = true;
                    myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(data[0].Latitude), Convert.ToDouble(data[0].Longitude)), Distance.FromMiles(5)));
                    Indicatior.IsRunning = false;
                }
                else
                {
                    myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(Innerdata[0].Latitude), Convert.ToDouble(Innerdata[0].Longitude)), Distance.FromMiles(5)));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region GestureRecognizers and Events
        /// <summary>
        /// Zooms the map to a tapped row, using the same source test as ModifyListData so the
        /// selected item is cast to the matching row type.
        /// </summary>
        private void lstEmpChkInOut_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (repoCheckInOutDtl == null && App.CheckInternetConnection())
                {
                    // Clearing SelectedItem below fires this handler again with null, and this
                    // return ends that second call.
                    if (e.SelectedItem == null)
                    {
                        return; //Do nothing if we have a null _item.
                    }
                    ServiceClasses_.LstCheckInCheckInner _selectedSite = e.SelectedItem as ServiceClasses_.LstCheckInCheckInner;
                    (sender as ListView).SelectedItem = null;

                    // The coordinate "0" is treated as missing. Only a row with both coordinates
                    // present and non-zero moves the map, to a 100-metre radius.
                    if (_selectedSite != null && _selectedSite.Latitude!=null && _selectedSite.Longitude != null && _selectedSite.Latitude !="0" && _selectedSite.Longitude != "0")
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(_selectedSite.Latitude), Convert.ToDouble(_selectedSite.Longitude)), Distance.FromMeters(100)));
                    }
                    else
                    {
                        CBOT.HelperToast.ShortMessage("Check Internet Connection /  Refresh Data");
                    }
                }
                else
                {
                    if (e.SelectedItem == null)
                    {
                        return; //Do nothing if we have a null _item.
                    }
                    // Same checks as above, for database rows.
                    Tables.CheckInOutRptInner _selectedSite = e.SelectedItem as Tables.CheckInOutRptInner;
                    (sender as ListView).SelectedItem = null;

                    if (_selectedSite != null && _selectedSite.Latitude != null && _selectedSite.Longitude != null && _selectedSite.Latitude != "0" && _selectedSite.Longitude != "0")
                    {
                        myMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(_selectedSite.Latitude), Convert.ToDouble(_selectedSite.Longitude)), Distance.FromMeters(100)));
                    }
                    else
                    {
                        CBOT.HelperToast.ShortMessage("Check Internet Connection /  Refresh Data");
                    }
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Opens the selfie viewer for the tapped image's row. The viewer needs a connection, and
        /// the test on the top page stops a quick second tap from pushing a second viewer.
        /// </summary>
        private void ImgSelfie_Tapped(object sender, EventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                var _pagestack = Navigation.NavigationStack;
                if (_pagestack[_pagestack.Count - 1].GetType() != typeof(CYROFENSelfieViewer))
                {
                    // A BindingContext of another type casts to null, which leads to the "No Image
                    // Available!" toast.
                    ServiceClasses_.LstCheckInCheckInner _selectedSite = (sender as CachedImage).BindingContext as ServiceClasses_.LstCheckInCheckInner;
                    if (_selectedSite != null && _selectedSite.AttachementLink != null && _selectedSite.AttachementLink != "no_img_ava.png")
                        Navigation.PushAsync(new CYROFENSelfieViewer(_selectedSite));
                    else
                        CBOT.HelperToast.LongMessage("No Image Available!");
                }
            }
            else
            {
                CBOT.HelperToast.LongMessage(HRMS.AppResource.AppResources.LInternetConnection);
            }
        }
        #endregion
        #region Common methods
        /// <summary>
        /// Clamps an int into byte range: -5 gives 0, 300 gives 255 and 128 stays 128.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
                return 0;
            if (i > 0xff)
                return 0xff;
            return (byte)i;
        }
        #endregion
        /// <summary>
        /// Replaces the whole main page with a new menu instead of popping this page, and returns
        /// true so the system back action doesn't also run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.Current.MainPage = new HRMS.View.MenuMaster.MenuMaster(false,"");
            return true;
        }
    }
}
