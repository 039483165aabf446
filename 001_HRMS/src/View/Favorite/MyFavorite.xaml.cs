/*
 * Shows the favorites saved for the employee in App.MyEmployeeId as a list of page shortcuts, and
 * opens the matching page when one is tapped. Each time the page appears, OnAppearing puts a new
 * favorites repository in a static field on MenuMaster. GetFavRecords then reads that employee's
 * rows, packs them three to a list row, and pairs each title with an image name through ImageName.
 * The tap handlers turn a title back into a page by comparing it with the same resource strings. A
 * stored favorite name must therefore equal one of those texts exactly to get an image or to open
 * a page.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Favorite {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFavorite : ContentPage {

        public MyFavorite() {
            InitializeComponent();
            // Sets an empty title for the back button that pages pushed from here show. On
            // platforms that display that title, the arrow appears with no text.
            NavigationPage.SetBackButtonTitle(this, "");
        }
        
        protected async override void OnAppearing()
        {
            // The repository is rebuilt on every appearance and stored in a static field that
            // other code can also reach. It must be assigned before GetFavRecords runs, because
            // GetFavRecords reads the favorites through this field.
            MenuMaster.MenuMaster.repoFavorite = new TableRepository.MyFavoriteRepository(App._dbpath);
            base.OnAppearing();

            // The spinner stays on until GetFavRecords returns, including when that method catches
            // an exception.
            actIndicator2.IsRunning = true;
            await GetFavRecords();
            actIndicator2.IsRunning = false;
        }
        
        /// <summary>
        /// Reads the favorites, fills lstFavorite with rows of up to three entries, and toggles
        /// between the list and the NoRecordFound placeholder. Nothing inside is awaited, so the
        /// body runs straight through on the calling thread.
        /// </summary>
        public async System.Threading.Tasks.Task GetFavRecords()
        {
            try
            {
                // Rows are collected here first and handed to lstFavorite only once all of them
                // are built.
                ObservableCollection<ServiceClasses.ServiceClasses.ApplicationData> lstAppDataTemp = new ObservableCollection<ServiceClasses.ServiceClasses.ApplicationData>();
                var list = MenuMaster.MenuMaster.repoFavorite.GetAllMyFavorite(App.MyEmployeeId);
                // A null result and an empty result both end with the placeholder shown and the
                // list hidden.
                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        NoRecordFound.IsVisible = false;
                        lstFavorite.IsVisible = true;
                        // The copy gives the loop an indexable collection to step through.
                        ObservableCollection<TableAttributes.MyFavoriteTable> favList = new ObservableCollection<TableAttributes.MyFavoriteTable>(list);
                        // The index moves forward inside the body as well as in the header, so
                        // each pass consumes up to three favorites. With five favorites: the first
                        // pass takes 0, 1 and 2 and leaves i at 2, and the header moves it to 3.
                        // The second pass takes 3 and 4, and its third slot stays unset because i
                        // is 5. That gives rows [0,1,2] and [3,4].
                        for (int i = 0; i < favList.Count; i++)
                        {
                            ServiceClasses.ServiceClasses.ApplicationData dataTemp = new ServiceClasses.ServiceClasses.ApplicationData();
                            dataTemp.FirstTitle = favList[i].FavoriteName;
                            dataTemp.FirstImageName = ImageName(favList[i].FavoriteName);

                            // Moves to the candidate for the second slot. The check below stops it
                            // from reading past the end.
                            i++;

                            if (i < favList.Count)
                            {
                                dataTemp.SecondTitle = favList[i].FavoriteName;
                                dataTemp.SecondImageName = ImageName(favList[i].FavoriteName);

                                // Moves to the candidate for the third slot. If it is out of
                                // range, that slot keeps its default value.
                                i++;
                                if (i < favList.Count)
                                {
                                    dataTemp.ThirdTitle = favList[i].FavoriteName;
                                    dataTemp.ThirdImageName = ImageName(favList[i].FavoriteName);
                                }
                            }
                            lstFavorite.BeginRefresh();
                            lstAppDataTemp.Add(dataTemp);
                            lstFavorite.EndRefresh();
                        }
                        // Clearing ItemsSource first makes the list bind again to the new
                        // collection, even if the earlier one was still attached.
                        lstFavorite.ItemsSource = null;
                        lstFavorite.ItemsSource = lstAppDataTemp;
                        NoRecordFound.IsVisible = false;
                        lstFavorite.IsVisible = true;
                    }
                    else
                    {

                        NoRecordFound.IsVisible = true;
                        lstFavorite.IsVisible = false;
                    }
                }
                else
                {

                    NoRecordFound.IsVisible = true;
                    lstFavorite.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                // Only the message is written to the console. The visibility of the list and the
                // placeholder stays as it was before the failure, and the exception does not reach
                // OnAppearing.
                Console.WriteLine(ex.Message);
                
            }
        }
        /// <summary>
        /// Maps a favorite's page title to the name of its image resource by exact, case-sensitive
        /// comparison with resource strings. An unmatched title returns an empty string. A null
        /// title throws when Equals is called on it, and inside GetFavRecords that exception is
        /// caught.
        /// </summary>
        public string ImageName(string pageName)
        {
            string imgName = string.Empty;

            if (pageName.Equals(AppResource.AppResources.TitleAttendanceCalendar))
            {
                imgName = AppResource.AppResources.TitleAttendanceCalendarImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleAttendanceTable))
            {
                imgName = AppResource.AppResources.TitleAttendanceTableImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitlePayslip))
            {
                imgName = AppResource.AppResources.TitlePayslipImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleTimeSheetRecord))
            {
                imgName = AppResource.AppResources.TitleTimeSheetRecordImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleTimeSheetEntry))
            {
                imgName = AppResource.AppResources.TitleTimeSheetEntryImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleHolidayList))
            {
                imgName = AppResource.AppResources.TitleHolidayImage;
            }

            else if (pageName.Equals(AppResource.AppResources.TitleCheckInOut))
            {
                imgName = AppResource.AppResources.TitleCheckInOutImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleCheckInOutStatus))
            {
                imgName = AppResource.AppResources.TitleCheckInOutStatusImage;
            }

            //Leave
            else if (pageName.Equals(AppResource.AppResources.TitleApplicationForm) || pageName.Equals(AppResource.AppResources.TitleApplicationFormNew))
            {
                imgName = AppResource.AppResources.TitleApplicationFormImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleStatus) || pageName.Equals(AppResource.AppResources.TitleApplicationStatus) || pageName.Equals("Application Status"))
            {
                imgName = AppResource.AppResources.TitleStatusImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleApplicationApproval) || pageName.Equals(AppResource.AppResources.TitleApplicationApprovalNew))
            {
                imgName = AppResource.AppResources.TitleApplicationApprovalImage;
            }

            //Travelling
            else if (pageName.Equals(AppResource.AppResources.TitleTravelApplication))
            {
                imgName = AppResource.AppResources.TitleTravelApplicationImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleTravelExpenseApplication))
            {
                imgName = AppResource.AppResources.TitleTravelApplicationListImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleTravelExpenseStatement))
            {
                imgName = AppResource.AppResources.TitleTravelExpenseStatementImage;
            }

            //CompanyComm
            else if (pageName.Equals(AppResource.AppResources.TitleEventList))
            {
                imgName = AppResource.AppResources.TitleEventListImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleDocument))
            {
                imgName = AppResource.AppResources.TitleDocumentImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleOpinionPoll))
            {
                imgName = AppResource.AppResources.TitleOpinionPollImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleVacancy))
            {
                imgName = AppResource.AppResources.TitleVacancyImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleNewsLetter))
            {
                imgName = AppResource.AppResources.TitleNewsLetterImage;
            }

            //Miscellaneous
            else if (pageName.Equals(AppResource.AppResources.TitleSuggestionBox))
            {
                imgName = AppResource.AppResources.TitleSuggestionBoxImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleAwardMemo))
            {
                imgName = AppResource.AppResources.TitleAwardMemoImage;
            }

            else if (pageName.Equals(AppResource.AppResources.TitleResourceBookingForm))
            {
                imgName = AppResource.AppResources.TitleResourceBookingFormImage;
            }
            else if (pageName.Equals(AppResource.AppResources.TitleBookedResource))
            {
                imgName = AppResource.AppResources.TitleBookedResourceImage;
            }

            else if (pageName.Equals(AppResource.AppResources.TitleNotification))
            {
                imgName = AppResource.AppResources.TitleNotificationImage;
            }

            // The first matching branch decides the result, so a title that equals several
            // resources gets the earliest one's image.
            return imgName;
        }

        /// <summary>
        /// Opens the page for a tapped favorite. The key is the ClassId of the StackLayout that
        /// raised the tap, so the item template must set ClassId to the favorite's title. A null
        /// ClassId, or one that matches no branch, leaves navigation unchanged.
        /// </summary>
        public async void favImg_Tapped(System.Object sender, System.EventArgs args)
        {
             // The sender must be a StackLayout. For any other sender the as-cast yields null, and
             // reading ClassId then throws.
             var stack = (sender as Xamarin.Forms.StackLayout).ClassId;

            if (stack != null)
            {
                if (stack.Equals(AppResource.AppResources.TitleAttendanceCalendar))
                {
                    await Navigation.PushAsync(new Attendance.AttendanceCalendar());
                }
                else if (stack.Equals(AppResource.AppResources.TitleAttendanceTable))
                {
                    await Navigation.PushAsync(new Attendance.AttendanceList());
                }
                else if (stack.Equals(AppResource.AppResources.TitlePayslip))
                {
                    await Navigation.PushAsync(new Attendance.Payslip());
                }
                else if (stack.Equals(AppResource.AppResources.TitleTimeSheetRecord))
                {
                    await Navigation.PushAsync(new Attendance.TimeSheetReport());
                }
                else if (stack.Equals(AppResource.AppResources.TitleTimeSheetEntry))
                {
                    await Navigation.PushAsync(new Attendance.TimeSheetEntry());
                }
                else if (stack.Equals(AppResource.AppResources.TitleHolidayList))
                {
                    await Navigation.PushAsync(new Attendance.Holidays());
                }

                else if (stack.Equals(AppResource.AppResources.TitleCheckInOut))
                {
                    await Navigation.PushAsync(new Attendance.CheckInOut());
                }
                else if (stack.Equals(AppResource.AppResources.TitleCheckInOutStatus))
                {
                    await Navigation.PushAsync(new Attendance.CheckInOutStatus());
                }

                //Leave
                else if (stack.Equals(AppResource.AppResources.TitleApplicationForm) || stack.Equals(AppResource.AppResources.TitleApplicationFormNew))
                {
                    await Navigation.PushAsync(new Leave.ApplicationForm());
                }
                else if (stack.Equals(AppResource.AppResources.TitleStatus) || stack.Equals(AppResource.AppResources.TitleApplicationStatus) || stack.Equals(AppResource.AppResources.LStatusNew))
                {
                    await Navigation.PushAsync(new Leave.ApplicationStatus());
                }
                else if (stack.Equals(AppResource.AppResources.TitleApplicationApproval) || stack.Equals(AppResource.AppResources.TitleApplicationApprovalNew))
                {
                    await Navigation.PushAsync(new Leave.ApplicationApproval());
                }

                //Travelling
                else if (stack.Equals(AppResource.AppResources.TitleTravelApplication))
                {
                    // The travel application title opens the edit page for travel applications.
                    await Navigation.PushAsync(new Travel.EditTravelApplication());
                }
                else if (stack.Equals(AppResource.AppResources.TitleTravelExpenseApplication))
                {
                    await Navigation.PushAsync(new Travel.TravelExpenseList());
                }
                else if (stack.Equals(AppResource.AppResources.TitleTravelExpenseStatement))
                {
                    await Navigation.PushAsync(new Travel.ExpensePDF());
                }

                //CompanyComm
                else if (stack.Equals(AppResource.AppResources.TitleEventList))
                {
                    await Navigation.PushAsync(new CompanyComm.CompanyEvents());
                }
                else if (stack.Equals(AppResource.AppResources.TitleDocument))
                {
                    await Navigation.PushAsync(new CompanyComm.Documents());
                }
                else if (stack.Equals(AppResource.AppResources.TitleOpinionPoll))
                {
                    await Navigation.PushAsync(new CompanyComm.OpinionPoll());
                }
                else if (stack.Equals(AppResource.AppResources.TitleVacancy))
                {
                    await Navigation.PushAsync(new CompanyComm.Vacancy());
                }
                else if (stack.Equals(AppResource.AppResources.TitleNewsLetter))
                {
                    await Navigation.PushAsync(new CompanyComm.NewsLetter());
                }

                //Miscellaneous
                else if (stack.Equals(AppResource.AppResources.TitleSuggestionBox))
                {
                    await Navigation.PushAsync(new Miscellaneous.Suggestions());
                }
                else if (stack.Equals(AppResource.AppResources.TitleAwardMemo))
                {
                    await Navigation.PushAsync(new Miscellaneous.AwardMemo());
                }
                else if (stack.Equals(AppResource.AppResources.TitleResourceBookingForm))
                {
                    await Navigation.PushAsync(new Resource.ResourceBooking());
                }
                else if (stack.Equals(AppResource.AppResources.TitleBookedResource))
                {
                    await Navigation.PushAsync(new Resource.ResourceStatus());
                }
                else if (stack.Equals(AppResource.AppResources.TitleNotification))
                {
                    await Navigation.PushAsync(new Notification.NotificationPage());
                }
            }
        }
        
        /// <summary>
        /// Opens a page from the text of a tapped Button, using the same title comparisons as
        /// favImg_Tapped. The sender must be a Button whose Text is not null, otherwise the lookup
        /// throws.
        /// </summary>
        public async void btn_Tapped(System.Object sender, System.EventArgs args)
        {            
            var stack = (sender as Button).Text;

            // This chain has no branches for the travel or resource-booking titles. A button
            // labelled with one of those titles therefore navigates nowhere.
            if (stack.Equals(AppResource.AppResources.TitleAttendanceCalendar))
            {
                await Navigation.PushAsync(new Attendance.AttendanceCalendar());
            }
            else if (stack.Equals(AppResource.AppResources.TitleAttendanceTable))
            {
                await Navigation.PushAsync(new Attendance.AttendanceList());
            }
            else if (stack.Equals(AppResource.AppResources.TitlePayslip))
            {
                await Navigation.PushAsync(new Attendance.Payslip());
            }
            else if (stack.Equals(AppResource.AppResources.TitleTimeSheetRecord))
            {
                await Navigation.PushAsync(new Attendance.TimeSheetReport());
            }
            else if (stack.Equals(AppResource.AppResources.TitleTimeSheetEntry))
            {
                await Navigation.PushAsync(new Attendance.TimeSheetEntry());
            }
            else if (stack.Equals(AppResource.AppResources.TitleHolidayList))
            {
                await Navigation.PushAsync(new Attendance.Holidays());
            }
            else if (stack.Equals(AppResource.AppResources.TitleCheckInOut))
            {
                await Navigation.PushAsync(new Attendance.CheckInOut());
            }
            else if (stack.Equals(AppResource.AppResources.TitleCheckInOutStatus))
            {
                await Navigation.PushAsync(new Attendance.CheckInOutStatus());
            }
            //Leave
            else if (stack.Equals(AppResource.AppResources.TitleApplicationForm) || stack.Equals(AppResource.AppResources.TitleApplicationFormNew))
            {
                await Navigation.PushAsync(new Leave.ApplicationForm());
            }
            else if (stack.Equals(AppResource.AppResources.TitleStatus) || stack.Equals(AppResource.AppResources.LStatusNew))
            {
                await Navigation.PushAsync(new Leave.ApplicationStatus());
            }
            else if (stack.Equals(AppResource.AppResources.TitleApplicationApproval) || stack.Equals(AppResource.AppResources.TitleApplicationApprovalNew))
            {
                await Navigation.PushAsync(new Leave.ApplicationApproval());
            }

            //CompanyComm
            else if (stack.Equals(AppResource.AppResources.TitleEventList))
            {
                await Navigation.PushAsync(new CompanyComm.CompanyEvents());
            }
            else if (stack.Equals(AppResource.AppResources.TitleDocument))
            {
                await Navigation.PushAsync(new CompanyComm.Documents());
            }
            else if (stack.Equals(AppResource.AppResources.TitleOpinionPoll))
            {
                await Navigation.PushAsync(new CompanyComm.OpinionPoll());
            }
            else if (stack.Equals(AppResource.AppResources.TitleVacancy))
            {
                await Navigation.PushAsync(new CompanyComm.Vacancy());
            }
            else if (stack.Equals(AppResource.AppResources.TitleNewsLetter))
            {
                await Navigation.PushAsync(new CompanyComm.NewsLetter());
            }

            //Miscellaneous
            else if (stack.Equals(AppResource.AppResources.TitleSuggestionBox))
            {
                await Navigation.PushAsync(new Miscellaneous.Suggestions());
            }
            else if (stack.Equals(AppResource.AppResources.TitleAwardMemo))
            {
                await Navigation.PushAsync(new Miscellaneous.AwardMemo());
            }
            else if (stack.Equals(AppResource.AppResources.TitleNotification))
            {
                await Navigation.PushAsync(new Notification.NotificationPage());
            }

        }
        
        /// <summary>
        /// Back replaces the app's main page with a new MenuMaster instead of popping the
        /// navigation stack. Returning true tells Xamarin.Forms the press is handled, so the
        /// platform does not also go back.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false,"");
            return true;
        }
    }
}
