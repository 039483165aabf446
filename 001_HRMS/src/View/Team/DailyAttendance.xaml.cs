/*
 * Shows one day's attendance records for the signed-in user in a list and lets the page be added
 * to or removed from the user's favorites. Each time the page appears, and each time the date
 * picker changes, the records are fetched from the attendance web service for the picked date,
 * missing time fields are filled with "00:00", and the list is bound. Which constructor built the
 * page decides the loading path in OnAppearing. The favorite toolbar icon is set from a lookup in
 * a shared favorites repository, whose StatusMessage carries each call's result back into this
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableRepository;
using HRMS.CommonClass;
using System.Windows.Input;
// using HRMS.SQLite;
using HRMS.AppResource;

namespace HRMS.View.Team
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyAttendance : ContentPage
    {
        /// <summary>
        /// Holds the list from the last response that had records; it is the same list bound to
        /// lstDA, so the defaults written into its items appear in the list.
        /// </summary>
        List<LstAttendanceDtlDA> dicObjForFillData;
        string _EmpCode = App.MyEmployeeId;
        Dictionary<string, string> dicObjForFillRoleType;
        string RoleType = App.Role_Id;
        public bool fromNoti;
        string Key;
        LeaveLst objLeaveLst;
        List<LeaveLst> objLstLeaveLst;
        List<LeaveLst> tempobj;
        List<OnDutyLst> tempobj1;
        TapGestureRecognizer tapGestureRecognizerForSelectAllImage = new TapGestureRecognizer();
        TapGestureRecognizer tapGestureRecognizerForSelectAllLabel = new TapGestureRecognizer();
        /// <summary>
        /// Holds the favorites repository's StatusMessage after CheckFavorite; "1" makes the
        /// toolbar icon start in the favorite (hover) state.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";
        /// <summary>
        /// Selects the loading path in OnAppearing: true requires a connection before loading,
        /// false follows App.N_flag.
        /// </summary>
        bool IsComesFromHome = false;
        public DailyAttendance()
        {
            InitializeComponent();
            AddFavoriteImage();
            Title = AppResources.TitleDailyAttendance;

            NavigationPage.SetBackButtonTitle(this, "");
            IsComesFromHome = false;
        }

        /// <summary>
        /// Marks the page as opened from home, so OnAppearing first checks for an internet
        /// connection; the parameterless constructor leaves this flag false.
        /// </summary>
        public DailyAttendance(string Flag = "")
        {
            InitializeComponent();
            AddFavoriteImage();
            Title = AppResources.TitleDailyAttendance;

            NavigationPage.SetBackButtonTitle(this, "");
            IsComesFromHome = true;
        }
        /// <summary>
        /// With true, only fromNoti is set, which lets OnDisappearing reset App.N_flag on iOS; with
        /// false, the home flag stays false.
        /// </summary>
        public DailyAttendance(bool Fromnotification = false)
        {
            InitializeComponent();
            AddFavoriteImage();
            Title = AppResources.TitleDailyAttendance;
            NavigationPage.SetBackButtonTitle(this, "");
            if (Fromnotification)
            {
                fromNoti = Fromnotification;
            }
            else
            {
                IsComesFromHome = false;
            }
        }
        protected async override void OnAppearing()
        {
            try
            {
                // A new approval repository on the shared menu holder is created on every
                // appearance, opened on the app's database path.
                MenuMaster.MenuMaster.repoApplicationApproval = new ApplicationApprovalRepository(App._dbpath);
                if (IsComesFromHome)
                {
                    if (App.CheckInternetConnection())
                    {
                        actIndicator1.IsRunning = true;
                        DisableAllControl(false);
                        MainGrid.IsVisible = false;
                        await CallWebServiceForFillApplication();
                        MainGrid.IsVisible = true;
                        DisableAllControl(true);
                        actIndicator1.IsRunning = false;
                    }
                    else
                    {
                        // Without a connection, a toast is shown and nothing is loaded, so the
                        // list keeps whatever it showed before.
                        HelperToast.ShortMessage(AppResources.OffLineModeAlert);
                        return;
                    }
                }
                else
                {
                    // App.N_flag is compared to "True" with a capital T, while OnDisappearing sets
                    // it to lowercase "false", so after a reset this branch is skipped until the
                    // flag is set to "True" again.
                    if (App.N_flag == "True")
                    {
                        actIndicator1.IsRunning = true;
                        DisableAllControl(false);
                        MainGrid.IsVisible = false;
                        await CallWebServiceForFillApplication();
                        MainGrid.IsVisible = true;
                        DisableAllControl(true);
                        actIndicator1.IsRunning = false;
                    }
                    else
                    {
                        // Here the grid stays visible and only the spinner runs during the load;
                        // controls are enabled once it finishes.
                        actIndicator1.IsRunning = true;
                        await CallWebServiceForFillApplication();
                        actIndicator1.IsRunning = false;
                        DisableAllControl(true);
                    }
                }
            }//try
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        protected override void OnDisappearing()
        {
            // On iOS the notification flag is cleared only when this page was opened from a
            // notification; on Android it is always cleared.
            if (Device.RuntimePlatform.Equals("iOS") && fromNoti)
            {
                App.N_flag = "false";
            }
            if (Device.RuntimePlatform.Equals("Android"))
            {
                App.N_flag = "false";
            }
            App.IsAppResumeFlag = false;
        }
        async Task CallWebServiceForFillApplication()
        {
            try
            {
                string date = Convert.ToString(string.Empty);
                DateTime fdate = DPicker.Date;
                // The date is formatted with the invariant culture, so the month always comes
                // first and the separators stay slashes whatever the device locale is.
                date = DPicker.Date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // The employee code parameter is sent empty, and the signed-in user's id goes in
                // UserId.
                var myHttpResponse = await GetResponseFromWebService.GetResponse<RootObjectDA>(ServiceURL.GetDailyAttendance + "?FDate=" + date + "&EmpCd=" + "" +"&UserId="+_EmpCode);

                if (myHttpResponse != null)
                {
                    // The list is cleared and the no-record panel is shown before the response
                    // flag is checked, so any failure or empty result leaves the no-record panel
                    // visible.
                    lstDA.ItemsSource = null;
                    lstDA.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                    if (myHttpResponse.Flag)
                    {
                        if (myHttpResponse.lstAttendanceDtl != null && myHttpResponse.lstAttendanceDtl.Count > 0)
                        {
                            dicObjForFillData = myHttpResponse.lstAttendanceDtl;                            
                            // Each item with a null or empty InTime, OutTime, WorkingHrs,
                            // LateArrival or EarlyDeparture gets "00:00" before binding; for
                            // example, an item with no OutTime displays "00:00" in that field.
                            foreach (LstAttendanceDtlDA obj in  myHttpResponse.lstAttendanceDtl)
                            {
                                if (String.IsNullOrEmpty(obj.InTime))
                                {
                                    obj.InTime = "00:00";
                                }
                                if (String.IsNullOrEmpty(obj.OutTime))
                                {
                                    obj.OutTime = "00:00";
                                }
                                if (String.IsNullOrEmpty(obj.WorkingHrs))
                                {
                                    obj.WorkingHrs = "00:00";
                                }
                                if (String.IsNullOrEmpty(obj.LateArrival))
                                {
                                    obj.LateArrival = "00:00";
                                }
                                if (String.IsNullOrEmpty(obj.EarlyDeparture))
                                {
                                    obj.EarlyDeparture = "00:00";
                                }
                            }
                            lstDA.ItemsSource = dicObjForFillData;
                            lstDA.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                        }
                        else
                        {
                            await DisplayAlert(AppResources.LMessage, myHttpResponse.Message, AppResources.LOK);
                            
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, myHttpResponse.Message, AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }//try
            catch (Exception ex)
            {
                // Exceptions are only written to the console, so callers always go on to stop the
                // spinner and re-enable controls.
                Console.WriteLine(ex.Message);
            } //catch
        }
        /// <summary>
        /// Toggles the label's ClassId between "false" and "true"; any value other than "false"
        /// becomes "false".
        /// </summary>
        public void lblNorNotification_Tapped(object sender, EventArgs args)
        {
            Label lbl = sender as Label;
            if (lbl.ClassId == "false")
            {
                lbl.ClassId = "true";

            }
            else
            {
                lbl.ClassId = "false";
            }
        }
        public void img_Tapped(object sender, EventArgs args)
        {
        }
        public void OnItemTapped(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Enables or disables the whole AbsMain layout. Removing a handler that was never attached
        /// to the recognizer has no effect in C# events.
        /// </summary>
        private void DisableAllControl(bool VisibilityFlag)
        {
            AbsMain.IsEnabled = VisibilityFlag;
            tapGestureRecognizerForSelectAllLabel.Tapped -= lblNorNotification_Tapped;
        }
        private void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            // The toolbar item's own action is empty, so all favorite behaviour is in the Clicked
            // handler below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
            }, 0, 1);
            ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {
                // The current icon acts as the favorite state: the normal icon means not a
                // favorite, so a click adds the favorite, and the hover icon means it is one, so a
                // click removes it.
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
            // Only the exact status "1" from CheckFavorite counts as an existing favorite.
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
            // The page on top of the navigation stack is stored, as its ToString text, together
            // with the title and the employee id.
            var type = this.Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, (type).ToString(), App.MyEmployeeId);
            // The repository reports the outcome through StatusMessage, which is kept in
            // favoriteStatus.
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void CheckFavorite()
        {
            // The lookup result comes back through the repository's StatusMessage rather than a
            // return value.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        /// <summary>
        /// Reloads the records for the newly picked date. Unlike OnAppearing, this does not disable
        /// the controls or hide the grid during the load.
        /// </summary>
        private async void DPicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            actIndicator1.IsRunning = true;
            await CallWebServiceForFillApplication();
            actIndicator1.IsRunning = false;
        }
    }
}
