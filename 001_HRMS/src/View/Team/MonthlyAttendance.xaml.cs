/*
 * Shows one month of attendance rows for the current employee (App.MyEmployeeId) or a chosen team
 * member, picked through month, year and member pickers. The constructor fills the years from the
 * joining year up to now and selects the current month and year. It also starts the team-member
 * request. The picker handlers are attached only in OnAppearing, so the constructor's own
 * selections load nothing. Online, CallWebService fetches the month, maps each server remark to a
 * display text and colour, and saves every row to the shared attendance repository; offline,
 * GetDataFromLocalDB reads those saved rows back for the same month, year and member and recolours
 * them from the saved remark text. A toolbar icon toggles this page in the favorites repository.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.CommonClass;
using System.Collections.Generic;
using HRMS.ServiceClasses;
using System.Linq;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Team
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MonthlyAttendance : ContentPage
	{
		
		#region Variables
		/// <summary>
		/// Employee code captured when the page is built; used whenever no member is selected in
		/// the member picker.
		/// </summary>
		string _empCode = App.MyEmployeeId;
		/// <summary>
		/// Today at midnight: formatting and re-parsing with the same pattern drops the time of
		/// day, so a row dated today is not later than this and counts as past.
		/// </summary>
		DateTime currDate = DateTime.ParseExact(DateTime.Now.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
		/// <summary>
		/// Current moment; its month and year become the pickers' initial selection, and its year
		/// is the newest year offered.
		/// </summary>
		DateTime StartDate = System.DateTime.Now;
		/// <summary>
		/// Joining date from App.Join_Dt, read as day/month/year; its year is the oldest year
		/// offered in the year picker.
		/// </summary>
		DateTime d;
		/// <summary>
		/// Year text to year number, filled by pickers(); the picker shows the keys.
		/// </summary>
		Dictionary<string, int> Years = new Dictionary<string, int>();
		/// <summary>
		/// Month names shown in the month picker; picker index i stands for month i + 1, so the
		/// names must stay in calendar order.
		/// </summary>
		Dictionary<string, int> Months = new Dictionary<string, int>()
		{
			{"January",1 },{"February",2 }, {"March",3 }, {"April",4 },{"May",5 }, { "June",6 }, { "July",7 },
			{"August",8 }, { "September",9 }, { "October",10 }, { "November",11 }, { "December", 12 }
		};


		/// <summary>
		/// isExists holds the favorites repository's StatusMessage after CheckFavorite, where "1"
		/// means this page is already a favorite.
		/// </summary>
		string MonthSelectedValue, YearSelectedValue, isExists = "",favoriteStatus="";
		/// <summary>
		/// Rows built by the last web load; set to null when a pull-to-refresh starts.
		/// </summary>
		List<LstAttendanceDtlDA> ListObjAttendanceTblList;
		/// <summary>
		/// Rows read from the local cache by GetDataFromLocalDB.
		/// </summary>
		List<HRMS.TableAttributes.AttendanceDetailList> ObjLstAttendanceDtl;
		int flag;



		/// <summary>
		/// Remark texts the server may send. The web path compares them with exact, case-sensitive
		/// Equals, so spacing and punctuation must match the server text; the local path compares
		/// them lower-cased.
		/// </summary>
		string
			strFullDay = "Full Day Present",
				strOnLeave = "Full Day Leave",
				strOD = "OD Full Day Present",
				strAbsent = "Absent",
				strFirstHalfPresent = "First Half Present",
				strSecondHalfPresent = "Second Half  Present",
				strFirstHalfAbsent = "First Half Absent",
				strSecondHalfAbsent = "Second Half Absent",
				strHalfDayWeekOff = "Half Day Weekly Off",
				strHalfDayWeekOffSun = "Half Day Weekly Off : Sunday",
				strHalfDayWeekOffMon = "Half Day Weekly Off: Monday",
				strHalfDayWeekOffTue = "Half Day Weekly Off: Tuesday",
				strHalfDayWeekOffWed = "Half Day Weekly Off: Wednesday",
				strHalfDayWeekOffThur = "Half Day Weekly Off: Thursday",
				strHalfDayWeekOffFri = "Half Day Weekly Off: Friday",
				strHalfDayWeekOffSat = "Half Day Weekly Off: Saturday",
				strHoliday = "Paid Holiday.",
				strHolidays = "Holiday",
				strWeekOff = "Weekly Off",
				strWeekOffSun = "Weekly Off : Sunday",
				strWeekOffMon = "Weekly Off : Monday",
				strWeekOffTue = "Weekly Off : Tuesday",
				strWeekOffWed = "Weekly Off : Wednesday",
				strWeekOffThur = "Weekly Off : Thursday",
				strWeekOffFri = "Weekly Off : Friday",
				strWeekOffSat = "Weekly Off : Saturday",

				strWeekOffHolidaySun = "Weekly Off : Sunday Paid Holiday.";

		#endregion

		/// <summary>
		/// Remark colours, one per category; weekly offs, holidays, half days and on-duty days each
		/// share one colour across all their variants.
		/// </summary>
		const string fullDayLightGreenHex = "#00B050";
		const string halfDayBlueHex = "#0032CA";
		const string absentRedHex = "#FE0000";
		const string holidayGreyHex = "#4D8597";
		const string weekOffPinkHex = "#A733A0";
		const string onLeaveOrangeHex = "#FF5F31";
		const string onDutyGreenHex = "#556B2F";
		/// <summary>
		/// Order matters: InitializeComponent runs before the favorite icon reads Title and before
		/// pickers() fills the controls. The member request is started but not awaited, so the
		/// constructor returns before members arrive.
		/// </summary>
		public MonthlyAttendance()
		{
			InitializeComponent();
			GC.Collect();
			NavigationPage.SetBackButtonTitle(this, "");
			AddFavoriteImage();
			flag = 0;
			if (App.Join_Dt != null)
			{
				d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

			}
			pickers();
			CallGetServiceForGetMembers();
		}

		#region Methods

		/// <summary>
		/// Creates the attendance repository on the shared MenuMaster field that CallWebService
		/// saves to and GetDataFromLocalDB reads, then attaches the picker handlers; because this
		/// runs after the constructor chose month and year, those first selections trigger no load.
		/// </summary>
		protected async override void OnAppearing()
		{
			HRMS.View.MenuMaster.MenuMaster.repoAttendanceDetails = new HRMS.TableRepository.AttendanceDetailsRepository(App._dbpath);

			base.OnAppearing();

			// Clears the selection at once so a tapped row is not left highlighted; ItemTapped
			// still receives the row.
			ListAttendanceTable.ItemSelected += (sender, e) =>
			{((ListView)sender).SelectedItem = null; };
			MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
			YearPicker.SelectedIndexChanged += YearPicker_SelectedIndexChanged;

		}

		/// <summary>
		/// Detaches the picker handlers so selection changes made while the page is hidden start no
		/// load; OnAppearing attaches them again.
		/// </summary>
		protected override void OnDisappearing()
		{
			MonthPicker.SelectedIndexChanged -= MonthPicker_SelectedIndexChanged;
			YearPicker.SelectedIndexChanged -= YearPicker_SelectedIndexChanged;
		}

		/// <summary>
		/// Fills the year picker newest first: with current year Y and joining year Y-2, the loop
		/// adds Y, Y-1, Y-2.
		/// </summary>
		void pickers()
		{
			try
			{
				for (int i = StartDate.Year; i >= d.Year; i--)
				{
					Years.Add(i.ToString(), i);
				}

				foreach (var item in Months.Keys)
				{
					MonthPicker.Items.Add(item);
				}
				foreach (var item in Years.Keys)
				{
					YearPicker.Items.Add(item);
				}
				// Month index is month minus one, e.g. month 3 selects index 2, "March".
				MonthPicker.SelectedIndex = StartDate.Month - 1;
				// Selects the current year's entry by its text.
				YearPicker.SelectedIndex = YearPicker.Items.IndexOf(StartDate.Year.ToString());
			}
			catch (Exception e) { Console.WriteLine(e.Message); }
		}

		/// <summary>
		/// Year change: reloads from the server when online, otherwise from the cache; the activity
		/// indicator runs only around the server call.
		/// </summary>
		private async void YearPicker_SelectedIndexChanged(object sender, EventArgs e)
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
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}

		/// <summary>
		/// Same flow as the year handler, for a month change.
		/// </summary>
		private async void MonthPicker_SelectedIndexChanged(object sender, EventArgs e)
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
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}


		/// <summary>
		/// Loads the team of App.MyEmployeeId into the member picker, copying only each member's
		/// name and code. A false Flag leaves the picker visible but empty; a null response shows
		/// the server-error alert.
		/// </summary>
		async Task CallGetServiceForGetMembers()
		{
			try
			{
				var ObjTeammembers = await GetResponseFromWebService.GetResponse<RootObjectMembers>(ServiceURL.GetTeamMembers + "EmpCd=" + App.MyEmployeeId);
				if (ObjTeammembers != null)
				{

					List<TmInfoList> lstTMinfoList = new List<TmInfoList>();
					if (ObjTeammembers.Flag)
					{
						for (int j = 0; j < ObjTeammembers.TmInfoList.Count; j++)
						{
							TmInfoList itmInfolist = new TmInfoList
							{
								EmpName = ObjTeammembers.TmInfoList[j].EmpName,
								EmpCode = ObjTeammembers.TmInfoList[j].EmpCode
							};
							lstTMinfoList.Add(itmInfolist);
						}

						MemberPicker.IsVisible = true;
						MemberPicker.ItemsSource = lstTMinfoList;

						if (lstTMinfoList != null && lstTMinfoList.Count > 0)
						{
							// Selecting the first member makes later loads use that member's code
							// instead of _empCode.
							MemberPicker.SelectedIndex = 0;

						}
					}
					else
					{
						MemberPicker.IsVisible = true;
						MemberPicker.ItemsSource = null;
						return;
					}

				}
				else
				{
					await DisplayAlert(HRMS.AppResource.AppResources.LError, HRMS.AppResource.AppResources.LServerError, HRMS.AppResource.AppResources.LOK);
				}
			}
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}

		/// <summary>
		/// Loads one month of attendance for empCode from the server, builds display rows and
		/// caches each one; month and year come from the pickers at call time.
		/// </summary>
		async Task CallWebService(String empCode = "")
		{
			try
			{
				// Waits one second before the pickers are read, so a selection changed during that
				// second is the one requested.
				await Task.Delay(1000);
				// An empty code falls back to the member shown in the member picker, else to the
				// employee code captured when the page was created.
				if (empCode == "")
				{
					empCode = (MemberPicker.SelectedItem as TmInfoList)?.EmpCode ?? _empCode;
				}
				// Picker index 0 is January, so index + 1 gives the month number sent, e.g. index
				// 11 sends Month=12.
				MonthSelectedValue = (MonthPicker.SelectedIndex + 1).ToString();
				YearSelectedValue = YearPicker.Items[YearPicker.SelectedIndex];
				// The query appends Month, Year and EmpCd to the service address, e.g.
				// Month=3&Year=<year text>&EmpCd=<code>.
				var ObjTypeLst = await GetResponseFromWebService.GetResponse<RootObject_AttendanceTable>(ServiceURL.GetAttendanceTableList + "Month=" + MonthSelectedValue + "&Year=" + YearSelectedValue + "&EmpCd=" + empCode);
				
				if (ObjTypeLst != null)
				{
					if (ObjTypeLst.Flag)
					{
						// Switches views back only when the no-record panel was showing; otherwise
						// the list's visibility is left as it is.
						if (stkForNoRecordFound.IsVisible)
						{
							stkForNoRecordFound.IsVisible = false;
							ListAttendanceTable.IsVisible = true;
						}
						ListObjAttendanceTblList = new List<LstAttendanceDtlDA>();

						for (int i = 0; i < ObjTypeLst.lstAttendanceDtl.Count; i++)
						{
							LstAttendanceDtlDA itmAttList = new LstAttendanceDtlDA();

							// Alternating row shading: even indexes 0, 2, 4 get the first colour,
							// odd ones the second.
							if (i % 2 == 0)
							{
								itmAttList.bgColorForStack = Color.FromHex("#ffe8e8");
							}
							else
							{
								itmAttList.bgColorForStack = Color.FromHex("#dddddd");
							}
							itmAttList.AttendanceDt = ObjTypeLst.lstAttendanceDtl[i].AttendanceDt;
							itmAttList.EmpCd = empCode;
							itmAttList.month = Convert.ToString(MonthSelectedValue);
							itmAttList.year = Convert.ToString(YearSelectedValue);
							itmAttList.EarlyDeparture = ObjTypeLst.lstAttendanceDtl[i].EarlyDeparture;
							// Missing in/out times and working hours become the zero-time resource
							// text, and a missing reason or shift becomes "--", so neither the
							// list nor the cache holds empty values for these.
							if (ObjTypeLst.lstAttendanceDtl[i].InTime == "" || ObjTypeLst.lstAttendanceDtl[i].InTime == null)
							{
								itmAttList.InTime = HRMS.AppResource.AppResources.LTimeZero;
							}
							else
							{
								itmAttList.InTime = ObjTypeLst.lstAttendanceDtl[i].InTime;
							}
							itmAttList.LateArrival = ObjTypeLst.lstAttendanceDtl[i].LateArrival;
							if (ObjTypeLst.lstAttendanceDtl[i].OutTime == "" || ObjTypeLst.lstAttendanceDtl[i].OutTime == null)
							{
								itmAttList.OutTime = HRMS.AppResource.AppResources.LTimeZero;
							}
							else
							{
								itmAttList.OutTime = ObjTypeLst.lstAttendanceDtl[i].OutTime;
							}
							itmAttList.OverTime = ObjTypeLst.lstAttendanceDtl[i].OverTime;
							if (ObjTypeLst.lstAttendanceDtl[i].Reason == "" || ObjTypeLst.lstAttendanceDtl[i].Reason == null)
							{
								itmAttList.Reason = "--";
							}
							else
							{
								itmAttList.Reason = ObjTypeLst.lstAttendanceDtl[i].Reason;
							}
							// Remark branches are tested in order and the first match wins. For
							// example, "Weekly Off : Sunday Paid Holiday." also contains the
							// paid-holiday text but is caught by the weekly-off branch first. "OD
							// Full Day Present" does not equal the full-day text, so it reaches
							// the on-duty branch.
							if (ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strFullDay))
							{
								itmAttList.Remark = ObjTypeLst.lstAttendanceDtl[i].Remark;
								itmAttList.RemarkColor = Color.FromHex(fullDayLightGreenHex);
							}
							else if (ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strAbsent))
							{
								// An absent mark on a date after today is shown as "No Attendance
								// Found" in grey; today and earlier stay red "Absent".
								if (DateTime.ParseExact(ObjTypeLst.lstAttendanceDtl[i].AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) > currDate)
								{
									var strNotFound = "No Attendance Found";
									itmAttList.Remark = strNotFound;
									itmAttList.RemarkColor = Color.FromHex("#BBBBBB");
								}
								else
								{
									itmAttList.Remark = ObjTypeLst.lstAttendanceDtl[i].Remark;
									itmAttList.RemarkColor = Color.FromHex(absentRedHex);
								}
							}
							else if (ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strOnLeave))
							{
								itmAttList.Remark = ObjTypeLst.lstAttendanceDtl[i].Remark;
								itmAttList.RemarkColor = Color.FromHex(onLeaveOrangeHex);
							}
							else if (ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOff) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffMon)
							  || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffTue) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffWed) ||
							  ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffThur) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffFri) ||
							  ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffSat) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffSun) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strWeekOffHolidaySun))
							{
								// All weekly-off variants are stored and shown as the single text
								// "Weekly Off", which is what the local-cache path compares
								// against.
								var strWeekOff = "Weekly Off";
								itmAttList.Remark = strWeekOff;
								itmAttList.RemarkColor = Color.FromHex(weekOffPinkHex);
							}
							else if (ObjTypeLst.lstAttendanceDtl[i].Remark.Contains(strHoliday) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHolidays))
							{
								// Any remark containing "Paid Holiday." or equal to "Holiday" is
								// stored as "Paid Holiday", without the period.
								var StrHoliday = "Paid Holiday";
								itmAttList.Remark = StrHoliday;
								itmAttList.RemarkColor = Color.FromHex(holidayGreyHex);
							}
							else if (ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strFirstHalfAbsent) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strSecondHalfAbsent) ||
							ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strFirstHalfPresent) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strSecondHalfPresent) ||
							ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOff) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffMon)
							|| ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffTue) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffWed) ||
							ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffThur) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffFri) ||
							ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffSat) || ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strHalfDayWeekOffSun))
							{
								itmAttList.Remark = ObjTypeLst.lstAttendanceDtl[i].Remark;
								itmAttList.RemarkColor = Color.FromHex(halfDayBlueHex);
							}
							else if (ObjTypeLst.lstAttendanceDtl[i].Remark.Equals(strOD) || ObjTypeLst.lstAttendanceDtl[i].Remark.Contains("OD"))
							{
								itmAttList.Remark = ObjTypeLst.lstAttendanceDtl[i].Remark;
								itmAttList.RemarkColor = Color.FromHex(onDutyGreenHex);
							}
							else
							{
								// Unrecognised remarks keep their text and are coloured red like
								// absences.
								itmAttList.Remark = ObjTypeLst.lstAttendanceDtl[i].Remark;
								itmAttList.RemarkColor = Color.FromHex(absentRedHex);
							}
							if (ObjTypeLst.lstAttendanceDtl[i].Shift == "" || ObjTypeLst.lstAttendanceDtl[i].Shift == null)
							{
								itmAttList.Shift = "--";
							}
							else
							{
								itmAttList.Shift = ObjTypeLst.lstAttendanceDtl[i].Shift;
							}
							if (ObjTypeLst.lstAttendanceDtl[i].WorkingHrs == "" || ObjTypeLst.lstAttendanceDtl[i].WorkingHrs == null)
							{
								itmAttList.WorkingHrs = HRMS.AppResource.AppResources.LTimeZero;
							}
							else
							{
								itmAttList.WorkingHrs = ObjTypeLst.lstAttendanceDtl[i].WorkingHrs;
							}
							// Icon size is 4% of the device dimensions, e.g. a device height of
							// 800 gives 32.
							itmAttList.ImageHeight = App.DeviceHeight * 4 / 100;
							itmAttList.ImageWidth = App.DeviceWidth * 4 / 100;


							ListObjAttendanceTblList.Add(itmAttList);
							// Every row is saved as built, with its normalised remark and default
							// values; this cache is what GetDataFromLocalDB reads offline.
							HRMS.View.MenuMaster.MenuMaster.repoAttendanceDetails.Save(itmAttList);

						}
						// Clearing ItemsSource first makes the list rebind to the new collection.
						ListAttendanceTable.ItemsSource = null;
						ListAttendanceTable.ItemsSource = ListObjAttendanceTblList;
						// Scrolls back to the first day of the month after each load.
						ListAttendanceTable.ScrollTo(ListObjAttendanceTblList[0], ScrollToPosition.Start, true);

					}
					else
					{
						// A false Flag shows the no-record panel and hides the list.
						stkForNoRecordFound.IsVisible = true;
						ListAttendanceTable.IsVisible = false;
					}
				}
				else
				{
					await DisplayAlert(HRMS.AppResource.AppResources.LError, HRMS.AppResource.AppResources.LServerError, HRMS.AppResource.AppResources.LOK);
				}
			}
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}

		/// <summary>
		/// Rebuilds the list from cached rows for the picked month, year and member, falling back
		/// to _empCode. A null result leaves the screen unchanged; an empty one shows the no-record
		/// panel.
		/// </summary>
		void GetDataFromLocalDB()
		{
			try
			{
				MonthSelectedValue = (MonthPicker.SelectedIndex + 1).ToString();
				YearSelectedValue = YearPicker.Items[YearPicker.SelectedIndex];
				ObjLstAttendanceDtl = new List<TableAttributes.AttendanceDetailList>();
				ObjLstAttendanceDtl = HRMS.View.MenuMaster.MenuMaster.repoAttendanceDetails.GetData(MonthSelectedValue, YearSelectedValue, (MemberPicker.SelectedItem as TmInfoList)?.EmpCode ?? _empCode);
				if (ObjLstAttendanceDtl != null)
				{
					if (ObjLstAttendanceDtl.Count > 0)
					{
						stkForNoRecordFound.IsVisible = false;
						ListAttendanceTable.IsVisible = true;
						List<LstAttendanceDtlDA> AttendanceDataLocal = new List<LstAttendanceDtlDA>();
						for (int i = 0; i < ObjLstAttendanceDtl.Count; i++)
						{
							// Displayed values are copied before the remark is adjusted below, so
							// the shown text keeps its original spacing; background colour and
							// image size are not set on these rows.
							LstAttendanceDtlDA itmAttList = new LstAttendanceDtlDA
							{
								AttendanceDt = ObjLstAttendanceDtl[i].AttendanceDt,
								Remark = ObjLstAttendanceDtl[i].Remark,
								InTime = ObjLstAttendanceDtl[i].InTime,
								OutTime = ObjLstAttendanceDtl[i].OutTime,
								WorkingHrs = ObjLstAttendanceDtl[i].WorkingHrs,
								Shift = ObjLstAttendanceDtl[i].Shift,
								Reason = ObjLstAttendanceDtl[i].Reason
							};
							// Collapses double spaces in the cached remark before the colour is
							// chosen.
							ObjLstAttendanceDtl[i].Remark = ObjLstAttendanceDtl[i].Remark.Replace("  ", " ");
							// Comparisons here are case-insensitive and test the normalised texts
							// the web path saved, such as "Weekly Off", "Paid Holiday" and "No
							// Attendance Found".
							if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strFullDay.ToLower()))
							{
								itmAttList.RemarkColor = Color.FromHex(fullDayLightGreenHex);
							}
							else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strAbsent.ToLower()) || ObjLstAttendanceDtl[i].Remark.Trim().ToLower().Equals("No Attendance Found".ToLower()))
							{
								// Absent or no-attendance rows dated after today are grey and the
								// others red, matching the web path.
								if (DateTime.ParseExact(ObjLstAttendanceDtl[i].AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) > currDate)
								{
									itmAttList.RemarkColor = Color.FromHex("#BBBBBB");
								}
								else
								{
									itmAttList.RemarkColor = Color.FromHex(absentRedHex);
								}
							}
							else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strOnLeave.ToLower()))
							{
								itmAttList.RemarkColor = Color.FromHex(onLeaveOrangeHex);
							}
							else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals("Weekly Off".ToLower()))
							{
								itmAttList.RemarkColor = Color.FromHex(weekOffPinkHex);
							}

							else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals("Paid Holiday".ToLower()))
							{
								itmAttList.RemarkColor = Color.FromHex(holidayGreyHex);

							}
							else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strFirstHalfAbsent.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strSecondHalfAbsent.ToLower())
							|| ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strFirstHalfPresent.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strSecondHalfPresent.ToLower())
							|| ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOff.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffMon.ToLower()) ||
							ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffTue.ToLower())
							|| ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffWed.ToLower())
							|| ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffThur.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffFri.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffSat.ToLower())
							|| ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strHalfDayWeekOffSun.ToLower()))
							{
								itmAttList.RemarkColor = Color.FromHex(halfDayBlueHex);
							}
							else if (ObjLstAttendanceDtl[i].Remark.ToLower().Equals(strOD.ToLower()) || ObjLstAttendanceDtl[i].Remark.Contains("OD"))
							{
								itmAttList.RemarkColor = Color.FromHex(onDutyGreenHex);
							}
							else
							{
								itmAttList.RemarkColor = Color.FromHex(absentRedHex);
							}

							AttendanceDataLocal.Add(itmAttList);
						}
						ListAttendanceTable.ItemsSource = null;
						ListAttendanceTable.ItemsSource = AttendanceDataLocal;
					}
					else
					{
						stkForNoRecordFound.IsVisible = true;
						ListAttendanceTable.IsVisible = false;
					}
				}
				
			}
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}

		#endregion

		#region Events
		/// <summary>
		/// Opens the details page for the tapped row unless that page is already on top of the
		/// navigation stack, which stops a quick second tap from pushing it twice.
		/// </summary>
		void ListAttendanceTable_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var pagesCount = Navigation.NavigationStack;
			if (pagesCount[pagesCount.Count - 1].GetType() != typeof(HRMS.View.Attendance.AttendanceDetails))
			{
				// The row tapped: the ItemSelected handler has already cleared SelectedItem by now.
				LstAttendanceDtlDA itmAttDetailslst = e.Item as LstAttendanceDtlDA;

				if (itmAttDetailslst != null)
				{
					Navigation.PushAsync(new HRMS.View.Attendance.AttendanceDetails(itmAttDetailslst));
				}
			}
		}

		/// <summary>
		/// Pull-to-refresh is disabled during the reload and enabled again afterwards, so a second
		/// pull cannot start an overlapping load; offline, a toast says the data comes from the
		/// cache.
		/// </summary>
		private async void ListAttendanceTable_Refreshing(object sender, EventArgs e)
		{
			try
			{
				ListAttendanceTable.IsPullToRefreshEnabled = false;
				ListObjAttendanceTblList = null;
				if (App.CheckInternetConnection())
				{
					actIndicator2.IsRunning = true;
					await CallWebService();
					actIndicator2.IsRunning = false;
				}
				else
				{
					HelperToast.ShortMessage(HRMS.AppResource.AppResources.OffLineModeAlert);
					GetDataFromLocalDB();
				}
				ListAttendanceTable.IsRefreshing = false;
				ListAttendanceTable.IsPullToRefreshEnabled = true;
			}
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}

		/// <summary>
		/// Back replaces the whole main page with a new menu page; returning true stops the default
		/// back navigation.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			Application.Current.MainPage = new HRMS.View.MenuMaster.MenuMaster(false, "");
			return true;
		}

		#region Favorite

		/// <summary>
		///Add favourite to respective screen
		/// </summary>
		void AddFavoriteImage()
		{            
            isExists = string.Empty;

			CheckFavorite();

			ToolbarItem tbi = null;

			// The toolbar item's own command does nothing; toggling happens in the Clicked handler
			// below.
			tbi = new ToolbarItem(string.Empty, "favourite_normal.png", () =>
			{

			}, ToolbarItemOrder.Default, 0);

			this.ToolbarItems.Add(tbi);

			SetFavoriteImage(tbi);

			// The current icon file name is the toggle state: the normal icon adds the page to
			// favorites and switches to the hover icon, and the hover icon removes it and switches
			// back.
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

		/// <summary>
		/// set favourite image to interface according to flag exists in database.
		/// </summary>
		/// <param name="tbi">toolbar item</param>
		void SetFavoriteImage(ToolbarItem tbi)
		{
            // "1" from the repository's StatusMessage marks an existing favorite; any other value
            // shows the normal icon.
            if (isExists == "1")
            {
				tbi.Icon = "favourite_hover.png";
            }
            else
            {
				tbi.Icon = "favourite_normal.png";
			}
		}

		/// <summary>
		/// Perform insert operation for following screen to favorite section.
		/// </summary>
		public void SetFavorite()
		{
			// The favorite entry stores the page title, the text of the topmost page on the stack
			// and the current employee's id.
			Page page = Navigation.NavigationStack.LastOrDefault();

			HRMS.View.MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, page.ToString(), App.MyEmployeeId);
			// StatusMessage is read right after the repository call, so it reflects that call.
			favoriteStatus = HRMS.View.MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}

		/// <summary>
		/// Perform delete operation for following screen to favorite section
		/// </summary>
		public void RemoveFavorite()
		{
			// Deletes by title and current employee id; no page text is needed.
			HRMS.View.MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
			favoriteStatus = HRMS.View.MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}

		/// <summary>
		/// Perform selection operation for following screen from the favorite section.
		/// </summary>
		public void CheckFavorite()
		{
            // The result comes back through the repository's StatusMessage rather than a return
            // value; SetFavoriteImage interprets it.
            HRMS.View.MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
			isExists = HRMS.View.MenuMaster.MenuMaster.repoFavorite.StatusMessage;
		}

		#endregion Favorite
		#endregion

		/// <summary>
		/// Member change: online, loads that member's month when the selected member has a code.
		/// </summary>
		private async void MemberPicker_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (App.CheckInternetConnection())
				{
					actIndicator2.IsRunning = true;
					if (((sender as HRMS.Controls.MyPicker).SelectedItem as HRMS.ServiceClasses.ServiceClasses.TmInfoList).EmpCode != null)
					{
						await CallWebService(((sender as HRMS.Controls.MyPicker).SelectedItem as HRMS.ServiceClasses.ServiceClasses.TmInfoList).EmpCode);
					}
					actIndicator2.IsRunning = false;
				}
				else
				{
					// When there is no connection, the cache is read by month, year and member.
					GetDataFromLocalDB();
				}
			}
			catch (Exception ex) { Console.WriteLine(ex.Message); }
		}
	}
}
