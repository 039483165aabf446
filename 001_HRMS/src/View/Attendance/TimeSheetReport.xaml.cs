/*
 * Shows one employee's timesheet entries for a chosen day. When the page appears, or when the date
 * changes, it loads entries from the web service if the device is online. Each fetched entry is
 * saved or updated by dailyId in the local repository, and the list is shown sorted by start time.
 * Offline, it reads cached rows for that date and hides their edit buttons. Tapping an edit image
 * stores that entry's date in d and dt, so the next OnAppearing reopens on that day, and then
 * pushes TimeSheetEntry. A toolbar item marks the page as a favorite or removes it, reading the
 * result from the favorite repository's StatusMessage.
 */
namespace HRMS.View.Attendance
{
    using HRMS.CommonClass;
    using HRMS.ServiceClasses;
    using static HRMS.ServiceClasses.ServiceClasses;
    using HRMS.TableAttributes;
    using HRMS.View.MenuMaster;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSheetReport : ContentPage
    {
        /// <summary>
        /// Rows read from the local repository in offline mode; replaced on each GetDataFromLocalDB
        /// call.
        /// </summary>
        private List<TimeSheet> objlstTimeSheetDetail = new List<TimeSheet>();

        private string PickedDate = String.Empty;
        /// <summary>
        /// Holds the last online result in server order; EditTap searches only this collection, so
        /// it stays null until an online load succeeds.
        /// </summary>
        private ObservableCollection< LstTimeSheetDtl> LstObjTimeSheetDtl;
        /// <summary>
        /// Empty until EditTap runs; once set, OnAppearing restores the picker to the edited
        /// entry's day instead of today.
        /// </summary>
        private string d = String.Empty;
        private DateTime dt;
        /// <summary>
        /// Captured when the page is constructed and used as EmpCd in every web-service query.
        /// </summary>
        private string _empCode = App.MyEmployeeId;

        //Variables for Checking Favorite Exists or Not
        private string isExists = "";
        /// <summary>
        /// Receives the repository's StatusMessage after a favorite is added or removed.
        /// </summary>
        private string favoriteStatus = "";

        public TimeSheetReport()

        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
        }

        protected async override void OnAppearing()
        {
            // Recreated on each appearance over App._dbpath; CallWebService and GetDataFromLocalDB
            // use this shared static instance.
            MenuMaster.repoTimeSheet = new HRMS.TableRepository.TimeSheetRepository(App._dbpath);
            base.OnAppearing();

            #region DateSelection area
            if (d == string.Empty)
            {
                // Date is assigned before the handler is attached, so on the first appearance this
                // assignment doesn't start a second load.
                DatePickerDate.Date = DateTime.Now;
                DatePickerDate.MaximumDate = DateTime.Now;
                DatePickerDate.DateSelected += DatePickerDate_DateSelected;
                PickedDate = App.GetDate(DateTime.Now);
            }
            else
            {
                // dt was parsed in EditTap and d is its App.GetDate form, so both describe the
                // same day.
                DatePickerDate.Date = dt;
                DatePickerDate.MaximumDate = DateTime.Now;
                DatePickerDate.DateSelected += DatePickerDate_DateSelected;
                PickedDate = d;
            }
            #endregion

            if (App.CheckInternetConnection())
            {
                actIndicator2.IsRunning = true;
                await CallWebService();
                actIndicator2.IsRunning = false;
            }
            else
            {
                HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                // Recomputed from the picker, which holds either today or dt after the branch
                // above.
                PickedDate = App.GetDate(DatePickerDate.Date);
                actIndicator2.IsRunning = true;
                GetDataFromLocalDB(PickedDate);
                actIndicator2.IsRunning = false;
            }

            // Clearing the selection leaves rows unhighlighted; editing goes through the image tap
            // in EditTap.
            lstTimeSheetRecordList.ItemSelected += (sender, e) =>
           {
               ((ListView)sender).SelectedItem = null; //de-select
           };

        }

        private async void DatePickerDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                PickedDate = App.GetDate(DatePickerDate.Date);
                actIndicator2.IsRunning = true;
                await CallWebService();
                actIndicator2.IsRunning = false;
            }
            else
            {
                PickedDate = App.GetDate(DatePickerDate.Date);
                actIndicator2.IsRunning = true;
                GetDataFromLocalDB(PickedDate);
                actIndicator2.IsRunning = false;
            }
        }

        /// <summary>
        /// Reads PickedDate and _empCode, so callers must set PickedDate first; every failure ends
        /// with the no-record panel and an alert.
        /// </summary>
        private async System.Threading.Tasks.Task CallWebService()
        {
            try
            {
                // For employee code "E01" the query part is "EmpCd=E01&DailyDate=" followed by
                // PickedDate.
                RootObject_LstTimeSheetDtl _ObjDailyTimeSheet = await GetResponseFromWebService.GetResponse<RootObject_LstTimeSheetDtl>(ServiceURL.GetDailyTimeSheet + "EmpCd=" + _empCode + "&DailyDate=" + PickedDate); if (_ObjDailyTimeSheet != null)
                {
                    // Flag false means the server has no entries for that day, so the no-record
                    // panel replaces the list.
                    if (_ObjDailyTimeSheet.Flag == true)
                    {
                        // Brings the list back if an earlier empty or failed load had hidden it.
                        if (stkForNoRecordFound.IsVisible == true && lstTimeSheetRecordList.IsVisible == false)
                        {
                            lstTimeSheetRecordList.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                        }

                        // Built anew each load; BtnVisibility true shows the edit image, which
                        // offline rows hide.
                        LstObjTimeSheetDtl = new ObservableCollection<LstTimeSheetDtl>();
                        for (int i = 0; i < _ObjDailyTimeSheet.lstTimeSheetDtl.Count; i++)
                        {
                            LstTimeSheetDtl _objDailyTimeSheet = new LstTimeSheetDtl
                            {
                                ActivityDate = _ObjDailyTimeSheet.lstTimeSheetDtl[i].ActivityDate,
                                ActivityTypeCd = _ObjDailyTimeSheet.lstTimeSheetDtl[i].ActivityTypeCd,
                                ActivityTypeNm = _ObjDailyTimeSheet.lstTimeSheetDtl[i].ActivityTypeNm,
                                dailyId = _ObjDailyTimeSheet.lstTimeSheetDtl[i].dailyId,
                                Flag = _ObjDailyTimeSheet.lstTimeSheetDtl[i].Flag,
                                FromTime = _ObjDailyTimeSheet.lstTimeSheetDtl[i].FromTime,
                                SelfActivityCd = _ObjDailyTimeSheet.lstTimeSheetDtl[i].SelfActivityCd,
                                SelfActivityNm = _ObjDailyTimeSheet.lstTimeSheetDtl[i].SelfActivityNm,
                                ToTime = _ObjDailyTimeSheet.lstTimeSheetDtl[i].ToTime,
                                WorkDetail = _ObjDailyTimeSheet.lstTimeSheetDtl[i].WorkDetail,
                                WorkHr = _ObjDailyTimeSheet.lstTimeSheetDtl[i].WorkHr,
                                BtnVisibility = true
                            };
                            LstObjTimeSheetDtl.Add(_objDailyTimeSheet);


                            // Insert or update keyed by dailyId, so reloading a day refreshes
                            // cached rows without duplicating them; these rows feed offline mode.
                            if (!MenuMaster.repoTimeSheet.IsUniqueDailyIdExist(_objDailyTimeSheet.dailyId))
                            {
                                MenuMaster.repoTimeSheet.Save(_objDailyTimeSheet);
                            }
                            else
                            {
                                MenuMaster.repoTimeSheet.Update(_objDailyTimeSheet);
                            }
                        }

                       // Sorting by parsed TimeSpan orders "9:30" before "14:00", which plain
                       // string order would reverse. The query is lazy and only runs when x is
                       // enumerated.
                       var x = from l in this.LstObjTimeSheetDtl
                                orderby TimeSpan.Parse(l.FromTime)
                                select l;

                        lstTimeSheetRecordList.ItemsSource = x;

                    }
                    else
                    {
                        lstTimeSheetRecordList.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    // A null response (a network or deserialization failure) is a server error;
                    // the previous day's entries are hidden, as they are on an exception below.
                    lstTimeSheetRecordList.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex)
            {
                // Also reached when saving or updating a row in the local repository throws.
                Console.WriteLine(ex.Message);
                lstTimeSheetRecordList.IsVisible = false;
                stkForNoRecordFound.IsVisible = true;
                await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");
            }
        }

        /// <summary>
        /// Shows cached rows for a date string built by App.GetDate, the same form sent to the web
        /// service.
        /// </summary>
        private void GetDataFromLocalDB(string activitydate)
        {
            try
            {
                objlstTimeSheetDetail = new List<TimeSheet>();
                objlstTimeSheetDetail = MenuMaster.repoTimeSheet.GetData(activitydate);
                if (objlstTimeSheetDetail != null)
                {
                    if (objlstTimeSheetDetail.Count > 0)
                    {
                        lstTimeSheetRecordList.IsVisible = true;
                        stkForNoRecordFound.IsVisible = false;

                        // ToList forces the Select so its side effect runs, setting BtnVisibility
                        // false on every cached row and hiding the edit images.
                        objlstTimeSheetDetail.Select(s => { s.BtnVisibility = false; return s; }).ToList();
                        lstTimeSheetRecordList.ItemsSource = objlstTimeSheetDetail;
                    }
                    else
                    {
                        lstTimeSheetRecordList.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lstTimeSheetRecordList.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged; the list and no-record panel keep their
                // previous visibility.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The tapped image's ClassId carries the entry's dailyId, which is matched against
        /// LstObjTimeSheetDtl.
        /// </summary>
        public void EditTap(object sender, EventArgs args)
        {
            try
            {
                var img = sender as Image;
                var cycedyId = img.ClassId;

                var SelectedData = LstObjTimeSheetDtl.Where(s => s.dailyId == cycedyId).FirstOrDefault();

                if (SelectedData != null)
                {
                    // ActivityDate must be day/month/four-digit year; any other shape throws and
                    // is caught below, so no navigation happens. d and dt are set before the push
                    // so that returning to this page reloads that day.
                    dt = DateTime.ParseExact(SelectedData.ActivityDate,"dd/MM/yyyy",System.Globalization.CultureInfo.InvariantCulture);
                    d = App.GetDate(dt);

                    var previousPage = Navigation.NavigationStack;
                    // Skips the push if TimeSheetEntry is already on top, so a repeated tap
                    // doesn't open the entry page twice; PushAsync isn't awaited.
                    if (previousPage[previousPage.Count - 1].GetType() != typeof(TimeSheetEntry))
                    {
                        Navigation.PushAsync(new TimeSheetEntry(SelectedData)
                        {
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Replacing MainPage drops the whole navigation stack, and returning true stops the
            // default back navigation.
            Application.Current.MainPage = new MenuMaster(false, "");
            return true;
        }

        private void AddFavoriteImage()
        {
            isExists = String.Empty;
            // CheckFavorite reads Title, so this must run after InitializeComponent, as the
            // constructor orders it.
            CheckFavorite();
            ToolbarItem tbi = null;
            // The constructor action does nothing; taps are handled by the Clicked subscription
            // below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {

            }, ToolbarItemOrder.Default, 0);

            this.ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // The current icon name is the toggle state, so the tap adds or removes the
                // favorite without querying the repository again.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(Title + " removed from favorite.");
                }
            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            // A StatusMessage of "1" from CheckMyFavoriteExists marks the page as already a
            // favorite.
            if (isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }

        public void SetFavorite()
        {
            Page pg = Navigation.NavigationStack.LastOrDefault();
            // The top page's ToString() is stored as the page key along with Title and the
            // employee id.
            MenuMaster.repoFavorite.AddNewMyFavorite(Title, pg.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            // StatusMessage is shared by all repository calls, so it is read right after the
            // check, before another call overwrites it.
            isExists = MenuMaster.repoFavorite.StatusMessage;
        }
    }
}
