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
    public class CompanyTests
    {
        static string Alert(Action act)
        {
            int alerts = MobileHostRunner.Alerts.Count;
            act();
            return AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault());
        }

        // A fresh phone signed in through Update Device (other tests move accounts between phones).
        static void LogIn(string pname, string user, string password)
        {
            MobileHostRunner.Start(new HostSettings { BaseUrl = AppDriver.ServiceUrl, Pname = pname, DeviceId = "mobilehost-device",
                DataDir = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N")) });
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", user);
            AppDriver.Type("TxtPassword", password);
            AppDriver.Click("BtnUpdateDevicewithlogin");
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        static void Open<T>(string menu) where T : Page
        {
            var before = MobileHostRunner.ShownPage;
            MobileHostRunner.Tap(menu);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is T page && page != before);
        }

        static List<string> Rows(string list) => AppDriver.Wait(() => MobileHostRunner.Rows(list) is var r && r.Count > 0 ? r : null);

        [Fact]
        public void AnEventOfTheListOpensWithItsDetails()
        {
            LogIn("lorrobex", "emp1", "emp1pass");
            Open<HRMS.View.CompanyComm.CompanyEvents>("Company Event");
            Assert.Contains("Blood Donation Camp | 10 January 2027", Rows("lstEvents")[0]);
            MobileHostRunner.Tap("Blood Donation Camp");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CompanyComm.CompanyEventsDetail && MobileHostRunner.Find<Label>("lblEventLabel").Text == "Blood Donation Camp");
            Assert.Equal("Blood donation camp with the city hospital.", MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>("lblEventDetail").Text));
        }

        [Fact]
        public void DocumentsNewsAndVacanciesAreListed()
        {
            LogIn("braleren", "emp1", "emp1pass");
            Open<HRMS.View.CompanyComm.Documents>("Document");
            Assert.Equal(new[] { "Leave Policy", "Travel Policy" }, Rows("lstDocumentList"));
            Open<HRMS.View.CompanyComm.NewsLetter>("News Letter");
            Assert.StartsWith("New canteen opens | 01/12/2026", Rows("ListNewsLetter")[0]);
            Open<HRMS.View.CompanyComm.Vacancy>("Vacancy");
            Assert.Contains("Sales Manager | Department | Sales", Rows("lstVacancyList")[1]);
        }

        // The poll's page as it opens again (the menu keeps a page already shown; back leaves it for the dashboard).
        static double Share(string option)
        {
            if (MobileHostRunner.ShownPage is HRMS.View.CompanyComm.OpinionPoll && MobileHostRunner.Back())
                AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Home.Dashboard);
            Open<HRMS.View.CompanyComm.OpinionPoll>("Opinion Poll");
            var poll = AppDriver.Wait(() => MobileHostRunner.ShownPage.BindingContext as HRMS.ServiceClasses.ServiceClasses.OpinionPoolLst);
            return poll.Value.TryGetValue(option, out var share) ? share : 0;
        }

        [Fact]
        public void AVoteCountsInThePollAndAnotherVoteReplacesIt()
        {
            LogIn("lorrobex", "hod1", "hod1pass");
            double before = Share("Sunday");
            AppDriver.Wait(() => MobileHostRunner.Find<HRMS.Controls.BindableRadioGroup>("MyRadiouGroup").Children.Count == 3);
            MobileHostRunner.Tap("Sunday");
            Assert.Contains("opinion", Alert(() => AppDriver.Click("btnSubmit")));
            double voted = Share("Sunday");
            Assert.True(voted > before || voted == 100);

            AppDriver.Wait(() => MobileHostRunner.Find<HRMS.Controls.BindableRadioGroup>("MyRadiouGroup").Children.Count == 3);
            MobileHostRunner.Tap("Friday");
            Assert.Contains("changed", Alert(() => AppDriver.Click("btnSubmit")));
            Assert.True(Share("Sunday") < voted);
        }

        [Fact]
        public void ASuggestionNeedsATypeAndIsKeptUnderTheNextNumber()
        {
            LogIn("braleren", "emp2", "emp2pass");
            Open<HRMS.View.Miscellaneous.Suggestions>("Suggestion Box");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("pickerSuggestionBox").Items.Count == 4);
            Assert.Contains("Select Suggestion Type", Alert(() => AppDriver.Click("btnsave")));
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
            Assert.Equal(2, Rows("lstAwardMemo").Count(r => r.Contains("E001 |")));
            MobileHostRunner.Pick("PckrType", "Punishment");
            Assert.Contains("Punishment : | Late coming | Fine : | INR 500", Assert.Single(MobileHostRunner.Rows("lstAwardMemo")));
        }
        static readonly string Day = DateTime.Today.AddDays(30 + new Random().Next(3000)).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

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
            Assert.Contains("Pool Car | From Date | To Date | " + Day + " | " + Day + " | Requested By | Res Status | Rahul Nair | Pending", Rows("LstBookedResources")[0]);
        }

        [Fact]
        public void ABookingOverlappingAnotherOfTheResourceIsRefused()
        {
            OpenBooking();
            Assert.Contains("is booked", Book("Conference Room 1", "09:00", "10:00"));
            Assert.Contains("already booked on " + Day + " from 09:00 to 10:00", Book("Conference Room 1", "09:30", "10:30"));
            Assert.Contains("Conference Room 1 is booked", Book("Conference Room 1", "10:00", "11:00"));
        }
        static string Date(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        // A travel application made through its form, from the list of applications: its number.
        static string NewTravel(string user, string password)
        {
            LogIn("elvaro", user, password);
            Open<HRMS.View.Travel.EditTravelApplication>("Travel Application");
            AppDriver.Wait(() => MobileHostRunner.Find<Button>("btnNewTravelApp").IsEnabled);
            AppDriver.Click("btnNewTravelApp");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm && MobileHostRunner.Find<Picker>("PickerCurrency").SelectedIndex == 0);
            Assert.Contains("travel purpose", Alert(() => AppDriver.Click("btnODsave")));
            MobileHostRunner.Tap("FrmPurpose");
            AppDriver.Wait(() => MobileHostRunner.Rows("LstSuggestions").Contains("Client Meeting"));
            MobileHostRunner.Tap("Client Meeting");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm);
            MobileHostRunner.Tap("FrmCity");
            AppDriver.Wait(() => MobileHostRunner.Rows("LstSuggestions").Contains("Pune"));
            MobileHostRunner.Tap("Pune");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm);
            MobileHostRunner.Pick("DatePickerFrom", Date(3));
            MobileHostRunner.Pick("DatePickerTo", Date(4));
            var saved = Alert(() => AppDriver.Click("btnODsave"));
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.EditTravelApplication);
            return System.Text.RegularExpressions.Regex.Match(saved, @"No\. (\d+) is saved").Groups[1].Value;
        }

        [Fact]
        public void ATravelApplicationSavedIsListedAndCanBeChanged()
        {
            var no = NewTravel("emp1", "emp1pass");
            Func<int> row = () => MobileHostRunner.Rows("lst").FindIndex(r => r.StartsWith("Application No.: | " + no + " |"));
            AppDriver.Wait(() => row() >= 0);
            Assert.Contains(Date(3) + " | " + Date(4) + " | City: | Travel Purpose: | Pune | Client Meeting", MobileHostRunner.Rows("lst")[row()]);
            MobileHostRunner.Tap("edit", row());
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.TravelApplicationForm && MobileHostRunner.Find<Button>("btnODsave").Text == "UPDATE" && MobileHostRunner.Find<Picker>("PckrTravelType").SelectedIndex == 0);
            MobileHostRunner.Pick("DatePickerTo", Date(6));
            Assert.Contains("No. " + no + " is updated", Alert(() => AppDriver.Click("btnODsave")));
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.EditTravelApplication && row() >= 0 && MobileHostRunner.Rows("lst")[row()].Contains(Date(3) + " | " + Date(6)));
        }
    }
}
