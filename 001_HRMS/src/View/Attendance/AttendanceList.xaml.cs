/*
 * Shows one employee's daily attendance for a chosen month and year, loading it from a web service
 * when a connection is available and from a local repository otherwise. The constructor fills the
 * month and year pickers, with years running from the current year back to the joining year.
 * OnAppearing loads data the first time, and picker changes or pull-to-refresh reload it. The
 * online path turns each server row into a display row with alternating backgrounds, placeholder
 * defaults and a remark colour, saves every row to the repository, then binds the list. The
 * offline path reads those saved rows back and colours them again using a case-insensitive match.
 * A toolbar star adds or removes this page in a favourites repository, keyed by page title and
 * employee id.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using HRMS.View.Attendance;
using HRMS.CommonClass;

using LstAttendanceDtlDA = HRMS.ServiceClasses.ServiceClasses.LstAttendanceDtlDA;
using RootObject_AttendanceTable = HRMS.ServiceClasses.ServiceClasses.RootObject_AttendanceTable;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendanceList : ContentPage
    {
        #region Attributes
        /// <summary>
        /// Captured once, when the page is built. It is sent as EmpCd in the service query, stamped
        /// on every saved row, and used as the lookup key when reading rows back offline.
        /// </summary>
        private string _empCode = App.MyEmployeeId;

        /// <summary>
        /// Holds the favourites repository StatusMessage after CheckFavorite runs. SetFavoriteImage
        /// treats exactly "1" as already a favourite, and any other value shows the plain icon.
        /// </summary>
        private string isExists = ""; //0=No;1=Yes
        /// <summary>
        /// Receives the repository StatusMessage after each add or remove call.
        /// </summary>
        private string favoriteStatus = "";

        /// <summary>
        /// Today with the time stripped, via a format-and-parse round trip. Attendance dates parse
        /// to midnight, so if it is mid-afternoon, a row for today gives dt &gt; currDate as false
        /// and still counts as a past day.
        /// </summary>
        private DateTime currDate = DateTime.ParseExact(DateTime.Now.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

        /// <summary>
        /// Month as a 1-based string, for example "3" for March. Both fields are refreshed from the
        /// pickers at the start of every load.
        /// </summary>
        string MonthSelectedValue;
        /// <summary>
        /// Holds the year text shown in the picker, used unchanged in the query string and the
        /// repository lookup.
        /// </summary>
        string YearSelectedValue;
        /// <summary>
        /// Supplies the default month and year selection and the newest year in the year list.
        /// </summary>
        DateTime StartDate = DateTime.Now;
        /// <summary>
        /// Joining date parsed from App.Join_Dt, whose year is the oldest entry in the year picker.
        /// If Join_Dt is null, d keeps its default value with year 1, so the year list runs from
        /// the current year all the way down to 1.
        /// </summary>
        private DateTime d;
        /// <summary>
        /// Maps year text to year number, filled newest year first. Only the keys are used, to fill
        /// the year picker.
        /// </summary>
        Dictionary<string, int> Years = new Dictionary<string, int>();

        // Use to determine the number of total months
        Dictionary<string, int> Months = new Dictionary<string, int>()
            {
              {"January", 1}, {"February", 2}, {"March", 3}, {"April", 4},
              {"May", 5}, {"June", 6}, {"July", 7}, {"August", 8},
              {"September", 9}, {"October", 10}, {"November", 11}, {"December", 12}
            };

        /// <summary>
        /// Rows built by CallWebService and bound to the list. Pull-to-refresh sets it to null
        /// before reloading.
        /// </summary>
        List<LstAttendanceDtlDA> ListObjAttendanceTblList;
        /// <summary>
        /// Rows read back from the attendance repository by GetDataFromLocalDB.
        /// </summary>
        List<AttendanceDetailList> ObjLstAttendanceDtl;
        /// <summary>
        /// Stays 0 until an online load in OnAppearing has finished. Offline loads leave it at 0,
        /// so the next appearance tries the web service again.
        /// </summary>
        int flag;

        /// <summary>
        /// One text colour per remark category. Both loaders apply these through Color.FromHex, so
        /// changing one here changes it both online and offline.
        /// </summary>
        const string fullDayLightGreenHex = "#00B050";
        const string halfDayBlueHex = "#0032CA";
        const string absentRedHex = "#FE0000";
        const string holidayGreyHex = "#4D8597";
        const string weekOffPinkHex = "#A733A0";
        const string onLeaveOrangeHex = "#FF5F31";
        const string onDutyGreenHex = "#556B2F";


        /// <summary>
        /// Remark texts matched against the server's Remark field: exactly in CallWebService, and
        /// lower-cased in GetDataFromLocalDB.
        /// </summary>
        string strFullDay = "Full Day Present";
        string strOnLeave = "Full Day Leave";
        string strOD = "OD Full Day Present";
        string strAbsent = "Absent";
        string strFirstHalfPresent = "First Half Present";
        /// <summary>
        /// The double space is part of the match text, so an online remark only falls in the
        /// half-day group if the server's text has it too.
        /// </summary>
        string strSecondHalfPresent = "Second Half  Present";
        string strFirstHalfAbsent = "First Half Absent";
        string strSecondHalfAbsent = "Second Half Absent";
        string strHalfDayWeekOff = "Half Day Weekly Off";
        string strHalfDayWeekOffSun = "Half Day Weekly Off : Sunday";
        string strHalfDayWeekOffMon = "Half Day Weekly Off: Monday";
        string strHalfDayWeekOffTue = "Half Day Weekly Off: Tuesday";
        string strHalfDayWeekOffWed = "Half Day Weekly Off: Wednesday";
        string strHalfDayWeekOffThur = "Half Day Weekly Off: Thursday";
        string strHalfDayWeekOffFri = "Half Day Weekly Off: Friday";
        string strHalfDayWeekOffSat = "Half Day Weekly Off: Saturday";
        /// <summary>
        /// Matched with Contains rather than Equals, so any remark that includes this text,
        /// trailing period and all, is treated as a paid holiday.
        /// </summary>
        string strHoliday = "Paid Holiday.";
        string strHolidays = "Holiday";
        string strWeekOff = "Weekly Off";
        string strWeekOffSun = "Weekly Off : Sunday";
        string strWeekOffMon = "Weekly Off : Monday";
        string strWeekOffTue = "Weekly Off : Tuesday";
        string strWeekOffWed = "Weekly Off : Wednesday";
        string strWeekOffThur = "Weekly Off : Thursday";
        string strWeekOffFri = "Weekly Off : Friday";
        string strWeekOffSat = "Weekly Off : Saturday";
        /// <summary>
        /// Tested in the week-off branch, which comes before the holiday branch. This remark
        /// therefore shows as "Weekly Off", even though it also contains strHoliday.
        /// </summary>
        string strWeekOffHolidaySun = "Weekly Off : Sunday Paid Holiday.";
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up the picker controls from the markup, the favourite toolbar icon and the join
        /// date, then fills the pickers. No data is loaded until OnAppearing.
        /// </summary>
        public AttendanceList()
        {
            // Must run first, since pickers() and the activity and list handlers all use controls
            // declared in the markup.
            InitializeComponent();

            GC.Collect();
            // to set Back Button Title front all Pages from here
            NavigationPage.SetBackButtonTitle(this, "");
            // Reads the favourite state and adds the toolbar star before the page is shown.
            AddFavoriteImage();

            // Starting at 0 makes the first OnAppearing load the data.
            flag = 0;

            // App.Join_Dt must be in dd/MM/yyyy form. ParseExact throws FormatException otherwise,
            // and nothing in the constructor catches it.
            if (App.Join_Dt != null)
            {
                d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }

            // Runs after d is set, because the year loop stops at d.Year. The initial
            // SelectedIndex values are set before OnAppearing attaches the change handlers, so
            // choosing the defaults does not start a load.
            pickers();

        }
        #endregion

        #region Fetch Web Data - OnAppearing
        /// <summary>
        /// Creates the attendance repository, loads data once, and then wires the selection and
        /// picker handlers.
        /// </summary>
        protected async override void OnAppearing()
        {
            // Replaces the shared static repository on every appearance. Both loaders read it from
            // MenuMaster, so it has to exist before either of them runs.
            MenuMaster.MenuMaster.repoAttendanceDetails = new AttendanceDetailsRepository(App._dbpath);

            base.OnAppearing();

            // Loads on the first appearance only. Coming back from the details page keeps the
            // current list, since flag is 1 after an online load.
            if (flag == 0)
            {

                if (App.CheckInternetConnection())
                {
                    // The indicator is switched off again after the await. CallWebService catches
                    // its own exceptions, so it always returns to this point.
                    actIndicator2.IsRunning = true;
                    await CallWebService();
                    actIndicator2.IsRunning = false;
                    flag = 1;
                }
                else
                {
                    GetDataFromLocalDB();
                }
            }

            // Clearing SelectedItem stops a tapped row from staying highlighted. Tap navigation is
            // handled separately, in ListAttendanceTable_ItemTapped.
            ListAttendanceTable.ItemSelected += (sender, e) =>
            {
                var list = (ListView)sender;
                list.SelectedItem = null;
            };

            // Attached after the first load, so that load is not repeated by a picker event.
            // OnDisappearing detaches them, which keeps each handler attached only once across
            // repeated appearances.
            MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
            YearPicker.SelectedIndexChanged += YearPicker_SelectedIndexChanged;
        }
        #endregion

        /// <summary>
        /// Unhooks the picker handlers that OnAppearing attaches again on each appearance.
        /// </summary>
        protected override void OnDisappearing()
        {

            MonthPicker.SelectedIndexChanged -= MonthPicker_SelectedIndexChanged;
            YearPicker.SelectedIndexChanged -= YearPicker_SelectedIndexChanged;
        }

        #region Set Pickers - While Creating
        /// <summary>
        /// Fills both pickers and selects the current month and year. Any exception is only logged,
        /// which can leave the pickers partly filled.
        /// </summary>
        void pickers()
        {
            try
            {
                // This will set the picker to the current month and Year

                for (Int32 i = StartDate.Year; i >= d.Year; i--)
                {
                    // For a current year Y and a joining year J, this adds Y, Y-1, …, J, newest
                    // first. If J is later than Y, nothing is added.
                    Years.Add(i.ToString(), i);
                }

                // The loaders use picker index plus one as the month number, so the items must be
                // added in January-to-December order.
                foreach (var M in Months.Keys)
                {
                    MonthPicker.Items.Add(M);
                }
                foreach (var Y in Years.Keys)
                {
                    YearPicker.Items.Add(Y);

                }

                // The month is 1-based and the index 0-based, so for March the index is 2.
                MonthPicker.SelectedIndex = StartDate.Month - 1;
                // The current year is the first item, giving index 0. If the year list is empty,
                // IndexOf returns -1 and no year is selected.
                YearPicker.SelectedIndex = YearPicker.Items.IndexOf(StartDate.Year.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region Pickers Month And Year Selected Index Changed Event
        /// <summary>
        /// Reloads for the newly chosen year, online or from the repository. Unlike OnAppearing, it
        /// does not change flag.
        /// </summary>
        async void YearPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await CallWebService();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    GetDataFromLocalDB();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same reload as the year handler, triggered by a change of month.
        /// </summary>
        async void MonthPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await CallWebService();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    GetDataFromLocalDB();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region WebAPI Methods
        /// <summary>
        /// Fetches the selected month from the service and builds the display rows. Each row is
        /// saved to the repository, which is what later feeds the offline view. Every exception is
        /// logged and swallowed here.
        /// </summary>
        async System.Threading.Tasks.Task CallWebService()
        {
            try
            {
                // The pickers are read after this one-second wait, so the values used are those
                // selected when the wait ends.
                await System.Threading.Tasks.Task.Delay(1000);

                MonthSelectedValue = (MonthPicker.SelectedIndex + 1).ToString();
                // Throws when SelectedIndex is -1. The exception is caught below, and then nothing
                // is requested.
                YearSelectedValue = YearPicker.Items[YearPicker.SelectedIndex];

                // The query text is appended directly to ServiceURL.GetAttendanceTableList. For
                // March this gives …Month=3&Year=<year>&EmpCd=<code>.
                RootObject_AttendanceTable rootObject_AttendanceTable = await GetResponseFromWebService.GetResponse<RootObject_AttendanceTable>
                    (ServiceURL.GetAttendanceTableList + "Month=" + MonthSelectedValue + "&Year=" + YearSelectedValue + "&EmpCd=" + _empCode);

                // A null response shows a server error alert. A response with Flag false shows the
                // no-records panel instead.
                if (rootObject_AttendanceTable != null)
                {
                    if (rootObject_AttendanceTable.Flag)
                    {
                        // Brings the list back if an earlier load had swapped it for the empty
                        // panel.
                        if (stkForNoRecordFound.IsVisible == true)
                        {
                            stkForNoRecordFound.IsVisible = false;
                            ListAttendanceTable.IsVisible = true;
                        }

                        ListObjAttendanceTblList = new List<LstAttendanceDtlDA>();

                        for (int i = 0; i < rootObject_AttendanceTable.lstAttendanceDtl.Count; i++)
                        {
                            var attendanceTable = new LstAttendanceDtlDA();

                            // Alternates row backgrounds: even indexes get the first colour and
                            // odd indexes the second.
                            if (i % 2 == 0)
                            {
                                attendanceTable.bgColorForStack = Color.FromHex("#ffe8e8");
                            }
                            else
                            {
                                attendanceTable.bgColorForStack = Color.FromHex("#dddddd");
                            }

                            // Month, year and EmpCd are stamped on each row so the repository's
                            // GetData can find it again by those three keys.
                            attendanceTable.AttendanceDt = rootObject_AttendanceTable.lstAttendanceDtl[i].AttendanceDt;
                            attendanceTable.EmpCd = _empCode;
                            attendanceTable.month = Convert.ToString(MonthSelectedValue);
                            attendanceTable.year = Convert.ToString(YearSelectedValue);
                            attendanceTable.EarlyDeparture = rootObject_AttendanceTable.lstAttendanceDtl[i].EarlyDeparture;
                            // An empty or missing time shows the LTimeZero resource text. The same
                            // default is used for OutTime and WorkingHrs below.
                            if (rootObject_AttendanceTable.lstAttendanceDtl[i].InTime == "" || rootObject_AttendanceTable.lstAttendanceDtl[i].InTime == null)
                            {
                                attendanceTable.InTime = AppResource.AppResources.LTimeZero;
                            }
                            else
                            {
                                attendanceTable.InTime = rootObject_AttendanceTable.lstAttendanceDtl[i].InTime;
                            }

                            attendanceTable.LateArrival = rootObject_AttendanceTable.lstAttendanceDtl[i].LateArrival;

                            if (rootObject_AttendanceTable.lstAttendanceDtl[i].OutTime == "" || rootObject_AttendanceTable.lstAttendanceDtl[i].OutTime == null)
                            {
                                attendanceTable.OutTime = AppResource.AppResources.LTimeZero;
                            }
                            else
                            {
                                attendanceTable.OutTime = rootObject_AttendanceTable.lstAttendanceDtl[i].OutTime;
                            }

                            attendanceTable.OverTime = rootObject_AttendanceTable.lstAttendanceDtl[i].OverTime;
                            // An empty or missing Reason is shown as "--", and so is Shift below.
                            if (rootObject_AttendanceTable.lstAttendanceDtl[i].Reason == "" || rootObject_AttendanceTable.lstAttendanceDtl[i].Reason == null)
                            {

                                attendanceTable.Reason = "--";
                            }
                            else
                            {
                                attendanceTable.Reason = rootObject_AttendanceTable.lstAttendanceDtl[i].Reason;
                            }

                            // The first matching branch sets both the remark text and its colour.
                            // Remark is used without a null check, so a null Remark throws. The
                            // outer catch then stops the load, with earlier rows already saved but
                            // the list not rebound.
                            if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strFullDay))
                            {
                                attendanceTable.Remark = rootObject_AttendanceTable.lstAttendanceDtl[i].Remark;
                                attendanceTable.RemarkColor = Color.FromHex(fullDayLightGreenHex);
                            }
                            else if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strAbsent))
                            {
                                // Throws unless AttendanceDt is dd/MM/yyyy. An absent day later
                                // than today is shown grey as "No Attendance Found"; today or any
                                // earlier day stays red "Absent".
                                var dt = DateTime.ParseExact(rootObject_AttendanceTable.lstAttendanceDtl[i].AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                                if(dt > currDate)
                                {
                                    var noAttendance = "No Attendance Found";
                                    attendanceTable.Remark = noAttendance;
                                    attendanceTable.RemarkColor = Color.FromHex("#BBBBBB");
                                }
                                else
                                {
                                    attendanceTable.Remark = rootObject_AttendanceTable.lstAttendanceDtl[i].Remark;
                                    attendanceTable.RemarkColor = Color.FromHex(absentRedHex);
                                }
                                

                            }
                            else if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strOnLeave))
                            {
                                attendanceTable.Remark = rootObject_AttendanceTable.lstAttendanceDtl[i].Remark;
                                attendanceTable.RemarkColor = Color.FromHex(onLeaveOrangeHex);
                            }
                            else if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOff) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffMon) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffTue) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffWed) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffThur) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffFri) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffSat) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffSun) ||
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strWeekOffHolidaySun))
                            {
                                // All nine week-off variants are saved as plain "Weekly Off". The
                                // offline loader only recognises that text, so this normalisation
                                // has to stay in step with it.
                                string weekOff = "Weekly Off";
                                attendanceTable.Remark = weekOff;
                                attendanceTable.RemarkColor = Color.FromHex(weekOffPinkHex);
                            }
                            else if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Contains(strHoliday)
                                || rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHolidays))
                            {
                                // Saved as "Paid Holiday", the exact text GetDataFromLocalDB
                                // compares against.
                                string paidHoliday = "Paid Holiday";
                                attendanceTable.Remark = paidHoliday;
                                attendanceTable.RemarkColor = Color.FromHex(holidayGreyHex);
                            }
                            else if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strFirstHalfAbsent) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strSecondHalfAbsent) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strFirstHalfPresent) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strSecondHalfPresent) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOff) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffMon) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffTue) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffWed) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffThur) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffFri) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffSat) ||
                                    rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffSun)
                                    )
                            {
                                // Half-day remarks keep the server's wording and are shown in
                                // blue.
                                attendanceTable.Remark = rootObject_AttendanceTable.lstAttendanceDtl[i].Remark;
                                attendanceTable.RemarkColor = Color.FromHex(halfDayBlueHex);
                            }
                            else if (rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Equals(strOD) || 
                                     rootObject_AttendanceTable.lstAttendanceDtl[i].Remark.Contains("OD"))
                            {
                                // The Contains check already covers strOD. Any remark with "OD"
                                // anywhere that reached this point, matched case-sensitively, gets
                                // the on-duty colour.
                                attendanceTable.Remark = rootObject_AttendanceTable.lstAttendanceDtl[i].Remark;
                                attendanceTable.RemarkColor = Color.FromHex(onDutyGreenHex);
                            }

                            else
                            {
                                // Any remark not recognised above is shown in the absent colour.
                                attendanceTable.Remark = rootObject_AttendanceTable.lstAttendanceDtl[i].Remark;
                                attendanceTable.RemarkColor = Color.FromHex(absentRedHex);
                            }

                            if (rootObject_AttendanceTable.lstAttendanceDtl[i].Shift == "" || rootObject_AttendanceTable.lstAttendanceDtl[i].Shift == null)
                            {
                                attendanceTable.Shift = "--";
                            }
                            else
                            {
                                attendanceTable.Shift = rootObject_AttendanceTable.lstAttendanceDtl[i].Shift;
                            }

                            if (rootObject_AttendanceTable.lstAttendanceDtl[i].WorkingHrs == "" || rootObject_AttendanceTable.lstAttendanceDtl[i].WorkingHrs == null)
                            {
                                attendanceTable.WorkingHrs = AppResource.AppResources.LTimeZero;
                            }
                            else
                            {
                                attendanceTable.WorkingHrs = rootObject_AttendanceTable.lstAttendanceDtl[i].WorkingHrs;
                            }

                            // Image height and width are 4 percent of the device's height and
                            // width.
                            attendanceTable.ImageHeight = App.DeviceHeight * 4 / 100;
                            attendanceTable.ImageWidth = App.DeviceWidth * 4 / 100;

                            ListObjAttendanceTblList.Add(attendanceTable);

                            // Runs inside the loop, so the rows are saved one at a time as they
                            // are built, before the list is bound.
                            MenuMaster.MenuMaster.repoAttendanceDetails.Save(attendanceTable);
                        }

                        // Clearing ItemsSource first makes the ListView drop its old rows before
                        // it binds the new list.
                        ListAttendanceTable.ItemsSource = null;
                        ListAttendanceTable.ItemsSource = ListObjAttendanceTblList;
                        // Scrolls back to the top. If Flag is true but the list is empty, indexing
                        // [0] throws, which is caught below after the empty list has been bound.
                        ListAttendanceTable.ScrollTo(ListObjAttendanceTblList[0], ScrollToPosition.Start, true);
                    }
                    else
                    {
                        stkForNoRecordFound.IsVisible = true;
                        ListAttendanceTable.IsVisible = false;
                    }
                }
                else
                {
                    // Reached only when the call returned null.
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged only. Callers still switch their activity indicator off,
                // because the exception never leaves this method.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region GetData from SQLite DB
        /// <summary>
        /// Offline counterpart of CallWebService. It reads the rows saved for the selected month,
        /// year and employee and colours them from their stored remark. Background, image size,
        /// late arrival, early departure and overtime are not set on these rows.
        /// </summary>
        void GetDataFromLocalDB()
        {
            try
            {
                MonthSelectedValue = (MonthPicker.SelectedIndex + 1).ToString();
                YearSelectedValue = YearPicker.Items[YearPicker.SelectedIndex];

                ObjLstAttendanceDtl = new List<AttendanceDetailList>();

                // The list assigned on the previous line is replaced by whatever the repository
                // returns.
                ObjLstAttendanceDtl = MenuMaster.MenuMaster.repoAttendanceDetails.GetData(MonthSelectedValue, YearSelectedValue, _empCode);

                // A null result leaves the list and panels as they were.
                if (ObjLstAttendanceDtl != null)
                {
                    if (ObjLstAttendanceDtl.Count > 0)
                    {
                        stkForNoRecordFound.IsVisible = false;
                        ListAttendanceTable.IsVisible = true;

                        var attendanceTableLocal = new List<LstAttendanceDtlDA>();

                        for (int i = 0; i < ObjLstAttendanceDtl.Count; i++)
                        {
                            attendanceTableLocal.Add(new LstAttendanceDtlDA
                            {
                                AttendanceDt = ObjLstAttendanceDtl[i].AttendanceDt,
                                Remark = ObjLstAttendanceDtl[i].Remark,
                                InTime = ObjLstAttendanceDtl[i].InTime,
                                OutTime =ObjLstAttendanceDtl[i].OutTime,
                                WorkingHrs = ObjLstAttendanceDtl[i].WorkingHrs,
                                Shift = ObjLstAttendanceDtl[i].Shift,
                                Reason = ObjLstAttendanceDtl[i].Reason,
                            });

                            // Collapses double spaces in the stored remark before matching. The
                            // row copied above keeps the original text for display.
                            ObjLstAttendanceDtl[i].Remark = ObjLstAttendanceDtl[i].Remark.Replace("  ", " ");

                            // Both sides are lower-cased, so differences in letter case do not
                            // affect the match.
                            if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strFullDay.ToLower()))
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(fullDayLightGreenHex);
                            }
                            else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strAbsent.ToLower()) || 
                                     ObjLstAttendanceDtl[i].Remark.Trim().ToLower().Equals("No Attendance Found".ToLower()))
                            {

                                // "No Attendance Found" rows were saved by CallWebService for
                                // future absent days, so the same future-or-past test gives them
                                // grey again. Past or current days get red.
                                var dt = DateTime.ParseExact(ObjLstAttendanceDtl[i].AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                                if (dt > currDate)
                                {
                                    attendanceTableLocal[i].RemarkColor = Color.FromHex("#BBBBBB");
                                }
                                else
                                {
                                    attendanceTableLocal[i].RemarkColor = Color.FromHex(absentRedHex);
                                }
                            }
                            else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strOnLeave.ToLower()))
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(onLeaveOrangeHex);
                            }
                            else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals("Weekly Off".ToLower()))
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(weekOffPinkHex);
                            }
                            else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals("Paid Holiday".ToLower()))
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(holidayGreyHex);
                            }
                            else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strFirstHalfAbsent.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strSecondHalfAbsent.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strFirstHalfPresent.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strSecondHalfPresent.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOff.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffMon.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffTue.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffWed.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffThur.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffFri.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffSat.ToLower()) ||
                                   ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffSun.ToLower()))
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(halfDayBlueHex);
                            }
                            else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strOD.ToLower()) || 
                                     ObjLstAttendanceDtl[i].Remark.Contains("OD"))
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(onDutyGreenHex);
                            }
                            else
                            {
                                attendanceTableLocal[i].RemarkColor = Color.FromHex(absentRedHex);
                            }
                        }

                        ListAttendanceTable.ItemsSource = null;
                        // No scroll to the top happens here, unlike the online path.
                        ListAttendanceTable.ItemsSource = attendanceTableLocal;
                    }
                    else
                    {
                        stkForNoRecordFound.IsVisible = true;
                        ListAttendanceTable.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a date not in dd/MM/yyyy, is logged and the list stays as
                // it was.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region ListAttendanceTable - Item Tapped, PullToRefreshEnabled
        // Item Tapped (Redirection to their own page)
        void ListAttendanceTable_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Checks the top of the navigation stack first, so a fast second tap does not push a
            // second details page on top of one already shown.
            var navStack = Navigation.NavigationStack;
            if (navStack[navStack.Count - 1].GetType() != typeof(AttendanceDetails))
            {
                // The row tapped: the ItemSelected handler has already cleared SelectedItem.
                var result = e.Item as LstAttendanceDtlDA;

                // The cast gives null if the tapped item is not an attendance row, and then
                // nothing is pushed.
                if (result != null)
                {
                    //[Android] Disallow adding a Page multiple times to the navigation stack
                    Navigation.PushAsync(new AttendanceDetails(result));
                }
            }
        }

        //PullToRefreshEnabled
        async void ListAttendanceTable_Refreshing(object sender, EventArgs e)
        {
            try
            {
                // Disabled during the reload so another pull cannot start a second load, and
                // enabled again at the end.
                ListAttendanceTable.IsPullToRefreshEnabled = false;

                // CallWebService builds a new list only when the response Flag is true, so this
                // stays null after an empty or failed fetch.
                ListObjAttendanceTblList = null;

                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await CallWebService();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    // When offline, a toast explains that saved data is shown instead.
                    HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                    GetDataFromLocalDB();
                }

                // Stops the refresh spinner. Both loaders catch their own errors, so this line is
                // reached after either of them.
                ListAttendanceTable.IsRefreshing = false;
                ListAttendanceTable.IsPullToRefreshEnabled = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region Back Button Pressed
         
        /// <summary>
        /// Back does not pop this page. It replaces the application's main page with a new
        /// MenuMaster, and returning true marks the press as handled.
        /// </summary>
        protected override bool  OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
        #endregion

        #region Add Favorites Image
        /// <summary>
        /// Reads the stored favourite state, adds the star toolbar item and wires its toggle.
        /// CheckFavorite has to run before SetFavoriteImage, which reads isExists.
        /// </summary>
        void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();

            ToolbarItem tbi = null;

            // The constructor's action does nothing; clicks are handled by the Clicked handler
            // attached below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
            });

            ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // The icon name itself holds the toggle state: the normal icon means not yet a
                // favourite, so a click adds it.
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
        #region Set Favorite Image
        /// <summary>
        /// Chooses the hover icon only when isExists is exactly "1".
        /// </summary>
        void SetFavoriteImage(ToolbarItem tbi)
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
        #endregion
        #region Set Favorite
        public void SetFavorite()
        {
            // The last page on the navigation stack is stored as text with the title. If the stack
            // is empty, t is null and calling ToString throws.
            var t = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, t.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            // Removes the favourite by title and employee id. The outcome is read back from
            // StatusMessage, not from a return value.
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The result comes back through the repository's StatusMessage, which AddFavoriteImage
            // then compares with "1".
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion

        #endregion
    }
}
