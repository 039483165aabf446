/*
 * Builds and drives the app's side drawer: a MasterDetailPage whose master pane shows the
 * signed-in employee's header and a list of top-level entries, some of which expand into child
 * rows, and whose detail pane hosts the chosen page inside a NavigationPage. The constructor loads
 * the header from local storage, fills the child collections in Childrenlst, builds the top-level
 * list in MenuList, picks the first detail page and wires the tap command. Which entries appear
 * depends on App.pname and App.Role_Id. Taps on parents, children and the profile header share the
 * same highlight reset and delayed page switch. The Logout entry clears local tables through the
 * static repositories before returning to the login page.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Interface;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using HRMS.View.Attendance;
using HRMS.View.CompanyComm;
using HRMS.View.FAQs;
using HRMS.View.Favorite;
using HRMS.View.Home;
using HRMS.View.Leave;
using HRMS.View.Miscellaneous;
using HRMS.View.Notification;
using HRMS.View.Team;
using HRMS.View.Travel;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.MenuMaster
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuMaster : MasterDetailPage
    {
        /// <summary>
        /// Repositories shared through static properties. Only repoFavorite is assigned in this
        /// class, by InitTables. DeleteTables calls a drop method on every one of them at logout,
        /// so each must already be set by then or the drop sequence stops at the first unset one.
        /// </summary>
        public static AttendanceDetailsRepository repoAttendanceDetails { get; set; }
        public static TimeSheetRepository repoTimeSheet { get; set; }
        public static HolidaysRepository repoHolidays { get; set; }
        public static CheckInOutRepository repoCheckInOut { get; set; }
        public static CheckInOutDtlRepository repoCheckInOutDtl { get; set; }
        public static SiteInfoRepository repoSiteInfo { get; set; }
        public static BralerenCheckInOutRepository repoBralerenCheckInOut { get; set; }
        public static ApplicationStatusDetailRepository repoApplicationStatusDetail { get; set; }
        public static ApplicationApprovalRepository repoApplicationApproval { get; set; }
        public static NewsLetterDetailRepository repoNewsLetterDetail { get; set; }
        public static VacancyDetailRepository repoVacancyDetail { get; set; }
        public static MyFavoriteRepository repoFavorite { get; set; }
        public static ResourceManagementRepository repoResourceManagementRepository { get; set; }
        public static TravelApplicationRepository repoTravelApplicationRepository { get; set; }
        public static TravelExpenseRepository repoTravelExpenseRepository { get; set; }
        public static TravelModeRepository repoTravelModeRepository { get; set; }
        public static LocalConveyanceRepository repoLocalConveyanceRepository { get; set; }
        public static LodgingExpenseRepository repoLodgingExpenseRepository { get; set; }
        public static MealExpenseRepository repoMealExpenseRepository { get; set; }
        public static PersonalConveyanceRepository repoPersonalConveyanceRepository { get; set; }
        public static OtherExpenseRepository repoOtherExpenseRepository { get; set; }
        public static LocationRepository repoLocationRepository { get; set; }

        /// <summary>
        /// Holds the value stored under the "Language" application property, or an empty string
        /// when that key is absent.
        /// </summary>
        string lang = string.Empty;
        /// <summary>
        /// menuList is the freshly built top-level list; newMenuList is what the ListView shows and
        /// what every tap handler walks. MenuList makes them the same collection instance, so
        /// removing an entry from one removes it from the other.
        /// </summary>
        ObservableCollection<MenuItem> menuList;
        ObservableCollection<MenuItem> newMenuList;
        Style MenuItemStyle;
        /// <summary>
        /// Child collections for the expandable groups. The field initializers give empty
        /// collections, Childrenlst replaces them with new instances, and MenuList attaches
        /// whichever instance each field holds at that moment as a group's chChildren. team is only
        /// filled for pname "silver", so it stays empty otherwise.
        /// </summary>
        ObservableCollection<Children> attendance = new ObservableCollection<Children>();
        /// <summary>
        /// Temporary holder for the two elvaro check-in entries that Childrenlst appends to
        /// attendance.
        /// </summary>
        ObservableCollection<Children> Tirthattendance = new ObservableCollection<Children>();
        ObservableCollection<Children> leave = new ObservableCollection<Children>();
        ObservableCollection<Children> team = new ObservableCollection<Children>();
        ObservableCollection<Children> misc = new ObservableCollection<Children>();
        ObservableCollection<Children> companycomm = new ObservableCollection<Children>();
        ObservableCollection<Children> resource = new ObservableCollection<Children>();
        ObservableCollection<Children> travel = new ObservableCollection<Children>();

        /// <summary>
        /// FromNotification only changes the starting page for pname "elvaro", which opens
        /// ApplicationApproval instead of Dashboard. For "silver", "braleren" and "lorrobex" both
        /// paths open Dashboard.
        /// </summary>
        public MenuMaster(bool FromNotification = false, string NotiMsg = "")
        {
            InitializeComponent();
            GC.Collect();
            // Creates repoFavorite before anything can use it, including the logout path through
            // DeleteTables.
            InitTables();

            // Platform service that supplies the installed version string. The label reads
            // "Version : v", then that value, then " | Updated Date : " and
            // AppResources.VersionDate.
            var _VersionApp = DependencyService.Get<IGetAppVersion>();
            lblVersion.Text = "Version : v" + _VersionApp.GetMyAppVersion() + " | Updated Date : " + AppResources.VersionDate;

            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("Language"))
            {
                lang = Xamarin.Forms.Application.Current.Properties["Language"] as string;
            }

            // Layout adjustment applied only when App.DeviceNativeHeight is exactly 2436. It adds
            // extra top padding to the profile header and gives the version strip a bottom margin
            // and a fixed height.
            if (App.DeviceNativeHeight == 2436)
            {
                UserProfileStack.Padding = new Thickness(0, 25, 0, 5);
                lblVersion.Margin = new Thickness(0, 0, 0, 10);
                stckVersion.HeightRequest = 35;
            }

            // Label style deriving from the resource keyed "lblMenuItemStyle" through
            // BaseResourceKey, so it follows that resource.
            MenuItemStyle = new Style(typeof(Label))
            {
                BaseResourceKey = "lblMenuItemStyle",
            };

            // Blocks the constructor until BindFromDatabase has filled the header labels and set
            // App.checkLogin from storage.
            Task.Run(async () => await BindFromDatabase()).Wait();
            // Order matters: Childrenlst must run before MenuList, because MenuList captures the
            // current child collection instances as chChildren. If the two calls were swapped, the
            // groups would hold the empty field-initializer collections, and the later
            // reassignment in Childrenlst would never reach the ListView.
            Childrenlst();
            MenuList();
            // Chooses the starting detail page. Every page is wrapped in a NavigationPage because
            // the tap handlers cast Detail to NavigationPage to read CurrentPage.
            if (FromNotification)
            {
                if (App.pname == "silver" && (((NavigationPage)base.Detail).CurrentPage != new Dashboard()))
                {
                    base.Detail = new NavigationPage(new Dashboard());
                }
                else if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                {
                    base.Detail = new NavigationPage(new Dashboard());
                }
                else if (App.pname == "elvaro")
                {
                    base.Detail = new NavigationPage(new ApplicationApproval());
                }
                else
                {
                    // For a pname matching none of the known values the constructor ends here, so
                    // this code never sets Detail and never attaches ItemTapCommand.
                    return;
                }
            }
            else
            {
                if (App.pname == "silver")
                {
                    base.Detail = new NavigationPage(new Dashboard());
                }
                else if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                {
                    base.Detail = new NavigationPage(new Dashboard());
                }
                else if (App.pname == "elvaro")
                {
                    base.Detail = new NavigationPage(new Dashboard());
                }
                else
                {
                    // Same early exit as in the notification branch.
                    return;
                }
            }

            // Tap handler for top-level entries. An entry with no TargetType is either Logout or
            // an expandable group. Any other entry triggers highlighting and navigation.
            lstMenu.ItemTapCommand = new Command<MenuItem>(async (x) =>
            {
                MenuItem newitem = x;
                if (newitem.TargetType == null)
                {
                    // Logout is recognized by the literal Title "Logout". The drawer closes first
                    // and a confirmation alert follows; declining leaves everything unchanged.
                    if (newitem.Title == "Logout")
                    {
                        base.IsPresented = false;
                        if (await DisplayAlert(AppResources.LAlertTitleLogout, AppResources.LAlertMessageLogout, AppResources.LYes, AppResources.LNo))
                        {
                            try
                            {
                                // Session flags are cleared before the per-pname cleanup. If the
                                // "silver" storage update fails, the method returns with these
                                // flags already false but the drawer still in place.
                                App.IsLoginSuccessfull = false;
                                App.checkLogin = false;
                                // For "silver" the local tables are kept. Instead, the stored
                                // login state for App.MyEmployeeId is updated through repoStorage.
                                // A false result shows an "Error!" toast and ends the handler
                                // before the login page is shown.
                                if (App.pname == "silver")
                                {
                                    App.repoStorage.GetAllData();
                                    bool b = App.repoStorage.UpdateUserLogin(App.MyEmployeeId);

                                    if (!b)
                                    {
                                        HelperToast.ShortMessage("Error!");
                                        return;
                                    }
                                }
                                else
                                {
                                    // Other pnames wipe the local tables through DeleteTables
                                    // before leaving.
                                    DeleteTables();
                                    if (App.pname == "elvaro")
                                    {
                                        ((App)Xamarin.Forms.Application.Current).TurnOffTimer();
                                        // For "elvaro" the timer in App is stopped, and a new
                                        // token request is made while App._DeviceToken is
                                        // temporarily empty. The saved token is written back once
                                        // the GetTokenID task completes.
                                        var r = App._DeviceToken;
                                        App._DeviceToken = string.Empty;
                                        await DependencyService.Get<IGetTokenID>().GetTokenID();
                                        App._DeviceToken = r;
                                    }
                                }
                                // Replacing MainPage discards this drawer page entirely, and the
                                // login page gets a fresh NavigationPage.
                                Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new Login.Login());
                            }
                            catch (Exception ex) { System.Console.WriteLine(ex.Message); }

                        }
                    }
                    else if (newitem.vis == false)
                    {
                        // Expanding a group: the tapped group opens (vis true, down-arrow icon)
                        // and every other entry with children closes, so at most one group is open
                        // at a time. Entries are matched by Id, and entries without children are
                        // left alone.
                        for (int j = 0; j < newMenuList.Count; j++)
                        {
                            if (newMenuList.ElementAt(j).Id == newitem.Id)
                            {
                                newMenuList.ElementAt(j).vis = true;
                                newMenuList.ElementAt(j).IconDown = "gray_arrow_down.png";
                            }
                            else if (newMenuList.ElementAt(j).chChildren != null)
                            {
                                newMenuList.ElementAt(j).vis = false;
                                newMenuList.ElementAt(j).IconDown = "gray_arrow.png";
                            }
                        }
                    }
                    else if (newitem.vis == true)
                    {
                        // Collapsing: the tapped group is found by Id in newMenuList. The lookup
                        // always succeeds because the tapped item came from that list.
                        newMenuList.Where(a => a.Id == newitem.Id).FirstOrDefault().vis = false;
                        newMenuList.Where(a => a.Id == newitem.Id).FirstOrDefault().IconDown = "gray_arrow.png";
                    }
                }
                else
                {
                    // Navigation entry: the tapped entry gets the highlight color #F15A23 and
                    // every other one turns black. Every child row is reset to black and every
                    // group is collapsed with its arrow reset, so exactly one top-level entry
                    // appears selected.
                    for (int i = 0; i < newMenuList.Count; i++)
                    {
                        if (newMenuList.ElementAt(i).Id == newitem.Id)
                        {
                            newMenuList.ElementAt(i).bgcolor = Color.FromHex("#F15A23");
                        }
                        else
                        {
                            newMenuList.ElementAt(i).bgcolor = Color.FromHex("#000000");
                        }
                        if (newMenuList.ElementAt(i).chChildren != null)
                        {
                            newMenuList.ElementAt(i).IconDown = "gray_arrow.png";
                            for (int l = 0; l < newMenuList.ElementAt(i).chChildren.Count; l++)
                            {
                                newMenuList.ElementAt(i).chChildren.ElementAt(l).bgcolor = Color.FromHex("#000000");
                            }
                        }
                        newMenuList.ElementAt(i).vis = false;
                    }

                    // Page switch: a pool thread waits 500 ms, then the main thread compares the
                    // current page's type with TargetType. Activator.CreateInstance builds an
                    // instance only to obtain that type. When the types match, the page already
                    // shown is kept together with its navigation stack; otherwise Detail gets a
                    // new NavigationPage around a fresh instance.
                    if (newitem != null)
                    {
                        await Task.Run(new Action(() =>
                        {
                            Task.Delay(500).Wait();
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                if (((NavigationPage)base.Detail).CurrentPage.GetType() != ((Page)Activator.CreateInstance(newitem.TargetType)).GetType())
                                {
                                    base.Detail = new NavigationPage((Page)Activator.CreateInstance(newitem.TargetType));
                                }
                            });
                        }));
                    }
                    // The awaited task includes the 500 ms wait, so the drawer closes roughly half
                    // a second after the tap, once the switch has been queued.
                    base.IsPresented = false;
                }
            });

        }

        /// <summary>
        /// Each time the page appears, the master pane is set to split beside the detail in
        /// portrait, and then a full collection is forced.
        /// </summary>
        protected override void OnAppearing()
        {
            MasterBehavior = MasterBehavior.SplitOnPortrait;
            GC.Collect();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GC.Collect();
        }

        /// <summary>
        /// Refreshes the header when the drawer opens while App.IsPhotoUpdate is set. The flag is
        /// cleared before rebinding, so one update produces one refresh, and closing the drawer
        /// never triggers it.
        /// </summary>
        public async void Handle_IsPresentedChanged(object sender, EventArgs e)
        {
            if (base.IsPresented &&
                App.IsPhotoUpdate == true)
            {
                App.IsPhotoUpdate = false;
                await BindFromDatabase();
            }
        }

        /// <summary>
        /// Close button in the drawer; it only hides the master pane.
        /// </summary>
        public void btnCloseTapped(object sender, EventArgs e)
        {
            base.IsPresented = false;
        }

        /// <summary>
        /// Tap handler for child rows. Any exception, including the one raised when the sender's
        /// BindingContext is not a Children entry and data ends up null, is only written to the
        /// console.
        /// </summary>
        async void Grid_Tapped(object sender, EventArgs e)
        {
            try
            {
                var data = (sender as Grid).BindingContext as Children;

                // Every top-level entry turns black, and each child whose Title equals the tapped
                // one gets the highlight. Matching is by Title across all groups, so two children
                // with the same title in different groups would both light up. Groups are not
                // collapsed here.
                for (int i = 0; i < newMenuList.Count; i++)
                {
                    newMenuList.ElementAt(i).bgcolor = Color.FromHex("#000000");
                    if (newMenuList.ElementAt(i).chChildren != null)
                    {
                        for (int l = 0; l < newMenuList.ElementAt(i).chChildren.Count; l++)
                        {
                            if (newMenuList.ElementAt(i).chChildren.ElementAt(l).Title == data.Title)
                            {
                                newMenuList.ElementAt(i).chChildren.ElementAt(l).bgcolor = Color.FromHex("#F15A23");
                            }
                            else
                            {
                                newMenuList.ElementAt(i).chChildren.ElementAt(l).bgcolor = Color.FromHex("#000000");
                            }
                        }
                    }
                }

                // Unlike the top-level path, the drawer closes before the 500 ms delayed switch.
                // The switch uses the same type comparison, against data.TargetType.
                base.IsPresented = false;
                await Task.Run(new Action(() =>
                {
                    Task.Delay(500).Wait();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (((NavigationPage)base.Detail).CurrentPage.GetType() != ((Page)Activator.CreateInstance(data.TargetType)).GetType())
                        {
                            base.Detail = new NavigationPage((Page)Activator.CreateInstance(data.TargetType));
                        }
                    });
                }));
            }
            catch (Exception ex) { System.Console.WriteLine(ex.Message); }
        }

        /// <summary>
        /// Fills the child collections for the current App.pname and App.Role_Id. Each call creates
        /// new collection instances, so MenuList must run afterwards to attach them.
        /// </summary>
        public void Childrenlst()
        {
            // Default attendance group: eight entries, ending with the generic check-in and
            // check-in status pages.
            attendance = new ObservableCollection<Children>
            {
                new Children { Icon = AppResources.ImgMenuCalendar, Title = AppResources.TitleAttendanceCalendar, TargetType = typeof(AttendanceCalendar), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuAttnTable, Title = AppResources.TitleAttendanceTable, TargetType = typeof(AttendanceList), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },
                new Children { Icon = AppResources.ImgMenuPayslip, Title = AppResources.TitleDownloadPayslip, TargetType = typeof(Payslip), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuTimesheet, Title = AppResources.TitleTimeSheetEntry, TargetType = typeof(TimeSheetEntry), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuTimesheetRpt, Title = AppResources.TitleTimeSheetRecord, TargetType = typeof(TimeSheetReport), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuHoliday, Title = AppResources.TitleHolidayList, TargetType = typeof(Holidays), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},

                new Children { Icon = AppResources.ImgMenuCheckInOut, Title = AppResources.TitleCheckInOut, TargetType = typeof(CheckInOut), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuCheckInOutRpt, Title = AppResources.TitleCheckInOutStatus, TargetType = typeof(CheckInOutStatus), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},

            };

            // For "silver" the attendance group is rebuilt with six entries. It has no payslip or
            // timesheet pages, and its check-in pages come from the CYROFEN namespace, plus a
            // dashboard page.
            if (App.pname == "silver")
            {
                attendance = new ObservableCollection<Children>
                {
                    new Children { Icon = AppResources.ImgMenuCalendar, Title = AppResources.TitleAttendanceCalendar, TargetType = typeof(AttendanceCalendar), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuAttnTable, Title = AppResources.TitleAttendanceTable, TargetType = typeof(AttendanceList), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },
                new Children { Icon = AppResources.ImgMenuHoliday, Title = AppResources.TitleHolidayList, TargetType = typeof(Holidays), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},

                new Children { Icon = AppResources.ImgMenuCheckInOut, Title = AppResources.TitleCheckInOut, TargetType = typeof(CYROFEN.CYROFENCheckInOut), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuCheckInOutRpt, Title = AppResources.TitleCheckInOutStatus, TargetType = typeof(CYROFEN.CYROFENCheckInOutStatus), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuCheckInOutRpt, Title = AppResources.TitleCyrofenCheckInOutDash, TargetType = typeof(CYROFEN.CYROFENCheckInOutDashboard), TitleFontSize = AppStatistics.GetFontSizeTitle() },
            };

                // The team group is built only in this "silver" branch; the silver menu is the
                // only one that attaches it.
                team = new ObservableCollection<Children>{
                new Children { Icon = AppResources.ImgMenuMember1, Title = AppResources.TitleTeamMembers, TargetType = typeof(Members), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuMember2, Title = AppResources.TitleLeaveODCalendar, TargetType = typeof(TeamCalendar), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuMember3, Title = AppResources.TitleTeamMonthlyAtte, TargetType = typeof(MonthlyAttendance), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuMember4, Title = AppResources.TitleTeamDailyAtte, TargetType = typeof(DailyAttendance), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                };

            }
            // For "elvaro" the generic check-in pair is removed by title and the two Elvaro
            // variants are appended. Example: the eight default entries become six after the
            // removals and eight again after the appends, with ElvaroCheckInOut and
            // ElvaroCheckInOutStatus last. First() finds both titles because elvaro always gets
            // the default list built above.
            if (App.pname == "elvaro")
            {
                Children child1 = attendance.Where(a => a.Title == AppResources.TitleCheckInOut).First();
                Children child2 = attendance.Where(a => a.Title == AppResources.TitleCheckInOutStatus).First();
                attendance.Remove(child1);
                attendance.Remove(child2);
                Tirthattendance = new ObservableCollection<Children>
                {
                    new Children { Icon = AppResources.ImgMenuCheckInOut, Title = AppResources.TitleCheckInOutElvaro, TargetType = typeof(Attendance.ElvaroCheckInOut), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuCheckInOutRpt, Title = AppResources.TitleCheckInOutStatusElvaro, TargetType = typeof(Attendance.ElvaroCheckInOutStatus), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                };

                // Inserting at attendance.Count appends at the end, keeping the order of
                // Tirthattendance.
                attendance.Insert(attendance.Count, Tirthattendance[0]);
                attendance.Insert(attendance.Count, Tirthattendance[1]);
            }

        // Application group: form, status and approval, in that order.
        leave = new ObservableCollection<Children>
            {
                new Children { Icon = AppResources.ImgMenuAppForm, Title = AppResources.TitleApplicationFormNew, TargetType = typeof(ApplicationForm), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuAppStatus, Title = AppResources.TitleApplicationStatusNew, TargetType = typeof(ApplicationStatus), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuAppApproval, Title = AppResources.TitleApplicationApprovalNew, TargetType = typeof(ApplicationApproval), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},

            };

            // Role "EMPROLE" loses the approval entry. The lookup uses the "New" title, so this
            // removal has to happen before the elvaro renaming below changes that title.
            if (App.Role_Id == "EMPROLE")
            {
                var cid = leave.First(a => a.Title == AppResources.TitleApplicationApprovalNew);
                leave.Remove(cid);
            }

            // For "elvaro" each title is switched from its "New" resource to the plain one. The
            // existing Children objects are changed in place, so the leave collection instance
            // stays the same.
            if (App.pname == "elvaro")
            {
                foreach (var item in leave)
                {
                    if (item.Title == AppResources.TitleApplicationFormNew)
                    {
                        item.Title = AppResources.TitleApplicationForm;
                    }
                    if (item.Title == AppResources.TitleApplicationStatusNew)
                    {
                        item.Title = AppResources.TitleApplicationStatus;
                    }
                    if (item.Title == AppResources.TitleApplicationApprovalNew)
                    {
                        item.Title = AppResources.TitleApplicationApproval;
                    }
                }
            }

            // Company communication, miscellaneous, resource and travel groups are built for every
            // pname, and MenuList decides which are shown. companycomm and misc appear for
            // "braleren", "lorrobex" and "elvaro"; resource and travel appear for "elvaro" only.
            companycomm = new ObservableCollection<Children>{
                new Children { Icon = AppResources.ImgMenuEvents, Title = AppResources.TitleCompanyEvent, TargetType = typeof(CompanyEvents), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuDocuments, Title = AppResources.TitleDocument, TargetType = typeof(Documents), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuOpinion, Title = AppResources.TitleOpinionPoll, TargetType = typeof(OpinionPoll), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },
                new Children { Icon = AppResources.ImgMenuNews, Title = AppResources.TitleNewsLetter, TargetType = typeof(NewsLetter), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuCareer, Title = AppResources.TitleVacancy, TargetType = typeof(Vacancy), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") }

            };

            misc = new ObservableCollection<Children>{
                new Children { Icon = AppResources.ImgMenuSuggestion, Title = AppResources.TitleSuggestionBox, TargetType = typeof(Suggestions), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },
                new Children { Icon = AppResources.ImgMenuAwardMemo, Title = AppResources.TitleAwardMemo, TargetType = typeof(AwardMemo), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000")},
            };

            resource = new ObservableCollection<Children>{
                new Children { Icon = AppResources.ImgMenuResBooking, Title = AppResources.TitleResourceBookingForm, TargetType = typeof(Resource.ResourceBooking), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuResBookStatus, Title = AppResources.TitleBookedResource, TargetType = typeof(Resource.ResourceStatus), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },
            };

            travel = new ObservableCollection<Children>{
                new Children { Icon = AppResources.ImgMenuTravelForm, Title = AppResources.TitleTravelApplication, TargetType = typeof(EditTravelApplication), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },
                new Children { Icon = AppResources.ImgMenuTravelExplist, Title = AppResources.TitleTravelExpenseApplication, TargetType = typeof(TravelExpenseList), TitleFontSize = AppStatistics.GetFontSizeTitle() , bgcolor=Color.FromHex("#000000")},
                new Children { Icon = AppResources.ImgMenuTravelExpPDF, Title = AppResources.TitleTravelExpenseStatement, TargetType = typeof(ExpensePDF), TitleFontSize = AppStatistics.GetFontSizeTitle(), bgcolor=Color.FromHex("#000000") },

            };
        }

        /// <summary>
        /// Builds the top-level list for App.pname and binds it to lstMenu, clearing ItemsSource
        /// first. Ids are strings that identify entries for the tap handlers, not positions; Id "3"
        /// is the profile entry in every variant, which UserProfileStack_Tapped relies on. If pname
        /// matches no branch, newMenuList keeps its previous value, which is null on the first
        /// call, and that value is what gets bound.
        /// </summary>
        public void MenuList()
        {
            lstMenu.ItemsSource = null;

            if (App.pname == "silver")
            {
                // Silver variant: Dashboard starts selected (IsSelected 1, highlight color).
                // Entries with a null TargetType are the groups with chChildren, plus Logout. The
                // profile entry targets CYROFENProfile, matching UserProfileStack_Tapped.
                menuList = new ObservableCollection<MenuItem>
                {
                    new MenuItem { Id = "1", Icon = AppResources.ImgMenuHome, Title = AppResources.TitleDashboard, IsSelected = 1, TargetType = typeof(Dashboard), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#F15A23") },
                    new MenuItem { Id = "2", Icon = AppResources.ImgMenuAttnModule, Title = AppResources.TitleAttendance, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = attendance,IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "4", Icon = AppResources.ImgMenuApplicationModule, Title = AppResources.TitleApplicationManagement, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = leave,IconDown = AppResources.ImgGrayArrow },
                    new MenuItem { Id = "3", Icon = AppResources.ImgMenuProfile, Title = AppResources.TitleProfile, IsSelected = 0, TargetType = typeof(Profile.CYROFENProfile), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "5", Icon = AppResources.ImgMenuTeam, Title = AppResources.TitleTeam, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000"), chChildren = team, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "7", Icon = AppResources.ImgMenuNotification, Title = AppResources.TitleNotification, IsSelected = 0, TargetType = typeof(NotificationPage), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "8", Icon = AppResources.ImgMenuFavourite, Title = AppResources.TitleFavorite, IsSelected = 0, TargetType = typeof(MyFavorite), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "9", Icon = AppResources.ImgMenuChangePass, Title = AppResources.TitleChangePassword, IsSelected = 0, TargetType = typeof(ChangePass.ChangePassword), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "10", Icon = AppResources.ImgMenuFAQ, Title = AppResources.TitleFAQ, IsSelected = 0, TargetType = typeof(FAQsPage), TitleFontSize = AppStatistics.GetFontSizeTitle() ,vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "11", Icon = AppResources.ImgMenuLogout, Title = AppResources.TitleLogout, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle() , vis = false, bgcolor=Color.FromHex("#000000")},

                };

                // Same instance as menuList, so the EMPROLE removal below affects both.
                newMenuList = menuList;

                // Employees with role "EMPROLE" do not see the Team group.
                if (App.Role_Id == "EMPROLE")
                {
                    var cid = newMenuList.First(a => a.Title == AppResources.TitleTeam);
                    newMenuList.Remove(cid);
                }
            }
            else if (App.pname == "braleren" || App.pname == "lorrobex")
            {
                // braleren and lorrobex share this eleven-entry menu. It holds the
                // attendance-and-payslip, application, company communication and miscellaneous
                // groups, the profile page, then the fixed pages and Logout.
                menuList = new ObservableCollection<MenuItem>
                {
                    new MenuItem { Id = "1", Icon = AppResources.ImgMenuHome, Title = AppResources.TitleDashboard, IsSelected = 1, TargetType = typeof(Dashboard), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#F15A23") },
                    new MenuItem { Id = "2", Icon = AppResources.ImgMenuAttnModule, Title = AppResources.TitleAttendancePayslip, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = attendance, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "3", Icon = AppResources.ImgMenuProfile, Title = AppResources.TitleProfile, IsSelected = 0, TargetType = typeof(Profile.UserProfile), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000") },
                    new MenuItem { Id = "4", Icon = AppResources.ImgMenuApplicationModule, Title = AppResources.TitleApplicationManagement, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = leave,IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "5", Icon = AppResources.ImgMenuCommModule, Title = AppResources.TitleCompanyCommunication, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000"), chChildren = companycomm, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "6", Icon = AppResources.ImgMenuMiscModule, Title = AppResources.TitleMiscellaneous, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000"), chChildren = misc, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "7", Icon = AppResources.ImgMenuNotification, Title = AppResources.TitleNotification, IsSelected = 0, TargetType = typeof(NotificationPage), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000") },
                    new MenuItem { Id = "8", Icon = AppResources.ImgMenuFavourite, Title = AppResources.TitleFavorite, IsSelected = 0, TargetType = typeof(MyFavorite), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "9", Icon = AppResources.ImgMenuChangePass, Title = AppResources.TitleChangePassword, IsSelected = 0, TargetType = typeof(ChangePass.ChangePassword), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "10", Icon = AppResources.ImgMenuFAQ, Title = AppResources.TitleFAQ, IsSelected = 0, TargetType = typeof(FAQsPage), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000") },
                    new MenuItem { Id = "11", Icon = AppResources.ImgMenuLogout, Title = AppResources.TitleLogout, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000") },

                };

                // newMenuList ends up referring to menuList itself, replacing the collection
                // created on the line before.
                newMenuList = new ObservableCollection<MenuItem>();
                newMenuList = menuList;
            }
            else if (App.pname == "elvaro")
            {
                // elvaro menu: thirteen entries. It is the only variant with resource and travel
                // groups and with the leave management title on the application group.
                menuList = new ObservableCollection<MenuItem>
                {
                    new MenuItem { Id = "1", Icon = AppResources.ImgMenuHome, Title = AppResources.TitleDashboard, IsSelected = 1, TargetType = typeof(Dashboard), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#F15A23") },
                    new MenuItem { Id = "2", Icon = AppResources.ImgMenuAttnModule, Title = AppResources.TitleAttendancePayslip, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = attendance, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "3", Icon = AppResources.ImgMenuProfile, Title = AppResources.TitleProfile, IsSelected = 0, TargetType = typeof(Profile.UserProfile), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000") },
                    new MenuItem { Id = "4", Icon = AppResources.ImgMenuApplicationModule, Title = AppResources.TitleLeaveManagement, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = leave, IconDown = AppResources.ImgGrayArrow },
                    new MenuItem { Id = "5", Icon = AppResources.ImgMenuResModule, Title = AppResources.TitleResourceManagement, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = resource, IconDown = AppResources.ImgGrayArrow },
                    new MenuItem { Id = "6", Icon = AppResources.ImgMenuTravelModule, Title = AppResources.TitleTravelManagement, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false, bgcolor=Color.FromHex("#000000"), chChildren = travel, IconDown = AppResources.ImgGrayArrow },
                    new MenuItem { Id = "7", Icon = AppResources.ImgMenuCommModule, Title = AppResources.TitleCompanyCommunication, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000"), chChildren = companycomm, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "8", Icon = AppResources.ImgMenuMiscModule, Title = AppResources.TitleMiscellaneous, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000"), chChildren = misc, IconDown = AppResources.ImgGrayArrow},
                    new MenuItem { Id = "9", Icon = AppResources.ImgMenuNotification, Title = AppResources.TitleNotification, IsSelected = 0, TargetType = typeof(NotificationPage), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "10", Icon = AppResources.ImgMenuFavourite, Title = AppResources.TitleFavorite, IsSelected = 0, TargetType = typeof(MyFavorite), TitleFontSize = AppStatistics.GetFontSizeTitle() ,vis = false , bgcolor=Color.FromHex("#000000") },
                    new MenuItem { Id = "11", Icon = AppResources.ImgMenuChangePass, Title = AppResources.TitleChangePassword, IsSelected = 0, TargetType = typeof(ChangePass.ChangePassword), TitleFontSize = AppStatistics.GetFontSizeTitle(), vis = false , bgcolor=Color.FromHex("#000000")  },
                    new MenuItem { Id = "12", Icon = AppResources.ImgMenuFAQ, Title = AppResources.TitleFAQ, IsSelected = 0, TargetType = typeof(FAQsPage), TitleFontSize = AppStatistics.GetFontSizeTitle() , vis = false , bgcolor=Color.FromHex("#000000")},
                    new MenuItem { Id = "13", Icon = AppResources.ImgMenuLogout, Title = AppResources.TitleLogout, IsSelected = 0, TargetType = null, TitleFontSize = AppStatistics.GetFontSizeTitle() , vis = false, bgcolor=Color.FromHex("#000000")},

                };

                newMenuList = new ObservableCollection<MenuItem>();
                newMenuList = menuList;
            }

            // The tap handlers later edit vis, bgcolor and IconDown on these same MenuItem objects
            // that the ListView is bound to.
            lstMenu.ItemsSource = newMenuList;
        }

        /// <summary>
        /// Loads the header from App.repoStorage. Only a result of exactly one row is used; zero or
        /// several rows leave the labels untouched and App.checkLogin unchanged. The method
        /// contains no await, so it runs to completion synchronously when called.
        /// </summary>
        async Task BindFromDatabase()
        {
            try
            {
                List<StorageList> listOfStorageData = new List<StorageList>();
                listOfStorageData = App.repoStorage.GetAllData();

                if (listOfStorageData.Count == 1)
                {
                    if (listOfStorageData[0].Photo != null)
                    {
                        // The stream factory creates a new MemoryStream over the stored bytes
                        // every time the image source opens it, so each load reads the byte array
                        // again.
                        imgUserPlaceholder.Source = ImageSource.FromStream(() => { return new MemoryStream((byte[])listOfStorageData[0].Photo); });
                    }

                    // The label shows EmpCode, a dash and EmpName. An empty name falls back to a
                    // fixed placeholder, even when EmpCode is set.
                    if (!string.IsNullOrEmpty(listOfStorageData[0].EmpName))
                    {
                        lblUserName.Text = listOfStorageData[0].EmpCode + " - " + listOfStorageData[0].EmpName;
                    }
                    else
                    {
                        lblUserName.Text = "00000 - Employee Name";
                    }

                    // An empty designation falls back to a fixed placeholder text.
                    if (!string.IsNullOrEmpty(listOfStorageData[0].Designation))
                        lblDesignation.Text = listOfStorageData[0].Designation;
                    else
                    {
                        lblDesignation.Text = "Employee Designation";
                    }

                    // Copies the stored login flag into App.checkLogin, which the logout path
                    // later sets to false.
                    App.checkLogin = listOfStorageData[0].IsUserLogin;
                }
            }
            catch (Exception ex) { System.Console.WriteLine(ex.Message); }
        }

        #region helper methods

        #region Enc Dec
        /// <summary>
        /// Clamps an int into the byte range: -7 becomes 0, 300 becomes 255, and 128 converts
        /// directly to 128.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
            { return 0; }
            if (i > 255)
            { return 255; }

            return Convert.ToByte(i);
        }
        #endregion

        /// <summary>
        /// Only repoFavorite is created here, on App._dbpath.
        /// </summary>
        void InitTables()
        {
            repoFavorite = new MyFavoriteRepository(App._dbpath);
        }

        /// <summary>
        /// Logout cleanup. The storage table is dropped and recreated, so App.repoStorage still has
        /// an empty table afterwards, and then every feature table is dropped. One try block covers
        /// the whole sequence, so the first exception, including one from an unset repository, is
        /// logged and every drop after it is skipped.
        /// </summary>
        void DeleteTables()
        {
            try
            {
                App.repoStorage.DropTable();
                App.repoStorage.CreateStorageTable();

                repoAttendanceDetails.DropTable();
                repoTimeSheet.DropTable();
                repoHolidays.DropTable();
                repoCheckInOut.DropTable();
                // The check-in detail repository owns two tables, inner and outer, and both are
                // dropped.
                repoCheckInOutDtl.DropCheckInOutRptInnerTable();
                repoCheckInOutDtl.DropCheckInOutRptOuterTable();
                repoSiteInfo.DropSiteInfoTable();
                repoBralerenCheckInOut.DropCheckInOutTable();
                repoApplicationStatusDetail.DropTable();
                repoApplicationApproval.DropTable();
                repoNewsLetterDetail.DropTable();
                repoVacancyDetail.DropTable();
                repoFavorite.DropMyFavoriteTable();
                repoResourceManagementRepository.DropTable();
                repoTravelApplicationRepository.DropTable();
                repoTravelExpenseRepository.DropTable();
                repoTravelModeRepository.DropTable();
                repoLocalConveyanceRepository.DropTable();
                repoLodgingExpenseRepository.DropTable();
                repoMealExpenseRepository.DropTable();
                repoPersonalConveyanceRepository.DropTable();
                repoOtherExpenseRepository.DropTable();
                repoLocationRepository.DropTable();
            }
            catch (Exception ex) { System.Console.WriteLine(ex.Message); }
        }

        #endregion

        /// <summary>
        /// Tap on the profile header. Like a top-level navigation tap, it highlights the Id "3"
        /// entry, collapses all groups and resets child highlights, then switches to the profile
        /// page that matches the pname's menu. For any other pname it does nothing.
        /// </summary>
        private async void UserProfileStack_Tapped(object sender, EventArgs e)
        {
            try
            {
                // braleren, elvaro and lorrobex open UserProfile.
                if (App.pname == "braleren" || App.pname == "elvaro" || App.pname == "lorrobex")
                {
                    for (int i = 0; i < newMenuList.Count; i++)
                    {
                        if (newMenuList.ElementAt(i).Id == "3")
                        {
                            newMenuList.ElementAt(i).bgcolor = Color.FromHex("#F15A23");
                        }
                        else
                        {
                            newMenuList.ElementAt(i).bgcolor = Color.FromHex("#000000");
                        }
                        if (newMenuList.ElementAt(i).chChildren != null)
                        {
                            newMenuList.ElementAt(i).IconDown = "gray_arrow.png";
                            for (int l = 0; l < newMenuList.ElementAt(i).chChildren.Count; l++)
                            {
                                newMenuList.ElementAt(i).chChildren.ElementAt(l).bgcolor = Color.FromHex("#000000");
                            }
                        }
                        newMenuList.ElementAt(i).vis = false;
                    }

                    // Same delayed switch as the menu taps, and the drawer closes after it. A
                    // profile page that is already shown is kept.
                    await Task.Run(new Action(() =>
                    {
                        Task.Delay(500).Wait();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (((NavigationPage)base.Detail).CurrentPage.GetType() != ((Page)Activator.CreateInstance(typeof(Profile.UserProfile))).GetType())
                            {
                                base.Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(Profile.UserProfile)));
                            }
                        });
                    }));
                    base.IsPresented = false;
                }
                else if (App.pname == "silver")
                {
                    // silver opens CYROFENProfile, the same type that its menu's Id "3" entry
                    // targets.
                    for (int i = 0; i < newMenuList.Count; i++)
                    {
                        if (newMenuList.ElementAt(i).Id == "3")
                        {
                            newMenuList.ElementAt(i).bgcolor = Color.FromHex("#F15A23");
                        }
                        else
                        {
                            newMenuList.ElementAt(i).bgcolor = Color.FromHex("#000000");
                        }
                        if (newMenuList.ElementAt(i).chChildren != null)
                        {
                            newMenuList.ElementAt(i).IconDown = "gray_arrow.png";
                            for (int l = 0; l < newMenuList.ElementAt(i).chChildren.Count; l++)
                            {
                                newMenuList.ElementAt(i).chChildren.ElementAt(l).bgcolor = Color.FromHex("#000000");
                            }
                        }
                        newMenuList.ElementAt(i).vis = false;
                    }

                    await Task.Run(new Action(() =>
                    {
                        Task.Delay(500).Wait();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (((NavigationPage)base.Detail).CurrentPage.GetType() != ((Page)Activator.CreateInstance(typeof(Profile.CYROFENProfile))).GetType())
                            {
                                base.Detail = new NavigationPage((Page)Activator.CreateInstance(typeof(Profile.CYROFENProfile)));
                            }
                        });
                    }));
                    base.IsPresented = false;
                }
            }
            catch (Exception ex) { System.Console.WriteLine(ex.Message); }
        }
    }
}
