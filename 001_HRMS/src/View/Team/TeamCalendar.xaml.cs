/*
 * Shows a calendar of leave or on-duty (OD) entries for a member of the user's team, chosen with
 * two pickers. The constructor adds the favourite toolbar button and, except in one build, a
 * refresh button that rebuilds the page. OnAppearing builds the layout, the calendar and the
 * pickers, fills the application-type picker, and then starts loading the team list from a web
 * service. Picking a member, or picking index 0 or 1 in the type picker, calls
 * cal.CallOnMemberChange with the member's code and "Leave" or "OD". The static isIOSLoad and
 * currentDate are shared by every instance and decide which date the calendar starts on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
// using HRMS.ServiceClasses.DataBase;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;
// using HRMS.ViewModel;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Team
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamCalendar : ContentPage
    {
        /// <summary>
        /// Set to true only on Android once the layout is built, so later OnAppearing calls there
        /// skip the rebuild. On other platforms it stays false, and the page is rebuilt each time
        /// it appears.
        /// </summary>
        bool isLoad;

        /// <summary>
        /// Team member picker, recreated on each build. Its items are TmInfoList records shown by
        /// EmpName.
        /// </summary>
        HRMS.Controls.MyPicker mp;

        /// <summary>
        /// Application-type picker. Only index 0 (leave) and index 1 (OD) trigger a calendar load;
        /// the other entries do nothing in the handlers.
        /// </summary>
        HRMS.Controls.MyPicker PckrStatusType;

        /// <summary>
        /// Holds the repository's StatusMessage from CheckFavorite; SetFavoriteImage treats "1" as
        /// already favourited.
        /// </summary>
        string isExists = "";

        /// <summary>
        /// Recreated on each build. The handlers check it for null because they can fire before
        /// OnAppearing has assigned it.
        /// </summary>
        LeaveODCalendar cal;

        /// <summary>
        /// Kept as a field so the type picker handler can switch the third legend box between the
        /// on-leave and on-duty text.
        /// </summary>
        Label ll6 = new Label();

        /// <summary>
        /// Static, so it is shared across instances. The constructor resets it to false, so the
        /// first build of a new page starts the calendar at yesterday; every later build starts it
        /// at the first of currentDate's month.
        /// </summary>
        public static bool isIOSLoad = false;

        /// <summary>
        /// Static and read only when building the calendar. For a currentDate on the 17th,
        /// StartDate becomes the 1st of that same month and year.
        /// </summary>
        public static DateTime currentDate = DateTime.Now;

        /// <summary>
        /// Holds the repository's StatusMessage after the last add or remove of the favourite.
        /// </summary>
        private string favoriteStatus = "";

        public TeamCalendar ()
        {
            InitializeComponent ();         
            // An empty title makes pages pushed on top of this one show a back button with no
            // text.
            NavigationPage.SetBackButtonTitle(this, "");    
            // Adds the favourite toolbar item and sets its icon from the stored favourite state.
            AddFavoriteImage();

            isLoad = false;
            // Resetting this static makes a freshly constructed page start its calendar at
            // yesterday, even if an earlier instance had set it to true.
            isIOSLoad = false;

            // The refresh button is left out for the "elvaro" build.
            if(App.pname != "elvaro")
            {
                var myToolbarItem = new ToolbarItem()
                {
                    Text = "",
                    Icon = AppResource.AppResources.ImgRefresh,
                    Priority = 0,
                    Order = ToolbarItemOrder.Default
                };
                ToolbarItems.Add(myToolbarItem);

                // App.RefreshCalPage is set before the connectivity check, so it stays set even
                // when the refresh stops for lack of a connection.
                myToolbarItem.Clicked += async (sender, e) =>
                {
                    App.RefreshCalPage = true;
                    if (!App.CheckInternetConnection())
                        return;

                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        // A fresh instance is inserted just below this page, then the stack is
                        // popped to its root. When this page was the root, the fresh instance
                        // becomes the page shown.
                        Navigation.InsertPageBefore(new TeamCalendar(), this);
                        await Navigation.PopToRootAsync();
                    }
                    else if (Device.RuntimePlatform.Equals("iOS"))
                    {
                        // On iOS the whole main page is replaced by a new MenuMaster whose detail
                        // shows a new TeamCalendar. This discards the current navigation stack.
                        Application.Current.MainPage = new MenuMaster.MenuMaster(false, "")
                        {
                            Detail = new NavigationPage(new TeamCalendar())
                        };
                    }
                };
            }

            // Tablets and desktops get wider side padding than phones.
            if (Device.Idiom != TargetIdiom.Phone)
            {
                Padding = new Thickness(40, 10, 40, 10);
            }
                    
        }

        protected override void OnAppearing()
        {
            try
            {
                // Guards the whole build, including base.OnAppearing. On Android, once isLoad is
                // true, returning to the page keeps the existing content and calendar state.
                if (isLoad == false)
                {
                    // Cleared first so the picker handlers, which check cal for null, do nothing
                    // until the new calendar is assigned.
                    cal = null;
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        isLoad = true;
                    }

                    base.OnAppearing();

                    // Picks the calendar's start date: the first of currentDate's month after an
                    // earlier build, or yesterday on the first build of a new page. MinDate is
                    // yesterday in both cases.
                    if (isIOSLoad == true)
                    {
                        cal = new LeaveODCalendar()
                        {
                            MinDate = DateTime.Now.AddDays(-1),
                            StartDay = DayOfWeek.Monday,
                            StartDate = new DateTime(currentDate.Year, currentDate.Month, 1),
                            WeekdaysShow = true,
                        };
                    }
                    else
                    {
                        cal = new LeaveODCalendar()
                        {
                            MinDate = DateTime.Now.AddDays(-1),
                            StartDay = DayOfWeek.Monday,
                            StartDate = DateTime.Now.AddDays(-1),
                            WeekdaysShow = true,
                        };
                    }

                    isIOSLoad = true;


                    // Three coloured legend boxes, 30 high on iOS and 25 elsewhere. They fill the
                    // second grid row.
                    var sl1 = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#4D8597"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };
                    var sl2 = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#A733A0"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };
                    var sl3 = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#FF5F31"),
                        HeightRequest = Device.RuntimePlatform.Equals("iOS") ? 30 : 25,
                        WidthRequest = 30
                    };
                    var l1 = new Label
                    {
                        Text = AppResource.AppResources.LFullDay,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };
                    var l2 = new Label
                    {
                        Text = AppResource.AppResources.LHalfDay,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };
                    var l3 = new Label
                    {
                        Text = AppResource.AppResources.LAbsent,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };
                    var l4 = new Label
                    {
                        Text = AppResource.AppResources.LHoliday,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };
                    var l5 = new Label
                    {
                        Text = AppResource.AppResources.LWeekOff,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };

                    ll6 = new Label
                    {
                        Text = AppResource.AppResources.LOnLeave,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };

                    var l7 = new Label
                    {
                        Text = AppResource.AppResources.LOnDuty,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                    };

                    // The grid has three equal star columns and two auto-height rows: row 0 holds
                    // the pickers and row 1 holds the legend boxes.
                    var g = new Grid()
                    {
                        Padding = 0,
                        Margin = 0,
                    };
                    g.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                    g.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                    g.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });

                    g.RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Auto)
                    });
                    g.RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Auto)
                    });

                    // Box 1 shows the holiday label, box 2 the week-off label and box 3 the label
                    // that the type picker switches.
                    sl1.Children.Add(l4);
                    sl2.Children.Add(l5);
                    sl3.Children.Add(ll6);

                    // The handler is attached before any items exist, so the selection made later
                    // by CallGetServiceForGetMembers fires it and loads the calendar.
                    mp = new HRMS.Controls.MyPicker
                    {
                        Title = "Select Team Member",
                        Style = (Style)Application.Current.Resources["Picker"],
                        ItemDisplayBinding = new Binding("EmpName"),
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };

                    mp.SelectedIndexChanged += Mp_SelectedIndexChanged;

                    PckrStatusType = new HRMS.Controls.MyPicker
                    {
                        Title = "Select Leave Application",
                        Style = (Style)Application.Current.Resources["Picker"],
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };

                    // Must run after PckrStatusType is created. It sets index 0, but at that point
                    // mp has no selection, so the type handler's guard fails and nothing loads
                    // yet.
                    FillLeaveAppType();

                    // The new member picker starts empty, so the team list is loaded into it.
                    CallGetServiceForGetMembers();


                    var stack3 = new StackLayout
                    {
                        BackgroundColor = Color.FromHex("#E5E5E5"),
                        Padding = Device.Idiom.Equals(TargetIdiom.Phone) ? new Thickness(10) : new Thickness(40, 20),
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { mp, PckrStatusType }
                    };

                    // The picker stack spans all three columns of row 0 so both pickers use the
                    // full width.
                    Grid.SetColumnSpan(stack3, 3);
                    g.Children.Add(stack3, 0, 0);
                    g.Children.Add(sl1, 0, 1);
                    g.Children.Add(sl2, 1, 1);
                    g.Children.Add(sl3, 2, 1);

                    var g1 = new Grid()
                    {
                        Padding = 0,
                        Margin = 0,
                    };



                    // The legend grid and the calendar stack vertically. The extra bottom padding
                    // keeps the calendar off the screen edge.
                    var stack4 = new StackLayout
                    {
                        Padding = new Thickness(5, 0, 5, 15),
                        Children = { g, cal }
                    };

                    // Replaces the whole page content, including anything declared in XAML.
                    Content = stack4;
                }

            }
            catch (Exception ex)
            {
                // Any failure during the build is only written to the console; the page keeps
                // whatever content it had before.
                Console.WriteLine(ex.Message);
            }
        }

        private async void Mp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All of these must hold: a member with a non-null EmpCode, an existing calendar and a
            // selected application type. Otherwise the change is ignored.
            if (mp.SelectedItem != null && (mp.SelectedItem as TmInfoList).EmpCode != null && cal != null && PckrStatusType != null && PckrStatusType.Items != null && PckrStatusType.SelectedItem != null)
            {
                // Both branches call the same service URL; only the kind string, "Leave" or "OD",
                // differs. Indices 2 to 4 load nothing.
                if(PckrStatusType.SelectedIndex == 0)
                {
                    await cal.CallOnMemberChange((mp.SelectedItem as TmInfoList).EmpCode, ServiceURL.GetEmpLeaveDtl, "Leave");
                }
                else if (PckrStatusType.SelectedIndex == 1)
                {
                    await cal.CallOnMemberChange((mp.SelectedItem as TmInfoList).EmpCode, ServiceURL.GetEmpLeaveDtl, "OD");
                }
            }
        }

        private void FillLeaveAppType()
        {
            try
            {
                // Items are only added when the picker is empty, so calling this again on the same
                // picker does not duplicate entries.
                if (PckrStatusType.Items.Count <= 0)
                {
                    PckrStatusType.Items.Add(AppResource.AppResources.LLeaveApplication);
                    PckrStatusType.Items.Add(AppResource.AppResources.LODApplication);

                    // The "silver" build offers only the leave and OD entries; other builds add
                    // three more.
                    if (App.pname != "silver")
                    {
                        PckrStatusType.Items.Add(AppResource.AppResources.LCOFFApplication);
                        PckrStatusType.Items.Add(AppResource.AppResources.LMissingPunchApplication);
                        PckrStatusType.Items.Add(AppResource.AppResources.LLateComeEarlyGo);
                    }
                }

                // Subscribed before index 0 is set, so setting the index runs the handler once.
                // That run only loads data if a member is already selected.
                PckrStatusType.SelectedIndexChanged += PckrStatusType_SelectedIndexChanged;

                PckrStatusType.SelectedIndex = 0;
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async void PckrStatusType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same guard as Mp_SelectedIndexChanged, so switching the type before the
            // team list arrives does nothing.
            if (mp.SelectedItem != null && (mp.SelectedItem as TmInfoList).EmpCode != null && cal != null && PckrStatusType != null && PckrStatusType.Items != null && PckrStatusType.SelectedItem != null)
            {
                if(PckrStatusType.SelectedIndex == 0)
                {
                    // The third legend box is relabelled to match the chosen kind before the
                    // calendar reloads.
                    ll6.Text = AppResource.AppResources.LOnLeave;
                    await cal.CallOnMemberChange((mp.SelectedItem as TmInfoList).EmpCode, ServiceURL.GetEmpLeaveDtl, "Leave");
                }
                else if (PckrStatusType.SelectedIndex == 1)
                {
                    ll6.Text = AppResource.AppResources.LOnDuty;
                    await cal.CallOnMemberChange((mp.SelectedItem as TmInfoList).EmpCode, ServiceURL.GetEmpLeaveDtl, "OD");
                }
            }
        }

        //Async
        private async System.Threading.Tasks.Task CallGetServiceForGetMembers()
        {
            try
            {
                // The query string is built by plain concatenation of the base URL, "EmpCd=" and
                // the user's employee id. OnAppearing starts this call without awaiting it, so the
                // member picker fills when the response arrives.
                var _getres = await GetResponseFromWebService.GetResponse<RootObjectMembers>(ServiceURL.GetTeamMembers + "EmpCd=" + App.MyEmployeeId);

                // A null response shows a server-error alert. A response with Flag false instead
                // empties the picker without an alert.
                if (_getres != null)
                {
                        List<TmInfoList> lst = new List<TmInfoList>();

                        if (_getres.Flag == true)
                        {
                            // Only the name and code of each returned member are copied into the
                            // new list.
                            for (int i = 0; i < _getres.TmInfoList.Count; i++)
                            {
                                var rec = new TmInfoList
                                {
                                    EmpName = _getres.TmInfoList[i].EmpName,
                                    EmpCode = _getres.TmInfoList[i].EmpCode
                                };
                                lst.Add(rec);
                            }

                            if (mp != null)
                            {
                                mp.IsVisible = true;
                                mp.ItemsSource = lst;

                                if (lst != null && lst.Count > 0)
                                {
                                    // Preselects the logged-in user when they appear in the team
                                    // list. This fires Mp_SelectedIndexChanged, which loads that
                                    // user's leave entries because the type picker is already at
                                    // index 0.
                                    var BusyCategory = lst.Where(x => x.EmpCode == App.MyEmployeeId).FirstOrDefault();
                                    if (BusyCategory != null)
                                    {
                                        mp.SelectedItem = BusyCategory;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (mp != null)
                            {
                                mp.IsVisible = true;
                                // With Flag false the picker stays visible but has no items, so no
                                // member can be chosen.
                                mp.ItemsSource = null;
                            }
                        }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Hardware back always rebuilds the menu page instead of popping. Returning true stops
            // the default back navigation.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        private void AddFavoriteImage()
        {
            // Cleared before the repository check so an earlier value cannot decide the icon.
            isExists = string.Empty;
            CheckFavorite();
            var tbi = new ToolbarItem()
            {
                Text = "",
                Icon = "favourite_normal.png",
                Priority = 1,
                Order = ToolbarItemOrder.Default,

            };
            this.ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            // The icon itself holds the toggle state: the normal icon means not favourited, so a
            // tap adds the favourite, and any other icon means a tap removes it.
            tbi.Clicked += (sender, e) =>
            {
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
            if (isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }

        //Set Favorite method and All its requires methods

        public void SetFavorite()
        {
            // The top page of the navigation stack, converted with ToString, is stored alongside
            // the page Title and the employee id.
            Page p = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, p.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {           
                // The favourite is removed by Title and employee id, without the page string used
                // when adding it.
                MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
                favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;   
        }

        public void CheckFavorite()
        {           
                // The result is read back through StatusMessage instead of a return value, so it
                // must be read right after this call.
                MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
                isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;            
        }
       
    }
}
