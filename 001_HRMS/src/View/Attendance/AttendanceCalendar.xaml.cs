/*
 * Builds an attendance screen: a row of seven coloured legend boxes sits above a Calendar control,
 * with toolbar items to mark the page as a favourite and, unless App.pname is "elvaro", to refresh
 * it. The constructor checks favourite status against the shared
 * MenuMaster.MenuMaster.repoFavorite and sets the toolbar icons. OnAppearing then builds the page
 * content. On Android the isLoad flag limits this to the first appearance; elsewhere it is rebuilt
 * on every appearance. Refreshing and the hardware back button both work by putting new page
 * instances in place, not by changing this one.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.Repository;
using HRMS.View.MenuMaster;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendanceCalendar : ContentPage
    {
        /// <summary>
        /// Guards OnAppearing. It is set true only on Android, so on other platforms the legend and
        /// calendar are rebuilt every time the page appears.
        /// </summary>
        bool isLoad = false;
        /// <summary>
        /// Static and public, so it is shared by every instance. When true, the calendar starts on
        /// the first day of currentDate's month. The constructor resets it to false.
        /// </summary>
        public static bool isIOSLoad = false;
        /// <summary>
        /// Holds the calendar created by the latest OnAppearing pass; it is placed under the legend
        /// grid.
        /// </summary>
        Calendar cal;
        /// <summary>
        /// Holds the repository's StatusMessage from CheckFavorite. Only the exact value "1" makes
        /// SetFavoriteImage show the highlighted icon.
        /// </summary>
        string isExists = "";
        /// <summary>
        /// Receives the repository's StatusMessage after each add or remove.
        /// </summary>
        string favoriteStatus = "";
        /// <summary>
        /// Static initializer, so it holds the time the type was first used, not the time each page
        /// instance was created.
        /// </summary>
        public static DateTime currentDate = DateTime.Now; 
        public AttendanceCalendar()
        {
            InitializeComponent();

            // Pages pushed from here show an empty back button title.
            NavigationPage.SetBackButtonTitle(this, "");

            // The favourite item is added before the refresh item. It reads this.Title as the
            // favourite key.
            AddFavoriteImage();
            // Both flags are reset so that the first OnAppearing of this new instance builds the
            // content. Because isIOSLoad is static, this also changes the calendar start date for
            // any later rebuild.
            isLoad = false;
            isIOSLoad = false;

            // The refresh button is left off when App.pname is "elvaro".
            if (App.pname != "elvaro")
            {
                // The Command is empty; the refresh work is done in the Clicked handler below.
                var filter = new ToolbarItem
                {
                    Text = "",
                    Icon = AppResources.ImgRefresh,
                    Command = new Command(() => {
                    })
                };
                ToolbarItems.Add(filter);

                filter.Clicked += async (sender, e) => {
                    // The flag is set before the connection check, so it is set even when the
                    // device is offline and nothing else happens.
                    App.RefreshCalPage = true;
                    if (App.CheckInternetConnection())
                    {
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            // If this page is the root of its NavigationPage, the new instance
                            // becomes the root and PopToRootAsync removes this one, so a fresh
                            // page is shown.
                            Navigation.InsertPageBefore(new AttendanceCalendar(), this);
                            await Navigation.PopToRootAsync();
                        }
                        else if (Device.RuntimePlatform.Equals("iOS"))
                        {                            
                            // On iOS the whole MainPage is replaced by a new MenuMaster whose
                            // Detail wraps a new calendar page.
                            Application.Current.MainPage = (new MenuMaster.MenuMaster(false, "") { Detail = new NavigationPage(new AttendanceCalendar()) });
                        }
                    }
                };
            }
            // Non-phone idioms such as tablets get 40 units of horizontal padding.
            if (Device.Idiom != TargetIdiom.Phone)
            {
                this.Padding = new Thickness(40, 10, 40, 10);
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                // Skipping this block leaves the existing Content in place. base.OnAppearing is
                // also inside this block, so it is skipped on later Android appearances.
                if (!isLoad)
                {
                    cal = null;

                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        isLoad = true;
                    }
                    base.OnAppearing();

                    // The start date depends on the static flag, not on the platform. For example,
                    // if currentDate falls on the 17th of a month, StartDate is the 1st of that
                    // month. Otherwise StartDate is yesterday. MinDate is yesterday in both
                    // branches.
                    if (isIOSLoad)
                    {
                        cal = new Calendar
                        {
                            MinDate = DateTime.Now.AddDays(-1d),
                            StartDay = DayOfWeek.Monday,
                            StartDate = new DateTime(currentDate.Year, currentDate.Month, 1),
                            WeekdaysShow = true

                        };
                    }

                    else
                    {
                        cal = new Calendar
                        {
                            MinDate = DateTime.Now.AddDays(-1),
                            StartDay = DayOfWeek.Monday,
                            StartDate = DateTime.Now.AddDays(-1),
                            WeekdaysShow = true
                        };
                    }

                    #region  Set color name

                    // Each legend swatch is 30 wide and 30 high on iOS, or 25 high on other
                    // platforms. The colour is fixed per status.
                    StackLayout slFullDaysColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#00B050"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };

                    StackLayout slHalfDaysColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#0032CA"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };

                    StackLayout slAbsenteesColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#FE0000"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };

                    StackLayout slHolidaysColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#4D8597"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };

                    StackLayout slWeekOffColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#A733A0"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };

                    StackLayout slLeaveColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#FF5F31"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };

                    StackLayout slODColor = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#556B2F"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };


                    // Each label is small, white and centred inside its coloured swatch.
                    Label lblFullDaysText = new Label
                    {
                        Text = AppResources.LFullDay,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    Label lblHalfDaysText = new Label
                    {
                        Text = AppResources.LHalfDay,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    Label lblAbsenteesText = new Label
                    {
                        Text = AppResources.LAbsent,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    Label lblHolidaysText = new Label
                    {
                        Text = AppResources.LHoliday,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    Label lblWeekOffText = new Label
                    {
                        Text = AppResources.LWeekOff,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    Label lblLeaveText = new Label
                    {
                        Text = AppResources.LOnLeave,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    Label lblODText = new Label
                    {
                        Text = AppResources.LOnDuty,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                    };

                    // The grid has seven equal star columns and one auto-height row, one cell per
                    // legend swatch.
                    Grid grid = new Grid { Padding = 0, Margin = 0 };

                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

                    // Each label goes into its own swatch before the swatches go into the grid.
                    slFullDaysColor.Children.Add(lblFullDaysText);
                    slHalfDaysColor.Children.Add(lblHalfDaysText);
                    slAbsenteesColor.Children.Add(lblAbsenteesText);
                    slHolidaysColor.Children.Add(lblHolidaysText);
                    slWeekOffColor.Children.Add(lblWeekOffText);
                    slODColor.Children.Add(lblODText);
                    slLeaveColor.Children.Add(lblLeaveText);

                    // Column order is full day, half day, absent, holiday, week off, on duty, then
                    // leave. On duty comes before leave here, although leave was created first.
                    grid.Children.Add(slFullDaysColor, 0, 0);
                    grid.Children.Add(slHalfDaysColor, 1, 0);
                    grid.Children.Add(slAbsenteesColor, 2, 0);
                    grid.Children.Add(slHolidaysColor, 3, 0);
                    grid.Children.Add(slWeekOffColor, 4, 0);
                    grid.Children.Add(slODColor, 5, 0);
                    grid.Children.Add(slLeaveColor, 6, 0);

                    #endregion

                    // Replaces the whole page content. The legend sits above the calendar, with 15
                    // units of bottom padding.
                    Content = new StackLayout()
                    {
                        Padding = new Thickness(5, 0, 5, 15),
                        Children =
                        {
                            grid,
                            cal
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                // Any exception while building is only written to the console. On Android, isLoad
                // may already be true by then, so later appearances will not try to rebuild.
                Console.WriteLine(ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Back replaces the app's MainPage with a fresh MenuMaster instead of popping this
            // page. Returning true stops the default back handling.
            Application.Current.MainPage = (new MenuMaster.MenuMaster(false, ""));
            return true;
        }

        //----------favorite

        private void AddFavoriteImage()
        {
            // Cleared first so an earlier status is not reused if the check does not set a new
            // one.
            isExists = string.Empty;
            CheckFavorite();
            // A Priority 1 item with an empty Command; the toggling is handled in Clicked.
            var filter = new ToolbarItem
            {
                Text = "",
                Icon = "favourite_normal.png",
                Priority = 1,
                Command = new Command(() => {
                })
            };
            ToolbarItems.Add(filter);
            // The starting icon comes from the isExists value that CheckFavorite just filled in.
            SetFavoriteImage(filter);

            filter.Clicked += (sender, e) => {
                // The current icon file name is the only toggle state, so the repository is not
                // queried again on click.
                if ((string)filter.Icon == "favourite_normal.png")
                {
                    filter.Icon = "favourite_hover.png";
                    // The icon and toast change whatever the repository reports; the status
                    // message is only stored in favoriteStatus.
                    SetFavorite();
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    filter.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }
            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
                tbi.Icon = "favourite_hover.png";
            else
                tbi.Icon = "favourite_normal.png";
        }

        public void SetFavorite()
        {
            // The last page on the navigation stack supplies the string, from ToString, that is
            // stored with the favourite. It is stored together with the title and employee id.
            Page page = this.Navigation.NavigationStack.LastOrDefault<Page>();

            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, page.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            // Removal is keyed only by the page title and App.MyEmployeeId.
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The repository reports the result through StatusMessage, not a return value, so it
            // is read right after the call.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
    
    }

    

    
}
