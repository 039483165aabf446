/*
 * Lets the signed-in employee check in or out at a site and shows their shift history.
 * Construction builds the layout in code and copies the site labels from static fields. It then
 * blocks while GetCheckInOutButton loads the latest shift, or reuses the cached
 * CheckInOutMasterData.Tbl, into a model that becomes the BindingContext. The button runs
 * CheckInOutFn, which checks presence by Wi-Fi SSID or GPS distance and calls the check-in or
 * check-out service. When online and the call succeeds, it stores an automatic check-out, replaces
 * the cached master record and sends the check-in again. Pull-to-refresh and UpdateRecent reload
 * the first LimitQty history rows, and reaching the last row extends the window through the shared
 * fields current, LimitQty, mCheckInOutList, mData and mLastestData.
 */
using HRMS.Controls;
using HRMS.Model;
using HRMS.CYROFEN.ENTITY;
using HRMS.CYROFEN.SERVICE;
using HRMS.Utility;
using HRMS.ViewModel;

using Plugin.Connectivity;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Media;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENCheckInOut : ContentPage
    {
        /// <summary>
        /// Rows from the last GetHourHourLatestCheckInOut call. It starts as an empty list, so
        /// GetCheckInOut can read its Count before any such call has run.
        /// </summary>
        private List<CYROFEN_jj_latest_Result1> mLastestData = new List<CYROFEN_jj_latest_Result1>();
        /// <summary>
        /// Rows from the last GetHourHourCheckInOut call. It stays null until that call succeeds.
        /// </summary>
        private List<CYROFEN_jj_latest_Result1> mData;

        private List<CYROFEN_Define_Site> mSiteNameList;

        /// <summary>
        /// The history list the ListView shows after a refresh. GetLatestShift and
        /// GetHourHourCheckInOut replace it, and GetHourHourLatestCheckInOut appends to it.
        /// </summary>
        private List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1> mCheckInOutList;

        /// <summary>
        /// Set by GetLatestShift and handed by UpdateRecent to LstPulled as the sender.
        /// </summary>
        private object mRecentUpdate;

        /// <summary>
        /// End of the history window already requested. It grows by 20 each time the last row
        /// appears and is recounted from mData and mLastestData after each refresh.
        /// </summary>
        private int current = 20;
        /// <summary>
        /// Page size sent to the server as selectqty and used as the end of the refresh range.
        /// </summary>
        private int LimitQty;

        /// <summary>
        /// These are static, so the coordinates are shared by every instance of the page and
        /// survive navigation.
        /// </summary>
        public static string SiteLocLat = "";
        public static string SiteLocLong = "";

        /// <summary>
        /// Controls created in code by InitializeComponent. They are null until it runs, so nothing
        /// may touch them before that call.
        /// </summary>
        private Grid MainGrid;
        private Frame frmSitename;
        private Label lblsiteName;
        private StackLayout stckSiteLoc;
        private Label lblSiteLat;
        private Label lblSiteLong;
        private MyEditor TxtRemark;
        private Button btninout;
        private Span lbl_time;
        private AbsoluteLayout AbsMain;
        private ListView lstApplication;
        private Frame NoRecordFound;
        private ActivityIndicator Indicatior;

        /// <summary>
        /// Construction order matters. InitializeComponent must create the controls before
        /// TxtRemark, the labels and Indicatior are used. LimitQty must be set before
        /// GetCheckInOutButton, because GetLatestShift sends it as selectqty.
        /// </summary>
        public CYROFENCheckInOut()
        {
            InitializeComponent();

            // The editor needs its owning page.
            TxtRemark.ParentPage = this;
            // The static values are copied once, here. Later changes to SiteLocLat or SiteLocLong
            // do not update these labels on an existing page.
            lblSiteLat.Text = SiteLocLat;
            lblSiteLong.Text = SiteLocLong;
            lblsiteName.Text = CYROFENScanner.SelectedSiteLoc;

            {
                // The server-side limit from the view model replaces the default page size of 20
                // and becomes the starting value of current.
                LimitQty = (int)(new NewHomeViewModel()).LimitQty;
                current = LimitQty;
            }

            // Shown before loading starts. GetCheckInOutButton hides it again only on the path
            // that fetches from the server.
            Indicatior.IsVisible = true;

            // Runs synchronously inside the constructor, so the page is not returned until the
            // latest shift is loaded or the cached record is used.
            GetCheckInOutButton();
        }

        /// <summary>
        /// Builds the whole page in code. MainGrid has four auto-height rows (site picker, remark,
        /// button, time) and a star row where the history list and the NoRecordFound frame overlap,
        /// and every child spans both columns. MainGrid and the ActivityIndicator share a root
        /// grid, so the indicator draws on top. The site frame and its label both route taps to the
        /// same handler. The button starts disabled, and the coordinate labels and their stack
        /// start hidden. Every FindStyle key must exist in the application resources, or
        /// construction throws.
        /// </summary>
        private void InitializeComponent()
        {
            Title = AppResource.AppResources.TitleCyrofenCheckInOut;
            BackgroundImage = AppResource.AppResources.BackgroundImage;

            MainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 5,
                Padding = Device.Idiom == TargetIdiom.Phone ? new Thickness(10) : Device.Idiom == TargetIdiom.Tablet ? new Thickness(20) : new Thickness(0)
            };
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Site selection
            var siteStack = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(siteStack, 0);
            Grid.SetColumnSpan(siteStack, 2);

            var lblSitePicker = new Label
            {
                Style = FindStyle("FormKeyLabel"),
                VerticalOptions = LayoutOptions.End,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = AppResource.AppResources.LStar, ForegroundColor = Color.Red, FontAttributes = FontAttributes.Bold },
                        new Span { Text = AppResource.AppResources.LSiteNamePicker, ForegroundColor = Color.FromHex("#585858"), FontAttributes = FontAttributes.Bold }
                    }
                }
            };
            siteStack.Children.Add(lblSitePicker);

            frmSitename = new Frame
            {
                OutlineColor = Color.Gray,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 30,
                Padding = new Thickness(5),
                HasShadow = false
            };
            var frameTap = new TapGestureRecognizer();
            frameTap.Tapped += TapGestureRecognizer_Tapped;
            frmSitename.GestureRecognizers.Add(frameTap);

            lblsiteName = new Label
            {
                Text = AppResource.AppResources.LSiteName,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(2),
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            var labelTap = new TapGestureRecognizer();
            labelTap.Tapped += TapGestureRecognizer_Tapped;
            lblsiteName.GestureRecognizers.Add(labelTap);
            frmSitename.Content = lblsiteName;
            siteStack.Children.Add(frmSitename);

            stckSiteLoc = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false,
                Orientation = StackOrientation.Horizontal
            };

            lblSiteLat = new Label
            {
                IsVisible = false,
                Style = FindStyle("FormKeyLabel"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Italic,
                TextColor = Color.FromHex("#F15A23"),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            };
            stckSiteLoc.Children.Add(lblSiteLat);

            lblSiteLong = new Label
            {
                IsVisible = false,
                Style = FindStyle("FormKeyLabel"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Italic,
                TextColor = Color.FromHex("#F15A23"),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            };
            stckSiteLoc.Children.Add(lblSiteLong);
            siteStack.Children.Add(stckSiteLoc);

            MainGrid.Children.Add(siteStack);

            // Remark
            var remarkStack = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(remarkStack, 1);
            Grid.SetColumnSpan(remarkStack, 2);

            var lblRemark = new Label
            {
                Style = FindStyle("FormKeyLabel"),
                VerticalOptions = LayoutOptions.End,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "Remark", ForegroundColor = Color.FromHex("#585858"), FontAttributes = FontAttributes.Bold }
                    }
                }
            };
            remarkStack.Children.Add(lblRemark);

            TxtRemark = new MyEditor
            {
                Style = FindStyle("EditorBox"),
                Placeholder = "Other Remark(s)",
                PlaceholderColor = Color.Black
            };
            TxtRemark.Focused += TxtRemark_Focused;
            TxtRemark.Unfocused += TxtRemark_Unfocused;
            remarkStack.Children.Add(TxtRemark);

            MainGrid.Children.Add(remarkStack);

            // Check in / out button
            btninout = new Button
            {
                Text = AppResource.AppResources.BtnCheckInOut,
                Style = FindStyle("ButtonNormal"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button)),
                IsEnabled = false
            };
            Grid.SetRow(btninout, 2);
            Grid.SetColumnSpan(btninout, 2);
            btninout.Clicked += Btninout_Clicked;
            MainGrid.Children.Add(btninout);

            // Time
            lbl_time = new Span { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            var lblTime = new Label
            {
                Style = FindStyle("FormKeyLabel"),
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0),
                FormattedText = new FormattedString { Spans = { lbl_time } }
            };
            Grid.SetRow(lblTime, 3);
            Grid.SetColumnSpan(lblTime, 2);
            MainGrid.Children.Add(lblTime);

            // History list
            AbsMain = new AbsoluteLayout();
            Grid.SetRow(AbsMain, 4);
            Grid.SetColumnSpan(AbsMain, 2);

            lstApplication = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                ItemTemplate = new DataTemplate(LoadDataTemplate)
            };
            AbsoluteLayout.SetLayoutFlags(lstApplication, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstApplication, new Rectangle(0, 0, 1, 1));
            lstApplication.Refreshing += LstPulled;
            lstApplication.ItemAppearing += lstApplication_ItemAppearing;
            lstApplication.ItemSelected += lstApplication_ItemSelected;
            lstApplication.SetBinding(BindingContextProperty, new Binding("."));
            AbsMain.Children.Add(lstApplication);

            MainGrid.Children.Add(AbsMain);

            // No record
            NoRecordFound = new Frame
            {
                Style = FindStyle("NoRecordFrameStyle"),
                Content = new Label
                {
                    TextColor = Color.FromHex("#585858"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = AppResource.AppResources.NewHomeNoRecord
                }
            };
            Grid.SetRow(NoRecordFound, 4);
            Grid.SetColumnSpan(NoRecordFound, 2);
            MainGrid.Children.Add(NoRecordFound);

            // Busy indicator
            Indicatior = new ActivityIndicator { Style = FindStyle("ActivityIndicator") };
            AbsoluteLayout.SetLayoutFlags(Indicatior, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(Indicatior, new Rectangle(0, 0, 1, 1));

            var rootGrid = new Grid();
            rootGrid.Children.Add(MainGrid);
            rootGrid.Children.Add(Indicatior);

            Content = rootGrid;
        }

        private static Style FindStyle(string key)
        {
            // The ResourceDictionary indexer throws KeyNotFoundException when the style key is
            // missing.
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Being async void, it cannot be awaited and its exceptions cannot be caught by the
        /// caller. It returns to the caller at the Task.Run await.
        /// </summary>
        private async void re_popup()
        {
            bool rePopup = false;
            // The view model is created on a background thread. The popup is shown only when
            // RePopupEnalbe is true.
            await Task.Run(() => { rePopup = (new NewHomeViewModel()).RePopupEnalbe; });

            if (rePopup == false) return;

            // ScaleAnimation sets how the popup appears. PushAsync is not awaited, so re_popup
            // finishes as soon as the push starts.
            var page = new DetailPopupPage();
            page.Animation = (new ScaleAnimation());
            _ = PopupNavigation.Instance.PushAsync(page);
        }

        /// <summary>
        /// Runs one check-in or check-out for the button. Presence is checked first, either by
        /// Wi-Fi SSID or by GPS distance against CYROFENScanner.SiteLocDistance, and a failed GPS
        /// check returns early with an alert. The service result lands in hasEndDate, and the try
        /// block may change it. The finally block then turns it into an alert and, after a
        /// successful check-in, leaves the page.
        /// </summary>
        private async void CheckInOutFn()
        {
            // Status code shared by every branch. It keeps the value from the presence step unless
            // a later branch in the try overwrites it, and the finally block reads it.
            int hasEndDate = 0;
            // Coordinates copied into the replacement master record later. A check-in uses the
            // scanned site or the device position, and a check-out uses the cached master record's
            // coordinates.
            string SelectLocLat = "";
            string SelectLocLong = "";

            // Each presence branch replaces ccdc with the check-in or check-out payload. Its
            // SELECT_CHECK_IN_OUT_1_Result1.Tbl values (CreatedDate, CheckIn, Sync, Latest) are
            // read after the service call, so they are whatever the payload holds at that point.
            CYROFENCheckInOutWS cw = new CYROFENCheckInOutWS();
            CYROFENCheckInOutCDC ccdc = new CYROFENCheckInOutCDC();

            CultureInfo culture;
            // The false argument ignores user overrides of the culture settings, so formatting and
            // parsing with this culture do not depend on device settings.
            culture = new CultureInfo("en-us", false);

            // local is captured only once. Every later reformat of strUTC uses this same instant,
            // so the text does not change between the presence step and the try block.
            var local = DateTime.Now;
            // Uses the "yyy" format with the en-us culture, so a four-digit year prints in full,
            // for example "2024-05-06 14:30:00". Later code takes Substring(0, 10) of this to get
            // the date part.
            string strUTC = local.ToString("yyy-MM-dd HH:mm:ss", culture);

            var WifiSSID = "";
            WifiSSID = CYROFENCheckInOutWS.GetWifiSSID();

            // A non-null Wi-Fi SSID counts as presence at the site, so the GPS distance check is
            // skipped entirely on this path.
            if (WifiSSID != null)
            {
                CYROFENCheckInOutENT eCheckIn = new CYROFENCheckInOutENT();

                // The button text selects the action: exactly CHECK_IN checks in, and any other
                // text checks out.
                if (btninout.Text == CYROFENCheckInOutENT.CHECK_IN)
                {
                    ccdc = eCheckIn.GetCDCForCheckIn();
                    hasEndDate = await cw.CYROFENCheckInWS(ccdc);
                    // On the Wi-Fi path, the stored check-in coordinates are the scanned site's,
                    // not the device's.
                    SelectLocLat = CYROFENScanner.SitelLocLat;
                    SelectLocLong = CYROFENScanner.SitelLocLong;
                }
                else
                {
                    ccdc = eCheckIn.GetCDCForCheckOut();
                    hasEndDate = await cw.CYROFENCheckOutWS(ccdc);

                    // A check-out reuses the coordinates of the cached master record, so
                    // CheckInOutMasterData.Tbl has to be set before a check-out reaches this line.
                    SelectLocLat = CheckInOutMasterData.Tbl.SelectLocLat;
                    SelectLocLong = CheckInOutMasterData.Tbl.SelectLocLong;
                }
            }
            else
            {
                // The position is needed only when no SSID was found. It feeds both the distance
                // check and the stored check-in coordinates.
                Position pos = await eGetPosition();
                // The distance is measured between the scanned site coordinates and the device
                // position.
                double dbldistance = DependencyService.Get<IGPSStatus>().distance(Convert.ToDouble(CYROFENScanner.SitelLocLat), Convert.ToDouble(CYROFENScanner.SitelLocLong), pos.Latitude, pos.Longitude);

                // A distance of zero or less is rejected with the same invalid-location alert as
                // an out-of-range position.
                if (dbldistance > 0)
                {
                    // Convert.ToInt16 rounds to the nearest integer, with halves going to even.
                    // For example, 149.6 becomes 150, so it passes only if SiteLocDistance is at
                    // least 150. Distances beyond the short range count as out of range.
                    if (Math.Round(dbldistance) <= short.MaxValue && CYROFENScanner.SiteLocDistance >= Convert.ToInt16(dbldistance))
                    {
                        // Device coordinates are kept for a check-in. The check-out branch below
                        // overwrites them with the master record's coordinates.
                        SelectLocLat = pos.Latitude.ToString();
                        SelectLocLong = pos.Longitude.ToString();
                        if (btninout.Text == CYROFENCheckInOutENT.CHECK_IN)
                        {
                            strUTC = local.ToString("yyy-MM-dd HH:mm:ss", culture);

                            CYROFENCheckInOutENT eCheckIn = new CYROFENCheckInOutENT();

                            ccdc = eCheckIn.GetCDCForCheckIn();
                            hasEndDate = await cw.CYROFENCheckInWS(ccdc);

                        }
                        else
                        {
                            strUTC = local.ToString("yyy-MM-dd HH:mm:ss", culture);

                            CYROFENCheckInOutENT eCheckIn = new CYROFENCheckInOutENT();
                            ccdc = eCheckIn.GetCDCForCheckOut();
                            hasEndDate = await cw.CYROFENCheckOutWS(ccdc);

                            SelectLocLat = CheckInOutMasterData.Tbl.SelectLocLat;
                            SelectLocLong = CheckInOutMasterData.Tbl.SelectLocLong;
                        }
                    }
                    else
                    {
                        // This early return happens before the try/finally, so the indicator and
                        // grid have to be restored here by hand.
                        Indicatior.IsRunning = false;
                        Indicatior.IsVisible = false;
                        MainGrid.IsEnabled = true;
                        await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLInvalidLoc, AppResource.AppResources.USTTLMessageOK);
                        return;
                    }
                }
                else
                {
                    Indicatior.IsRunning = false;
                    Indicatior.IsVisible = false;
                    MainGrid.IsEnabled = true;
                    await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLInvalidLoc, AppResource.AppResources.USTTLMessageOK);
                    return;
                }
            }

            try
            {
                // The finally block maps hasEndDate to a message: 1 means success, 0 or -1 means
                // an error, and any other value shows the store message.
                if (hasEndDate == 1)
                {
                    // The 13-hour auto check-out is worked out only while a connection is
                    // available. Offline, the record is built locally and the status comes from
                    // the payload's flags.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // Both dates are parsed with en-us. A CreatedDate that does not parse
                        // throws, and the catch turns that into -1.
                        DateTime date1, date2 = new DateTime(1, 1, 1);

                        var date1str = ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CreatedDate;
                        var date2str = strUTC;

                        {
                            CultureInfo culture1 = new CultureInfo("en-us", false);
                            date1 = DateTime.Parse(date1str, culture1);
                            date2 = DateTime.Parse(date2str, culture1);
                        }

                        // Example: a CreatedDate at 07:00 and a current time of 21:30 on the same
                        // day give 14.5 hours, which takes the fixed end-time branch. 07:00 and
                        // 19:00 give 12 hours, which reuses the check-in time.
                        var timeSpan = date2 - date1;
                        var totalTime = timeSpan.TotalHours;
                        string endTime = CYROFENCheckInOutENT.CYROFENCheckOut;

                        // More than 13 hours between the record's CreatedDate and now closes the
                        // shift with a fixed end time, CYROFENCheckOut2. That time is appended to the
                        // first 10 characters of date1 formatted as "yyy-MM-dd HH:mm:ss" with en-us.
                        if (totalTime > 13)
                        {

                            // Math.Min keeps Substring inside the string. With a four-digit year,
                            // the first 10 characters are the yyyy-MM-dd date part.
                            var length = 10;
                            var result = date1.ToString("yyy-MM-dd HH:mm:ss", culture).Substring(0, Math.Min(date1.ToString("yyy-MM-dd HH:mm:ss", culture).Length, length));
                            // No separator is added between the date and CYROFENCheckOut2. The
                            // joined text must still parse at the DateTime.Parse below, or the
                            // catch turns the failure into -1.
                            endTime = result + (CYROFENCheckInOutENT.CYROFENCheckOut2);
                        }
                        else
                        {
                            var culture1 = new CultureInfo("en-us", false);

                            {
                                culture1 = new CultureInfo("en-us", false);
                                // The end date comes from the record's creation date, not the
                                // current date, so the automatic check-out falls on the day the
                                // shift was recorded.
                                var headTime1 = date1.ToString("yyy-MM-dd HH:mm:ss", culture);
                                var headTimeSub1 = headTime1.Substring(0, 10);

                                // CheckIn must be in "yyyy-MM-dd HH:mm:ss" form, at least 19
                                // characters long. Otherwise the Substring(11, 8) call on the next
                                // line throws, and the catch block turns that into -1.
                                var OwnerEnd = ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn;

                                // Characters 11 to 18 are HH:mm:ss. For example, a CheckIn ending
                                // in 08:15:00 gives "08:15:00".
                                var TimeIn = OwnerEnd.Substring(11, 8);

                                // HH, mm and ss are joined into one number so the time can be
                                // compared as a range. For example, "23:41:10" becomes 234110,
                                // which falls inside 230000–235959 and is clamped to "23:00:00".
                                Int64 iTime = Int64.Parse(TimeIn.Substring(0, 2) + TimeIn.Substring(3, 2) + TimeIn.Substring(6, 2));
                                if (iTime >= 230000 && iTime <= 235959)
                                {
                                    TimeIn = "23:00:00";
                                }


                                // The auto check-out end time is the record's date plus its own
                                // check-in time (or the clamped time), built only when the shift
                                // is 13 hours or shorter.
                                endTime = (headTimeSub1) + (" " + TimeIn);
                            }
                        }

                        CultureInfo culture1not = new CultureInfo("en-us", false);
                        // endTime is a date followed by a time. DateTime.Parse with en-us throws
                        // on malformed text, and the catch maps that to -1.
                        var ownerDateEnd = DateTime.Parse(endTime, culture1not);

                        CYROFENCheckInOutENT eCheckIn = new CYROFENCheckInOutENT();

                        // The original CheckIn and the computed end time, formatted in the same
                        // pattern, describe the shift being closed.
                        var cdc = eCheckIn.GetCDCForStoreCheckOut(ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn, ownerDateEnd.ToString("yyy-MM-dd HH:mm:ss", culture));
                        // The automatic check-out is stored first. After that, the master record
                        // is replaced, and then the new check-in is sent.
                        await cw.StoreCheckOutWS(cdc);


                        // The remark for an auto-closed shift joins the typed remark with two
                        // fixed markers, so the record shows it was generated.
                        var checkInRemark = TxtRemark.Text + " - CheckIn Remark - ";
                        var checkOutRemark = " - Auto Generated CheckOut - ";

                        var decryptedRemark = checkInRemark + checkOutRemark;

                        // The replacement master record marks the closed shift with Latest "0" and
                        // Sync "1", and its check-out location fields are zeros. Region and
                        // SiteLocId test for a Wi-Fi connection profile, separately from the
                        // earlier SSID check, so a non-null SSID alone does not select "WiFi".
                        var parameter1 = new CYROFEN_CheckInOut_1()
                        {
                            UserId = UserService.Login.EmployeeId,
                            SiteLocLat = SelectLocLat,
                            SiteLocLong = SelectLocLong,
                            CheckOutLocLat = "0",
                            CheckOutLocLong = "0",
                            Remark = decryptedRemark,

                            Region = Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi) ? "WiFi" : LocationsService.Country,
                            SiteLocId = Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi) ? WifiSSID : LocationsService.siteLocID,
                            CheckOutLocId = "0",

                            CheckIn = cdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn,
                            Latest = "0",

                            CheckOut = ownerDateEnd.ToString("yyy-MM-dd HH:mm:ss", culture),
                            CreatedDate = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss", culture),
                            Sync = "1"
                        };
                        // Replacing CheckInOutMasterData.Tbl changes what later check-out calls
                        // read as SelectLocLat and SelectLocLong.
                        CheckInOutMasterData.Tbl = parameter1;

                        // The check-in is sent again with the same ccdc after the auto check-out,
                        // and its result becomes the final status.
                        hasEndDate = await cw.CYROFENCheckInWS(ccdc);
                    }
                    else
                    {
                        // Offline, the button text is compared with CHECK_IN_STT rather than
                        // CHECK_IN. Any other text takes the local check-out branch.
                        if (btninout.Text == CYROFENCheckInOutENT.CHECK_IN_STT)
                        {
                            CYROFENCheckInOutENT eCheckIn = new CYROFENCheckInOutENT();

                            ccdc = eCheckIn.GetCDCForCheckIn();
                            hasEndDate = await cw.CYROFENCheckInWS(ccdc);
                        }
                        else
                        {
                            strUTC = local.ToString("yyy-MM-dd HH:mm:ss", culture);

                            var headTime = strUTC.Substring(0, 10);
                            string endTime = (headTime) + (" " + ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn);
                            // The parsed value is discarded. The call only makes a badly formed
                            // endTime throw into the catch block.
                            _ = DateTime.Parse(endTime);

                            CYROFENCheckInOutENT cen = new CYROFENCheckInOutENT();
                            // The service result is ignored here. hasEndDate is derived from the
                            // original payload's flags a few lines down.
                            CYROFENCheckInOutCDC cdc = cen.GetCDCForCheckOut();
                            await cw.CYROFENCheckOutWS(cdc);

                            SelectLocLat = CheckInOutMasterData.Tbl.SelectLocLat;
                            SelectLocLong = CheckInOutMasterData.Tbl.SelectLocLong;

                            CYROFEN_CheckInOut_1 parameter1 = new CYROFEN_CheckInOut_1()
                            {
                                UserId = UserService.Login.EmployeeId,
                                SiteLocId = Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi) ? WifiSSID : LocationsService.siteLocID,
                                SiteLocLat = SelectLocLat,
                                SiteLocLong = SelectLocLong,
                                CheckOutLocId = "0",
                                CheckOutLocLat = "0",
                                CheckOutLocLong = "0",
                                Region = Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi) ? "WiFi" : LocationsService.Country,
                                Remark = TxtRemark.Text,
                                CheckIn = ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn,
                                CheckOut = strUTC,
                                Latest = "0",
                                CreatedDate = DateTime.Now.ToString("yyy-MM-dd HH:mm:ss", culture),
                                Sync = "1"
                            };
                            // On this offline path, Remark is the typed text alone and CheckOut is
                            // the captured local time.
                            CheckInOutMasterData.Tbl = parameter1;

                            // The offline status is taken from the record's Sync and Latest flags:
                            // Sync "1" with Latest "0" counts as success.
                            hasEndDate = (ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.Sync == "1" && ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.Latest == "0" ? 1 : 0);
                            // This alert appears before the finally block's own alert, so the user
                            // sees two messages on this path.
                            await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError3, AppResource.AppResources.USTTLMessageOK);
                        }
                    }
                }
                else
                {
                    // Reached when the presence step returned anything other than 1. The shift is
                    // closed at the captured date with the fixed CYROFENCheckOut time, and
                    // hasEndDate is left unchanged for the finally block to report.
                    var culture1 = new CultureInfo("en-us", false);

                    var headTime = strUTC.Substring(0, 10);
                    string endTime = (headTime) + (" " + CYROFENCheckInOutENT.CYROFENCheckOut);
                    var ownerDateEnd = DateTime.Parse(endTime, culture1);

                    CYROFENCheckInOutENT cen = new CYROFENCheckInOutENT();
                    // GetCDCForStoreCheckOut pairs the payload's CheckIn with that end time, and
                    // StoreCheckOutWS sends it. Its result is not used.
                    CYROFENCheckInOutCDC ccd = cen.GetCDCForStoreCheckOut(ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn, ownerDateEnd.ToString("yyy-MM-dd HH:mm:ss", culture));
                    await cw.StoreCheckOutWS(ccd);
                }
            }
            catch
            {
                // Any exception is reduced to -1, so the user sees the generic USTTLError1 alert.
                hasEndDate = -1;
            }
            finally
            {
                // This runs on every exit from the try, so the busy state is always cleared after
                // a check-in or check-out attempt that got this far.
                Indicatior.IsRunning = false;
                Indicatior.IsVisible = false;
                MainGrid.IsEnabled = true;

                // Example: 0 or -1 shows USTTLError1, 1 shows a check-out or shift message, and 2
                // or any other value shows UStoreMessageTitle.
                if (hasEndDate == -1 || hasEndDate == 0)
                {
                    await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError1, AppResource.AppResources.USTTLMessageOK);
                }
                else if (hasEndDate == 1)
                {
                    // On success, the button text picks the message. CHECK_OUT shows USTTLError1
                    // and stays on the page. Any other text shows the selected site and check-in
                    // time and then leaves.
                    if (btninout.Text == CYROFENCheckInOutENT.CHECK_OUT)
                    {
                        await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError1, AppResource.AppResources.USTTLMessageOK);
                    }
                    else
                    {
                        // Substring(11, 5) takes HH:mm from the check-in timestamp.
                        await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, "[Selected Site] " + CYROFENScanner.SelectedSiteLoc + "\n" +
                AppResource.AppResources.UShiftInfoMessage3 + ccdc.SELECT_CHECK_IN_OUT_1_Result1.Tbl.CheckIn.Substring(11, 5), AppResource.AppResources.UShiftInfoOK);

                        // The page is popped without waiting, and then re_popup may push
                        // DetailPopupPage over whatever page is underneath.
                        _ = Navigation.PopAsync();
                        re_popup();
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.UStoreMessageTitle, AppResource.AppResources.USTTLMessageOK);
                }
            }
        }

        /// <summary>
        /// Loads the newest shift by asking the server for up to LimitQty records, and returns
        /// index 0 of the result. It also sets mCheckInOutList and mRecentUpdate. On an empty
        /// result, it clears the cached master record, empties the list and shows NoRecordFound. It
        /// returns null when the API version is blank or nothing comes back.
        /// </summary>
        private async Task<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1> GetLatestShift()
        {
            // Reset on every call, even when the version check below returns early.
            mCheckInOutList = new List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1>();

            // An empty API version stops the request, and null is returned.
            if (string.IsNullOrWhiteSpace(CYROFENCheckInOutWS.GetVersion()))
            {
                return null;
            }

            // The endpoint and body are built the same way in the history methods. The body is the
            // request object's ToString text, sent as InputJSON.
            string url = string.Concat(UrlConstant.CYROFEN_API_MAIN_ENDPOINT, UrlConstant.GET_CHECK_IN_LATEST_ENDPOINT);

            SelectLatesRecord mSelectQty = new SelectLatesRecord()
            {
                MOBILE_API_VERSION = CYROFENCheckInOutWS.GetVersion(),
                truck_driver_uid = UserService.Login.EmployeeId,
                selectqty = LimitQty
            };

            string param_checkincheckout = mSelectQty.ToString();

            try
            {
                var rest = new RESTService(url);
                rest.InputJSON = param_checkincheckout;
                string value = await rest.GetResponseAsync();

                // Each mapped row is wrapped in a CYROFEN_SELECT_CHECK_IN_OUT_1_Result1, so the
                // list holds the type the rest of the page uses.
                var listResult = CallService.ResultMapping<StddSelectCheckinCheckout1Result1Obj>(value);

                if (listResult.Count > 0)
                {
                    for (int i = 0; i < listResult.Count; i++)
                    {
                        var items = listResult[i];
                        var item = new CYROFEN_SELECT_CHECK_IN_OUT_1_Result1();
                        item.Tbl = items;
                        mCheckInOutList.Add(item);
                    }

                    // mRecentUpdate holds the newest record only when Latest is "0" and CheckOut
                    // is set. Otherwise it is null, and UpdateRecent then passes null as the
                    // sender.
                    mRecentUpdate = mCheckInOutList[0].Tbl.Latest != null && mCheckInOutList[0].Tbl.CheckOut != null && mCheckInOutList[0].Tbl.Latest == "0" ? mCheckInOutList[0] : null;
                    // Returned even when mRecentUpdate was set to null above.
                    var result = mCheckInOutList[0];

                    return result;


                }
                else
                {
                    // When there are no records, the cached master record is cleared and the
                    // FFImageLoading disk cache is invalidated, so nothing stale survives.
                    CheckInOutMasterData.Tbl = null;
                    _ = FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.Disk);

                    var nodata = new List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1>();
                    lstApplication.ItemsSource = nodata;
                    NoRecordFound.IsVisible = true;
                    return null;
                }
            }
            catch
            {
                // The alert is shown, and then the exception is rethrown, so callers still see the
                // failure.
                await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError, AppResource.AppResources.USTTLMessageOK);
                throw;
            }
        }

        /// <summary>
        /// Fills the page model and the list during construction. With no cached master record, it
        /// fetches from the server while the page is disabled. Otherwise it reuses the cache
        /// through checkInOut. The model then becomes the BindingContext, and its Getdata list
        /// becomes the ListView source.
        /// </summary>
        private void GetCheckInOutButton()
        {
            // The model receives a reference to this page.
            var model = new CheckInOutMasterData(this);

            if (CheckInOutMasterData.Tbl == null)
            {
                Indicatior.IsRunning = true;
                Indicatior.IsVisible = true;
                MainGrid.IsEnabled = false;
                // The constructor blocks until the latest shift is loaded. If the fetch fails,
                // task.Result rethrows the error wrapped in an AggregateException.
                var task = Task.Run(() => GetLatestShift());
                task.Wait();
                // This is null when the version is blank or no records exist, and the model
                // receives it as is.
                model.Model = task.Result;
                Indicatior.IsRunning = false;
                Indicatior.IsVisible = false;
                MainGrid.IsEnabled = true;
            }
            else
            {
                // When a master record is already cached, the server round trip is skipped.
                model.checkInOut();
            }

            // Count is read straight away, so Getdata must return a list here, even if it is
            // empty.
            List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1> result = model.Getdata();
            // BindingContext is set through reflection on ContentPage. The effect is the same as
            // assigning this.BindingContext.
            typeof(ContentPage).GetProperty("BindingContext").SetValue(this, model);
            // Both branches bind the same list. Only NoRecordFound differs, and it is shown for an
            // empty list.
            if (result.Count == 0)
            {
                lstApplication.ItemsSource = result;
                NoRecordFound.IsVisible = true;
            }
            else
            {
                lstApplication.ItemsSource = result;
                NoRecordFound.IsVisible = false;
            }
        }

        /// <summary>
        /// Disables the page and shows the indicator before the check runs.
        /// </summary>
        private async void Btninout_Clicked(object sender, EventArgs e)
        {
            Indicatior.IsRunning = true;
            Indicatior.IsVisible = true;
            MainGrid.IsEnabled = false;

            // CheckInOutFn is async void, so this await finishes at its first internal await. The
            // busy state is reset inside CheckInOutFn and not here.
            await Device.InvokeOnMainThreadAsync(() => CheckInOutFn());


        }

        #region MultiRefreshData
        /// <summary>
        /// respBody is ignored. The refresh runs as if the list had been pulled, with mRecentUpdate
        /// as the sender.
        /// </summary>
        public void UpdateRecent(object respBody)
        {
            EventArgs eventArgs = new EventArgs();
            EventHandler handler = LstPulled;
            handler?.Invoke(mRecentUpdate, eventArgs);
        }


        /// <summary>
        /// Both pull-to-refresh and UpdateRecent end up here. The sender and arguments are not
        /// used.
        /// </summary>
        private async void LstPulled(object sender, EventArgs e)
        {
            // Not awaited. GetCheckInOut is async void, so LstPulled returns as soon as that
            // method reaches its first await.
            GetCheckInOut();
        }


        /// <summary>
        /// Reloads the first LimitQty history rows. It fetches one extra range only when fewer than
        /// LimitQty rows were counted and the previous latest fetch had rows.
        /// </summary>
        private async void GetCheckInOut()
        {
            try
            {
                // The first page is reloaded from 0 to LimitQty. This replaces mCheckInOutList
                // rather than appending to it.
                await GetHourHourCheckInOut(0, LimitQty);

                // mLastestData still holds the result of the previous GetHourHourLatestCheckInOut
                // call. It starts as an empty list, so the first refresh skips the extra fetch.
                int limit = LimitQty;
                // The total loaded is counted from both result sets. For example, with 15 records
                // in mData and 0 in mLastestData, current is 15.
                current = (mData.Count + mLastestData.Count);

                // Pull-to-refresh stays disabled while the extra page is being fetched.
                if (current >= limit || mLastestData.Count == 0)
                {

                    lstApplication.IsPullToRefreshEnabled = true;
                }
                else
                {

                    lstApplication.IsPullToRefreshEnabled = false;
                    // Example with LimitQty 20: 15 rows in mData and 3 in mLastestData give
                    // current 18, so rows 0 to 18 are fetched and appended to the list.
                    await GetHourHourLatestCheckInOut(0, current);

                }
            }
            catch
            {
                // The helpers already show an alert before rethrowing, so a failed fetch shows the
                // USTTLError alert twice.
                await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError, AppResource.AppResources.USTTLMessageOK);
            }
        }

        /// <summary>
        /// Fetches history rows from start to end and appends them to mCheckInOutList instead of
        /// replacing it, and replaces mLastestData with the raw result. It returns null without a
        /// request when the version is blank.
        /// </summary>
        private async Task<List<CYROFEN_jj_latest_Result1>> GetHourHourLatestCheckInOut(int start, int end)
        {
            if (string.IsNullOrWhiteSpace(CYROFENCheckInOutWS.GetVersion()))
            {
                return null;
            }

            string url = string.Concat(UrlConstant.CYROFEN_API_MAIN_ENDPOINT, UrlConstant.GET_CHECK_IN_LATEST_LIST_ENDPOINT);

            HistoryRecord startEnd = new HistoryRecord()
            {
                MOBILE_API_VERSION = CYROFENCheckInOutWS.GetVersion(),
                truck_driver_uid = UserService.Login.EmployeeId,
                start = start,
                end = end
            };

            string param_checkincheckout = startEnd.ToString();

            try
            {

                var rest = new RESTService(url);
                rest.InputJSON = param_checkincheckout;
                string value = await rest.GetResponseAsync();

                mLastestData = CallService.ResultMapping<CYROFEN_jj_latest_Result1>(value);

                if (mLastestData.Count > 0)
                {
                    List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1> parameter1 = new List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1>();

                    for (int i = 0; i < mLastestData.Count; i++)
                    {
                        // Every row gets the fixed CYROFENCheckOutLatest remark, and the server's
                        // own remark is not copied. Area, coordinates, region, site id, times,
                        // Latest and CreatedDate are copied.
                        var next = new CYROFEN_SELECT_CHECK_IN_OUT_1_Result1
                        {
                            Tbl = new CYROFEN_CheckInOut_1
                            {
                                Area = mLastestData[i].Area,
                                SiteLocLat = mLastestData[i].SiteLocLat,
                                SiteLocLong = mLastestData[i].SiteLocLong,

                                Region = mLastestData[i].Region,
                                siteLocID = mLastestData[i].siteLocID,
                                Remark = CYROFENCheckInOutENT.CYROFENCheckOutLatest,
                                CheckIn = mLastestData[i].CheckIn,
                                CheckOut = mLastestData[i].CheckOut,
                                Latest = mLastestData[i].Latest,
                                CreatedDate = mLastestData[i].CreatedDate,
                            }
                        };

                        parameter1.Add(next);
                    }
                    // Appends to the existing list, so this call extends the page loaded by
                    // GetHourHourCheckInOut rather than replacing it.
                    mCheckInOutList.AddRange(parameter1);
                    lstApplication.ItemsSource = mCheckInOutList;
                    if (lstApplication.IsRefreshing)
                    {
                        lstApplication.IsRefreshing = false;
                    }
                }
                else
                {
                    // An empty result shows NoRecordFound only when nothing is listed yet.
                    // Otherwise it just stops the refresh spinner.
                    if (mCheckInOutList.Count == 0)
                    {
                        NoRecordFound.IsVisible = true;
                    }
                    else
                    {
                        if (lstApplication.IsRefreshing)
                        {
                            lstApplication.IsRefreshing = false;
                        }
                    }
                }

                // The raw rows are returned, not the wrapped rows added to the list.
                return mLastestData;
            }
            catch
            {
                await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError, AppResource.AppResources.USTTLMessageOK);
                throw;
            }
        }

        /// <summary>
        /// Sends the same request as GetHourHourLatestCheckInOut, but the result goes to mData and
        /// replaces mCheckInOutList, so this is the reload of the first page.
        /// </summary>
        private async Task<List<CYROFEN_jj_latest_Result1>> GetHourHourCheckInOut(int start, int end)
        {
            if (string.IsNullOrWhiteSpace(CYROFENCheckInOutWS.GetVersion()))
            {
                return null;
            }

            string url = string.Concat(UrlConstant.CYROFEN_API_MAIN_ENDPOINT, UrlConstant.GET_CHECK_IN_LATEST_LIST_ENDPOINT);

            HistoryRecord startEnd = new HistoryRecord()
            {
                MOBILE_API_VERSION = CYROFENCheckInOutWS.GetVersion(),
                truck_driver_uid = UserService.Login.EmployeeId,
                start = start,
                end = end
            };

            string param_checkincheckout = startEnd.ToString();

            try
            {
                var rest = new RESTService(url);
                rest.InputJSON = param_checkincheckout;
                string value = await rest.GetResponseAsync();

                // mData is replaced before the list is rebuilt, and GetCheckInOut reads its Count
                // right after this method returns.
                mData = CallService.ResultMapping<CYROFEN_jj_latest_Result1>(value);
                // The list is reset here so that a refresh replaces the history instead of
                // duplicating it.
                mCheckInOutList = new List<CYROFEN_SELECT_CHECK_IN_OUT_1_Result1>();

                if (mData.Count > 0)
                {
                    for (int i = 0; i < mData.Count; i++)
                    {
                        var next = new CYROFEN_SELECT_CHECK_IN_OUT_1_Result1
                        {
                            Tbl = new CYROFEN_CheckInOut_1
                            {
                                Area = mData[i].Area,
                                SiteLocLat = mData[i].SiteLocLat,
                                SiteLocLong = mData[i].SiteLocLong,
                                Region = mData[i].Region,
                                siteLocID = mData[i].siteLocID,
                                Remark = CYROFENCheckInOutENT.CYROFENCheckOutLatest,
                                CheckIn = mData[i].CheckIn,
                                CheckOut = mData[i].CheckOut,
                                Latest = mData[i].Latest,
                                CreatedDate = mData[i].CreatedDate,
                            }
                        };

                        mCheckInOutList.Add(next);
                    }

                    lstApplication.ItemsSource = mCheckInOutList;

                    if (lstApplication.IsRefreshing)
                    {
                        lstApplication.IsRefreshing = false;
                    }
                }
                else
                {
                    // mCheckInOutList was just reset, so an empty response shows NoRecordFound.
                    if (mCheckInOutList.Count == 0)
                    {
                        NoRecordFound.IsVisible = true;
                    }
                    else
                    {
                        if (lstApplication.IsRefreshing)
                        {
                            lstApplication.IsRefreshing = false;
                        }
                    }
                }

                return mData;
            }
            catch
            {
                await DisplayAlert(AppResource.AppResources.USTTLMessageTitle, AppResource.AppResources.USTTLError, AppResource.AppResources.USTTLMessageOK);
                throw;
            }
        }

        #endregion

        #region ListMethod

        private async void lstApplication_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles paging as the user scrolls. It acts only when the last row in ItemsSource
        /// appears, grows the window and fetches more history, unless current has passed LimitQty.
        /// </summary>
        void lstApplication_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // The sources bound in this page are List<T>, which implements IList. A null source
            // ends the handler without paging.
            var items = (IList)this.lstApplication.ItemsSource;
            if (items != null)
            {
                // IndexOf finds e.Item in the source. The last index is Count - 1, so only the
                // final row triggers paging.
                if (items.Count - 1 == items.IndexOf(e.Item))
                {
                    // Each time the last row appears, the window grows by 20. For example, with
                    // LimitQty 60: 40 becomes 60 and still loads, while 60 becomes 80, which stops
                    // paging and restores pull-to-refresh.
                    current += 20;

                    int limit = LimitQty;

                    // Reaching LimitQty exactly turns pull-to-refresh on, then falls through to
                    // the fetch below, which turns it off again.
                    if (current == limit)
                    {
                        lstApplication.IsPullToRefreshEnabled = true;
                    }
                    else if (current > limit)
                    {
                        lstApplication.IsPullToRefreshEnabled = true;
                        return;
                    }

                    lstApplication.IsPullToRefreshEnabled = false;

                    // This is fire-and-forget from row 20 to current, and the results are appended
                    // to the list. Exceptions are not observed here.
                    Task.Run(() => GetHourHourLatestCheckInOut(20, current));
                }
            }
        }

        #endregion

        private void TxtRemark_Focused(object sender, FocusEventArgs e)
        {
            ;
        }

        private void TxtRemark_Unfocused(object sender, FocusEventArgs e)
        {
            ;
        }

        /// <summary>
        /// The site frame and its label both route taps here. Each tap pushes a new CYROFENMaps
        /// page onto the navigation stack.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var page = new CYROFENMaps();
            await Navigation.PushAsync(page);
        }
    }
}
