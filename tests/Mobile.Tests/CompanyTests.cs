/*
 * End-to-end tests drive the mobile app's pages inside a host runner. Each test starts a fresh
 * host signed in as some user, opens pages from the menu, fills controls by name, presses buttons
 * and checks the rows, labels and alert texts the app shows. The helpers share one pattern: act,
 * then poll with AppDriver.Wait until the awaited page, row or alert turns up. Alert counts the
 * alerts before an action so only new ones are read, and Share reopens the poll to read fresh
 * results. OpenClaim chains NewTravel, the expense list and the claim form, so claim tests start
 * from a new application. Some checks read private page fields by reflection and download the
 * linked files over HTTP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HRMS.View.MenuMaster;
using MobileHost;
using Xamarin.Forms;
using Xunit;

namespace Mobile.Tests
{
    /// <summary>
    /// The tests reach the host only through static members of MobileHostRunner and AppDriver, so
    /// each test first starts a new host before it touches any page.
    /// </summary>
    public class CompanyTests
    {
        /// <summary>
        /// Returns the first alert raised by act. Alerts already recorded are skipped, and Wait
        /// polls while FirstOrDefault still gives null. For example, with 4 alerts recorded before
        /// act, Skip(4) looks only at the fifth and later.
        /// </summary>
        static string Alert(Action act)
        {
            // Counted before act runs, so an alert raised during act is never taken as an old one.
            int alerts = MobileHostRunner.Alerts.Count;
            act();
            return AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault());
        }

        // A fresh phone signed in through Update Device (other tests move accounts between phones).
        static void LogIn(string pname, string user, string password)
        {
            // Each host gets its own data directory under the temp folder, named by a new GUID, so
            // nothing an earlier host wrote there is seen.
            MobileHostRunner.Start(new HostSettings { BaseUrl = AppDriver.ServiceUrl, Pname = pname, DeviceId = "mobilehost-device",
                DataDir = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N")) });
            // Typing goes to controls of the shown page, so the login page must be up first.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", user);
            AppDriver.Type("TxtPassword", password);
            AppDriver.Click("BtnUpdateDevicewithlogin");
            // Login counts as done once the application's main page is a MenuMaster.
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        /// <summary>
        /// Taps a menu entry and waits for a page of type T other than the page shown before the
        /// tap. Comparing with before keeps a T already on screen from ending the wait early.
        /// </summary>
        static void Open<T>(string menu) where T : Page
        {
            var before = MobileHostRunner.ShownPage;
            MobileHostRunner.Tap(menu);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is T page && page != before);
        }

        /// <summary>
        /// True once an autocomplete or dropdown page is shown and its LstSuggestions list holds
        /// the row. It is used to wait for suggestions before tapping one.
        /// </summary>
        static bool Offers(string row) => MobileHostRunner.ShownPage is HRMS.View.Travel.AutoCompleteView or HRMS.View.Travel.DropDownView && MobileHostRunner.Rows("LstSuggestions").Contains(row);

        /// <summary>
        /// An empty list maps to null, so Wait keeps polling until the named list has at least one
        /// row, then returns its rows.
        /// </summary>
        static List<string> Rows(string list) => AppDriver.Wait(() => MobileHostRunner.Rows(list) is var r && r.Count > 0 ? r : null);

        [Fact]
        public void AnEventOfTheListOpensWithItsDetails()
        {
            LogIn("lorrobex", "emp1", "emp1pass");
            Open<HRMS.View.CompanyComm.CompanyEvents>("Company Event");
            // Row texts come joined by " | ", so a title and its date read as one string.
            Assert.Contains("Blood Donation Camp | 10 January 2027", Rows("lstEvents")[0]);
            MobileHostRunner.Tap("Blood Donation Camp");
            // The wait also checks the label text, so the detail page found is the one for the
            // tapped event.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CompanyComm.CompanyEventsDetail && MobileHostRunner.Find<Label>("lblEventLabel").Text == "Blood Donation Camp");
            Assert.Equal("Blood donation camp with the city hospital.", MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>("lblEventDetail").Text));
        }

        [Fact]
        public void DocumentsNewsAndVacanciesAreListed()
        {
            LogIn("braleren", "emp1", "emp1pass");
            Open<HRMS.View.CompanyComm.Documents>("Document");
            // Assert.Equal compares the whole sequence, so the list must hold exactly these two
            // documents, in this order.
            Assert.Equal(new[] { "Leave Policy", "Travel Policy" }, Rows("lstDocumentList"));
            Open<HRMS.View.CompanyComm.NewsLetter>("News Letter");
            Assert.StartsWith("New canteen opens | 01/12/2026", Rows("ListNewsLetter")[0]);
            Open<HRMS.View.CompanyComm.Vacancy>("Vacancy");
            // Only the second vacancy row is checked.
            Assert.Contains("Sales Manager | Department | Sales", Rows("lstVacancyList")[1]);
        }

        // The poll's page as it opens again (the menu keeps a page already shown; back leaves it for the dashboard).
        static double Share(string option)
        {
            // Back reports whether it went back. Only then is the dashboard awaited, so Open's tap
            // starts from the dashboard.
            if (MobileHostRunner.ShownPage is HRMS.View.CompanyComm.OpinionPoll && MobileHostRunner.Back())
                AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Home.Dashboard);
            Open<HRMS.View.CompanyComm.OpinionPoll>("Opinion Poll");
            // The share comes from the page's binding context, whose Value maps an option to its
            // share.
            var poll = AppDriver.Wait(() => MobileHostRunner.ShownPage.BindingContext as HRMS.ServiceClasses.ServiceClasses.OpinionPoolLst);
            // An option missing from Value reads as 0.
            return poll.Value.TryGetValue(option, out var share) ? share : 0;
        }

        [Fact]
        public void AVoteCountsInThePollAndAnotherVoteReplacesIt()
        {
            LogIn("lorrobex", "hod1", "hod1pass");
            double before = Share("Sunday");
            // The three radio options must be built before one is tapped.
            AppDriver.Wait(() => MobileHostRunner.Find<HRMS.Controls.BindableRadioGroup>("MyRadiouGroup").Children.Count == 3);
            MobileHostRunner.Tap("Sunday");
            Assert.Contains("opinion", Alert(() => AppDriver.Click("btnSubmit")));
            double voted = Share("Sunday");
            // A share cannot pass 100. If Sunday already held every vote, voted equals before, so
            // 100 is accepted too.
            Assert.True(voted > before || voted == 100);

            // Share reopened the page, so its options are awaited again.
            AppDriver.Wait(() => MobileHostRunner.Find<HRMS.Controls.BindableRadioGroup>("MyRadiouGroup").Children.Count == 3);
            MobileHostRunner.Tap("Friday");
            Assert.Contains("changed", Alert(() => AppDriver.Click("btnSubmit")));
            // Moving the same user's vote to Friday must lower Sunday's share, which shows the
            // vote was replaced and not added.
            Assert.True(Share("Sunday") < voted);
        }

        [Fact]
        public void ASuggestionNeedsATypeAndIsKeptUnderTheNextNumber()
        {
            LogIn("braleren", "emp2", "emp2pass");
            Open<HRMS.View.Miscellaneous.Suggestions>("Suggestion Box");
            // The picker needs its four types loaded before Pick can choose Welfare.
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("pickerSuggestionBox").Items.Count == 4);
            // Saving with no type chosen must raise an alert asking for one.
            Assert.Contains("Select Suggestion Type", Alert(() => AppDriver.Click("btnsave")));
            // Fills and saves one Welfare suggestion, then parses the number out of "No. N is
            // saved". For example, "No. 17 is saved" gives 17, and the next call must then give
            // 18. An alert without that pattern leaves an empty group, and int.Parse throws.
            int No()
            {
                MobileHostRunner.Pick("pickerSuggestionBox", "Welfare");
                AppDriver.Type("txtSubject", "Water cooler");
                AppDriver.Type("txtDescription", "A water cooler on the third floor");
                var toast = Alert(() => AppDriver.Click("btnsave"));
                return int.Parse(System.Text.RegularExpressions.Regex.Match(toast, @"No\. (\d+) is saved").Groups[1].Value);
            }
            int first = No();
            Assert.Equal(first + 1, No());
        }

        [Fact]
        public void AwardMemosAreTheEmployeesOwnAndFilterByKind()
        {
            LogIn("lorrobex", "emp1", "emp1pass");
            Open<HRMS.View.Miscellaneous.AwardMemo>("Award Memo");
            // Counts rows whose text holds "E001 |". There must be exactly two.
            Assert.Equal(2, Rows("lstAwardMemo").Count(r => r.Contains("E001 |")));
            MobileHostRunner.Pick("PckrType", "Punishment");
            // Read directly, without the waiting Rows helper. Assert.Single fails on zero or
            // several rows.
            Assert.Contains("Punishment : | Late coming | Fine : | INR 500", Assert.Single(MobileHostRunner.Rows("lstAwardMemo")));
        }
        /// <summary>
        /// A random date 30 to 3029 days ahead, fixed for the run, in invariant dd/MM/yyyy form.
        /// Next(3000) gives 0 to 2999; a draw of 1000, for example, gives today plus 1030 days. A
        /// far, varying date keeps one run's bookings from meeting another's.
        /// </summary>
        static readonly string Day = DateTime.Today.AddDays(30 + new Random().Next(3000)).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Fills the booking form for Day with reason Meeting and the given times, submits it and
        /// returns the alert that follows.
        /// </summary>
        static string Book(string resource, string from, string to)
        {
            MobileHostRunner.Pick("PckrResourceName", resource);
            MobileHostRunner.Pick("PckrResourceReason", "Meeting");
            MobileHostRunner.Pick("DatePickerRequesDate", Day);
            MobileHostRunner.Pick("TimePickerFrom", from);
            MobileHostRunner.Pick("TimePickerTo", to);
            return Alert(() => AppDriver.Click("btnSubmit"));
        }

        static void OpenBooking()
        {
            LogIn("elvaro", "emp2", "emp2pass");
            Open<HRMS.View.Resource.ResourceBooking>("Resource Booking Form");
            // Waits for more than one resource name, so Pick has the named resources to choose
            // from.
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PckrResourceName").Items.Count > 1);
        }

        [Fact]
        public void ABookedResourceShowsInItsStatusFromThatDate()
        {
            OpenBooking();
            Assert.Contains("Pool Car is booked", Book("Pool Car", "14:00", "16:00"));
            Open<HRMS.View.Resource.ResourceStatus>("Booked Resource");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PckrResourceName").Items.Count > 1);
            MobileHostRunner.Pick("PckrResourceName", "Pool Car");
            MobileHostRunner.Pick("DatePickerRequestDate", Day);
            AppDriver.Click("BtnSearch");
            // The first result row must show Day as both the from and the to date, with the
            // booking still Pending.
            Assert.Contains("Pool Car | From Date | To Date | " + Day + " | " + Day + " | Requested By | Res Status | Rahul Nair | Pending", Rows("LstBookedResources")[0]);
        }

        [Fact]
        public void ABookingOverlappingAnotherOfTheResourceIsRefused()
        {
            OpenBooking();
            Assert.Contains("is booked", Book("Conference Room 1", "09:00", "10:00"));
            // 09:30 to 10:30 overlaps the 09:00 to 10:00 booking, so it is refused, and the alert
            // names the clashing times.
            Assert.Contains("already booked on " + Day + " from 09:00 to 10:00", Book("Conference Room 1", "09:30", "10:30"));
            // 10:00 to 11:00 starts exactly when the first booking ends and is accepted, so
            // touching ends are not an overlap.
            Assert.Contains("Conference Room 1 is booked", Book("Conference Room 1", "10:00", "11:00"));
        }
        /// <summary>
        /// Today plus the given days, in the same invariant dd/MM/yyyy form as Day.
        /// </summary>
        static string Date(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        // A travel application made through its form, from the list of applications: its number.
        static string NewTravel(string user, string password)
        {
            LogIn("elvaro", user, password);
            Open<HRMS.View.Travel.EditTravelApplication>("Travel Application");
            AppDriver.Wait(() =>   // pressed again while the list loads (the button is off then)
            {
                if (MobileHostRunner.ShownPage is HRMS.View.Travel.EditTravelApplication list) list.FindByName<Button>("btnNewTravelApp").SendClicked();
                // The form counts as ready once its currency picker has index 0 selected.
                return MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm && MobileHostRunner.Find<Picker>("PickerCurrency").SelectedIndex == 0;
            });
            // An empty form is first refused with an alert asking for the travel purpose.
            Assert.Contains("travel purpose", Alert(() => AppDriver.Click("btnODsave")));
            // Purpose and city are chosen on suggestion pages. After each tap the form must be
            // back before the next step.
            MobileHostRunner.Tap("FrmPurpose");
            AppDriver.Wait(() => Offers("Client Meeting"));
            MobileHostRunner.Tap("Client Meeting");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm);
            MobileHostRunner.Tap("FrmCity");
            AppDriver.Wait(() => Offers("Pune"));
            MobileHostRunner.Tap("Pune");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm);
            MobileHostRunner.Pick("DatePickerFrom", Date(3));
            MobileHostRunner.Pick("DatePickerTo", Date(4));
            var saved = Alert(() => AppDriver.Click("btnODsave"));
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.EditTravelApplication);
            // Returns the digits of "No. N is saved" as a string, or an empty string if the alert
            // lacks that pattern.
            return System.Text.RegularExpressions.Regex.Match(saved, @"No\. (\d+) is saved").Groups[1].Value;
        }

        [Fact]
        public void ATravelApplicationSavedIsListedAndCanBeChanged()
        {
            var no = NewTravel("emp1", "emp1pass");
            // The index of this application's row, or -1 while it is not listed. It is recomputed
            // on each call because the list reloads.
            Func<int> row = () => MobileHostRunner.Rows("lst").FindIndex(r => r.StartsWith("Application No.: | " + no + " |"));
            AppDriver.Wait(() => row() >= 0);
            Assert.Contains(Date(3) + " | " + Date(4) + " | City: | Travel Purpose: | Pune | Client Meeting", MobileHostRunner.Rows("lst")[row()]);
            // Tap with an index hits the edit control of that row.
            MobileHostRunner.Tap("edit", row());
            // Edit mode shows once the button reads UPDATE and the travel type picker has index 0.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm && MobileHostRunner.Find<Button>("btnODsave").Text == "UPDATE" && MobileHostRunner.Find<Picker>("PckrTravelType").SelectedIndex == 0);
            MobileHostRunner.Pick("DatePickerTo", Date(6));
            Assert.Contains("No. " + no + " is updated", Alert(() => AppDriver.Click("btnODsave")));
            // Waits until the list is back and the row shows the new to date, Date(6).
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.EditTravelApplication && row() >= 0 && MobileHostRunner.Rows("lst")[row()].Contains(Date(3) + " | " + Date(6)));
        }
        [Fact]
        public void AnAddressTypedAfterTheCityStaysWhenThePurposeIsPicked()
        {
            LogIn("elvaro", "emp1", "emp1pass");
            Open<HRMS.View.Travel.EditTravelApplication>("Travel Application");
            AppDriver.Wait(() =>
            {
                if (MobileHostRunner.ShownPage is HRMS.View.Travel.EditTravelApplication list) list.FindByName<Button>("btnNewTravelApp").SendClicked();
                return MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm && MobileHostRunner.Find<Picker>("PickerCurrency").SelectedIndex == 0;
            });
            MobileHostRunner.Tap("FrmCity");
            AppDriver.Wait(() => Offers("Pune"));
            MobileHostRunner.Tap("Pune");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm);
            // The address is typed after the city, and then the purpose page is opened and left.
            // The text must survive the return to the form.
            AppDriver.Type("EditorAddress", "12 MG Road, Camp");
            MobileHostRunner.Tap("FrmPurpose");
            AppDriver.Wait(() => Offers("Client Meeting"));
            MobileHostRunner.Tap("Client Meeting");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm && MobileHostRunner.Find<Label>("lblTravelPurpose").Text == "Client Meeting");
            Assert.Equal("12 MG Road, Camp", MobileHostRunner.Invoke(() => MobileHostRunner.Find<InputView>("EditorAddress").Text));
        }
        // The claim of a new travel application, opened from its row of the expense list.
        static string OpenClaim(string user, string password)
        {
            var no = NewTravel(user, password);
            Open<HRMS.View.Travel.TravelExpenseList>("Travel Expense Application");
            // FindIndex gives -1 for a missing row, and +1 turns that into 0, so Wait keeps
            // polling. The -1 restores the index: a match at index 2 returns 3 and gives back 2.
            var row = AppDriver.Wait(() => MobileHostRunner.Rows("lst").FindIndex(r => r.StartsWith("Application No.: | " + no + " |")) + 1) - 1;
            // The row's plus control opens the claim form of that application.
            MobileHostRunner.Tap("plus", row);
            // The form is ready once it shows the travel mode kind, the other-expense types are
            // loaded and the busy indicator has stopped.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelExpenseForm && MobileHostRunner.Find<Label>("lblExpenseType").Text == "Travel Mode Expense"
                && MobileHostRunner.Find<Picker>("OtherType_F").Items.Count > 0 && !MobileHostRunner.Find<ActivityIndicator>("MainIndicator").IsRunning);
            return no;
        }

        /// <summary>
        /// Switches the claim form's expense kind through the picker popup. popupText is the entry
        /// tapped there, and shown is the label expected afterwards. For example, "TRAVEL LODGING
        /// EXPENSE" leads to "Travel Lodging Exp".
        /// </summary>
        static void Kind(string popupText, string shown)
        {
            MobileHostRunner.Tap("lblExpenseType");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.ExpensePickerPopup);
            MobileHostRunner.Tap(popupText);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelExpenseForm && MobileHostRunner.Find<Label>("lblExpenseType").Text == shown
                && !MobileHostRunner.Find<ActivityIndicator>("MainIndicator").IsRunning);
        }

        /// <summary>
        /// Presses the given save button and returns the alert it raises.
        /// </summary>
        static string Save(string button) => Alert(() => AppDriver.Click(button));

        // the claim's first line: an economy air ticket, three days ahead
        static void EnterAirTicket(string amount, string details)
        {
            MobileHostRunner.Pick("PckrTravelMode_A", "Air");
            // The class picker fills only after a mode is picked, so Economy is awaited.
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("pckrTravelClass_A").Items.Contains("Economy"));
            MobileHostRunner.Pick("pckrTravelClass_A", "Economy");
            MobileHostRunner.Pick("DpckrTravelDate_A", Date(3));
            AppDriver.Type("TxtAmount_A", amount);
            AppDriver.Type("EditorDetails_A", details);
        }

        [Fact]
        public void ExpensesOfAClaimAddUpAndKeepTheBillAttached()
        {
            OpenClaim("mgr1", "mgr1pass");
            EnterAirTicket("4500", "Flight to Pune");
            // The bill goes under the same temp folder the hosts use, with a new name.
            var bill = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(bill, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 24 });
            // The gallery pick is pointed at this file and the sheet answer is set to Gallery
            // before browse is pressed.
            Plugin.Media.MediaImplementation.PhotoLibraryFile = bill;
            MobileHostRunner.SheetChoice = "Gallery";
            try
            {
                AppDriver.Click("BtnBrowse_A");
                AppDriver.Wait(() => MobileHostRunner.Find<Label>("ImgAttachment_A_Name").Text == Path.GetFileName(bill));
            }
            finally { Plugin.Media.MediaImplementation.PhotoLibraryFile = null; }
            Assert.Contains("Travel Mode Expense of 4500.00 is saved", Save("btnSubmit_A"));

            Kind("TRAVEL LODGING EXPENSE", "Travel Lodging Exp");
            MobileHostRunner.Tap("lblCity");
            AppDriver.Wait(() => Offers("Pune"));
            MobileHostRunner.Tap("Pune");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelExpenseForm && MobileHostRunner.Find<Label>("lblCity").Text == "Pune");
            foreach (var date in new[] { "DpckrExpense_C", "DPckrFromDate_C", "DPckrToDate_C" }) MobileHostRunner.Pick(date, Date(3));
            AppDriver.Type("TxtLodgingDays_C", "1");
            AppDriver.Type("TxtExpenseAmount_C", "3000");
            AppDriver.Type("EditorDetails_C", "Hotel, one night");
            Assert.Contains("Travel Lodging Expense of 3000.00 is saved", Save("btnSubmit_C"));
            // 4500 for the ticket plus 3000 for lodging gives 7500.
            Assert.Equal("Grand Total : 7500.00 ₹", MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>("GrandTotalAmount").Text));
            Kind("TRAVEL MODE EXPENSE", "Travel Mode Expense");
            MobileHostRunner.Tap("edit");   // the ticket's
            AppDriver.Wait(() => MobileHostRunner.Find<Button>("btnSubmit_A").Text == "Update" && !MobileHostRunner.Find<ActivityIndicator>("MainIndicator").IsRunning);
            AppDriver.Type("TxtAmount_A", "4200");
            Assert.Contains("Travel Mode Expense of 4200.00 is updated", Save("btnSubmit_A"));
            // The ticket's 4500 becomes 4200, and 4200 + 3000 = 7200, so an update replaces the
            // line's amount instead of adding to it.
            Assert.Equal("Grand Total : 7200.00 ₹", MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>("GrandTotalAmount").Text));

            // The saved lines are read from the page's private TravelExpensetemp field by
            // reflection. lines[0] is taken as the ticket, the first line saved.
            var lines = (System.Collections.IList)MobileHostRunner.Invoke(() => MobileHostRunner.ShownPage.GetType()
                .GetField("TravelExpensetemp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(MobileHostRunner.ShownPage));
            var link = ((HRMS.ServiceClasses.ServiceClasses.SbTravelExpenseList)lines[0]).AttachementLink;
            // The attachment link must serve back exactly the bytes written to the bill.
            Assert.Equal(File.ReadAllBytes(bill), new System.Net.Http.HttpClient().GetByteArrayAsync(link).Result);
        }

        // The phone's file picker, offering one PDF (the host has none).
        class PdfPicker : HRMS.Interface.IFilePicker
        {
            /// <summary>
            /// The bytes returned as the picked file's data.
            /// </summary>
            public byte[] Pdf;
            /// <summary>
            /// Completes at once with ticket.pdf holding Pdf.
            /// </summary>
            public System.Threading.Tasks.Task<HRMS.Interface.FileData> PickFile() =>
                System.Threading.Tasks.Task.FromResult(new HRMS.Interface.FileData { FileName = "ticket.pdf", DataArray = Pdf });
        }

        [Fact]
        public void APhotoRefusedForItsSizeLeavesThePdfAttached()
        {
            OpenClaim("emp1", "emp1pass");
            EnterAirTicket("3800", "Train to Pune");
            var pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 ticket");
            // Registered as the IFilePicker singleton, so the PDF entry of the sheet gets this
            // picker.
            DependencyService.RegisterSingleton<HRMS.Interface.IFilePicker>(new PdfPicker { Pdf = pdf });
            MobileHostRunner.SheetChoice = "PDF";
            AppDriver.Click("BtnBrowse_A");
            AppDriver.Wait(() => MobileHostRunner.Find<Label>("ImgAttachment_A_Name").Text == "ticket.pdf");
            var photo = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllBytes(photo, new byte[6 * 1024 * 1024]);   // over the 5 MB limit
            Plugin.Media.MediaImplementation.PhotoLibraryFile = photo;
            MobileHostRunner.SheetChoice = "Gallery";
            int alerts = MobileHostRunner.Alerts.Count;   // the action sheet's, then the refusal's
            try
            {
                AppDriver.Click("BtnBrowse_A");
                // Waits for an alert about image size among those after the count.
                AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).Any(a => a.Contains("Image size must be")));
            }
            finally { Plugin.Media.MediaImplementation.PhotoLibraryFile = null; }
            // The save still succeeds after the photo is refused.
            Assert.Contains("Travel Mode Expense of 3800.00 is saved", Save("btnSubmit_A"));

            var lines = (System.Collections.IList)MobileHostRunner.Invoke(() => MobileHostRunner.ShownPage.GetType()
                .GetField("TravelExpensetemp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(MobileHostRunner.ShownPage));
            // The saved line's PdfAttachMent link must serve the PDF's bytes unchanged.
            var link = ((HRMS.ServiceClasses.ServiceClasses.SbTravelExpenseList)lines[0]).PdfAttachMent;
            Assert.Equal(pdf, new System.Net.Http.HttpClient().GetByteArrayAsync(link).Result);
        }

        [Fact]
        public void TheSummaryAddsUpAClaimAndOwnVehicleIsEligibleByDistance()
        {
            var no = OpenClaim("hod1", "hod1pass");
            Kind("TRAVEL PERSONAL CONVEYANCE EXPENSE", "Travel Convey Exp");
            MobileHostRunner.Pick("PckVehicalType_E", "Four Wheeler(Non AC)");
            MobileHostRunner.Pick("DpckrExpense_E", Date(4));
            AppDriver.Type("TxtDistance_E", "50");
            AppDriver.Type("TxtAmount_E", "600");
            AppDriver.Type("EditorDetails_E", "Own car to the plant");
            Assert.Contains("saved", Save("btnSubmit_E"));
            Kind("TRAVEL OTHER EXPENSE", "Travel Other Exp");
            MobileHostRunner.Pick("DpckrExpense_F", Date(4));
            AppDriver.Type("TxtExpenseAmount_F", "250");
            AppDriver.Type("EditorDetails_F", "Parking");
            Assert.Contains("saved", Save("btnSubmit_F"));

            // Back from the claim form to the expense list.
            MobileHostRunner.Back();
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelExpenseList);
            // The row must end in 850.00 ₹, which is 600 + 250, the two amounts claimed.
            var row = AppDriver.Wait(() => MobileHostRunner.Rows("lst").FindIndex(r => r.StartsWith("Application No.: | " + no + " |") && r.EndsWith("| 850.00 ₹")) + 1) - 1;
            MobileHostRunner.Tap("summary", row);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelExpenseSummary && MobileHostRunner.Find<Label>("lblAppNumber").Text == no);
            string Shown(string label) => MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>(label).Text);
            // The own vehicle line claims 600, but only 450 of it is eligible. The other expense
            // is 250. The grand total of 850 sums the claimed amounts, not the eligible ones.
            Assert.Equal(new[] { "600.00", "450.00", "250.00", "Grand Total : 850.00 ₹" }, new[] { Shown("ETotalExpenseAmount"), Shown("ETotalEligibleAmount"), Shown("FTotalExpenseAmount"), Shown("lblGrandTotal") });
        }
        [Fact]
        public void TheStatementPdfOfAnApplicationIsMadeFromItsClaim()
        {
            var no = OpenClaim("emp2", "emp2pass");
            Kind("TRAVEL OTHER EXPENSE", "Travel Other Exp");
            MobileHostRunner.Pick("DpckrExpense_F", Date(3));
            AppDriver.Type("TxtExpenseAmount_F", "1275.50");
            AppDriver.Type("EditorDetails_F", "Visa fees");
            Assert.Contains("saved", Save("btnSubmit_F"));

            // On the statement page the application is chosen through a separate list of
            // applications.
            Open<HRMS.View.Travel.ExpensePDF>("Travel Expense Statement");
            MobileHostRunner.Tap("lblFromAppNo");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.ApplicationDetail && MobileHostRunner.Rows("ListApplicationDetail").Any(r => r.StartsWith("App No : | " + no + " |")));
            MobileHostRunner.Tap(no);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.ExpensePDF && MobileHostRunner.Find<Label>("lblToAppNo").Text == no);
            // Tapping the search image builds the PDF and raises the success alert.
            Assert.Contains("pdf generated successfully", Alert(() => MobileHostRunner.Tap("ImgSearch")));
            // The link is read from the page's private pdflink field.
            var link = MobileHostRunner.Invoke(() => (string)typeof(HRMS.View.Travel.ExpensePDF).GetField("pdflink", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(MobileHostRunner.ShownPage));
            // Latin1 maps each byte to one char, so the PDF's text can be searched as a string.
            var pdf = System.Text.Encoding.Latin1.GetString(new System.Net.Http.HttpClient().GetByteArrayAsync(link).Result);
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("F - Travel Other Expense  Visa fees  claimed 1275.50", pdf);
            // The total must sit inside a text-showing Tj operator of the PDF content.
            Assert.Contains("(Grand total: 1275.50) Tj", pdf);
        }
    }
}
