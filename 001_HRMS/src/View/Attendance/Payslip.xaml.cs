/*
 * Lets an employee pick a month and year, ask a web service for that month's payslip, and open the
 * returned PDF link. The constructor fills the year picker from the joining year up to the current
 * year and selects the current month and year. SearchTap calls CallWebServiceForDownLoadPaySlip,
 * which keeps the link in pdfurl, and BtnDownload_Clicked later opens that link. For App.pname
 * values "braleren", "lorrobex" and "silver" the result is shown in on-page controls; for any
 * other value it appears only as a toast. A toolbar star adds or removes the page from the
 * favorites repository.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.Repository;
using HRMS.ServiceClasses;
// using HRMS.Services;
// using HRMS.Services.Interface;
using OxyPlot;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Payslip : ContentPage
    {

        /// <summary>
        /// Filled from the pickers each time the service is called; the month is sent as a number,
        /// not as the month name.
        /// </summary>
        string MonthSelectedValue;
        string YearSelectedValue;
        string _empCode = App.MyEmployeeId;
        string isExists = "";
        string favoriteStatus = "";
        /// <summary>
        /// Taken once when the page is built; it supplies the newest year in the picker and the
        /// month and year selected at the start.
        /// </summary>
        DateTime StartDate = DateTime.Now;
        /// <summary>
        /// Joining date, which sets the oldest year offered in the year picker.
        /// </summary>
        DateTime d;
        /// <summary>
        /// Payslip link from the last successful call. A later call that fails or returns no data
        /// leaves the old value in place.
        /// </summary>
        string pdfurl;
        /// <summary>
        /// Keys go from January to December, so a month's picker index plus one equals its value,
        /// for example index 2 gives March, month 3.
        /// </summary>
        Dictionary<string, int> Months = new Dictionary<string, int>()
        {
           { "January", 1 },
           { "February", 2 },
           { "March", 3 },
           { "April", 4 },
           { "May", 5 },
           { "June", 6 },
           { "July", 7 },
           { "August", 8 },
           { "September", 9 },
           { "October", 10 },
           { "November", 11 },
           { "December", 12 }
        };
        /// <summary>
        /// Year text mapped to the year number, filled newest first by Pickers.
        /// </summary>
        Dictionary<string, int> Years = new Dictionary<string, int>();

        public Payslip()
        {
            // Runs before AddFavoriteImage, so the Title and ToolbarItems used by the favorite
            // calls already reflect the loaded XAML.
            InitializeComponent();
            GC.Collect();
            AddFavoriteImage();
            if (App.Join_Dt != null)
            {
                // The joining date must match "dd/MM/yyyy", for example "05/03/2019", with the
                // invariant culture's "/" whatever the phone's culture. A mismatch
                // throws FormatException, and the constructor does not catch it.
                d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }

            Pickers();

        }

        private void Pickers()
        {
            try
            {
                // Counts down from the current year, so the newest year comes first. If the
                // current year is Y and the joining year is Y-2, this adds Y, Y-1 and Y-2. If the
                // joining year is later than the current year, nothing is added.
                for (int i = StartDate.Year; i >= d.Year; i--)
                {
                    Years.Add(i.ToString(), i);
                }

                foreach (var name in Months.Keys)
                {
                    MonthPicker1.Items.Add(name);
                }
                foreach (var name in Years.Keys)
                {
                    YearPicker1.Items.Add(name);
                }
                // Turns the month number into a zero-based index, so month 3 selects index 2,
                // March.
                MonthPicker1.SelectedIndex = StartDate.Month - 1;
                // Finds the current year's text among the items. IndexOf returns -1 when it is
                // missing, and the year picker is then left with no selection.
                YearPicker1.SelectedIndex = YearPicker1.Items.IndexOf(StartDate.Year.ToString());
            }
            catch (Exception e)
            {
                // Any failure is written to the console and swallowed, so the pickers may be only
                // partly filled.
                Console.WriteLine(e.Message);
            }
        }
        private async void BtnDownload_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (App.CheckInternetConnection() == true)
                {
                    // When no search has produced a link yet, a click does nothing and shows no
                    // message.
                    if (pdfurl != null)
                    {
                        actIndicator2.IsRunning = true;
                        Device.OpenUri(new Uri($"{pdfurl}"));
                        actIndicator2.IsRunning = false;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //SearchTap click use for BIRTcall web service pass value and get pdfurl
        public async void SearchTap(object sender, EventArgs args)
        {
            try
            {
                if (App.CheckInternetConnection() == true)
                {

                    actIndicator2.IsRunning = true;
                    await CallWebServiceForDownLoadPaySlip();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    // When offline the search shows a toast, while the download button shows an
                    // alert dialog.
                    HelperToast.LongMessage(AppResources.OffLineModeAlert);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }

        // CallWebServiceForDownLoadPaySlip used for pass param and get pdfpath
        private async Task CallWebServiceForDownLoadPaySlip()
        {
            try
            {
                // Converts the zero-based index to the month number, so index 0 sends "1".
                MonthSelectedValue = (MonthPicker1.SelectedIndex + 1).ToString();
                // Sends the year as the item text. With no year selected, the index is -1 and the
                // indexer throws; the catch below logs that.
                YearSelectedValue = YearPicker1.Items[YearPicker1.SelectedIndex];
                // The query values are appended directly after ServiceURL.GetPayslip without any
                // encoding.
                string url = ServiceURL.GetPayslip
                 + "PayYear=" + YearSelectedValue + "&PayMonth=" + MonthSelectedValue +
                 "&EmpCd=" + App.MyEmployeeId;

                ServiceClasses.ServiceClasses.RootObject_Payslip objPayslipRoot = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_Payslip>(url);

                if (objPayslipRoot != null)
                {
                    if (objPayslipRoot.Flag == true)
                    {
                        // Stored before the blank check, so a blank link still replaces the
                        // previous one.
                        pdfurl = objPayslipRoot.AttachementLink;

                        if (!String.IsNullOrWhiteSpace(pdfurl))
                        {
                            // These three pname values show the result in on-page controls; any
                            // other value gets only a toast.
                            if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                            {
                                actIndicator2.IsRunning = true;
                                btnDownload.IsVisible = true;
                                grdSuccess.IsVisible = true;
                                lblSuccessMsg.Text = AppResources.LPayslipMailSent;
                                // For "silver" the download button shows without the mail-sent
                                // label and the ImgOr image.
                                if (App.pname == "silver")
                                {
                                    lblSuccessMsg.IsVisible = false;
                                    ImgOr.IsVisible = false;
                                }
                                else
                                {
                                    lblSuccessMsg.IsVisible = true;
                                    ImgOr.IsVisible = true;
                                }
                                HelperToast.LongMessage(AppResources.LPayslipGenerated);
                                actIndicator2.IsRunning = false;
                            }
                            else
                            {
                                HelperToast.LongMessage(AppResources.LPayslipGenerated);
                            }
                        }
                        else
                        {
                            // Blank link: the same no-payslip display as the Flag-false and
                            // null-response branches below, with the download button hidden.
                            if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                            {
                                actIndicator2.IsRunning = true;
                                grdSuccess.IsVisible = true;
                                ImgOr.IsVisible = false;
                                btnDownload.IsVisible = false;
                                lblSuccessMsg.Text = AppResources.LNoCurMonthPayslip;
                                actIndicator2.IsRunning = false;
                            }
                            else
                            {
                                HelperToast.LongMessage(AppResources.LNoCurMonthPayslip);
                            }
                        }
                    }
                    else
                    {
                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            actIndicator2.IsRunning = true;
                            grdSuccess.IsVisible = true;
                            ImgOr.IsVisible = false;
                            btnDownload.IsVisible = false;
                            lblSuccessMsg.Text = AppResources.LNoCurMonthPayslip;
                            actIndicator2.IsRunning = false;
                        }
                        else
                        {
                            HelperToast.LongMessage(AppResources.LNoCurMonthPayslip);
                        }
                    }
                }
                else
                {
                    if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                    {
                        actIndicator2.IsRunning = true;
                        grdSuccess.IsVisible = true;
                        ImgOr.IsVisible = false;
                        btnDownload.IsVisible = false;
                        lblSuccessMsg.Text = AppResources.LNoCurMonthPayslip;
                        actIndicator2.IsRunning = false;
                    }
                    else
                    {
                        HelperToast.LongMessage(AppResources.LNoCurMonthPayslip);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Replaces the whole main page with the menu instead of popping navigation; returning
            // true stops the default back action.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        #region[========== Add Favorite =========]
        private void AddFavoriteImage()
        {
            // Cleared first so that an old value is not kept if the repository check leaves
            // nothing.
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;

            // The command does nothing; the toggling is done in the Clicked handler added below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {

            });
            this.ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // The current icon file name is the on/off state: the normal icon means the page
                // is not a favorite yet.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(this.Title + " " + "added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " " + "removed from favorite.");
                }
            };

        }
        private void SetFavoriteImage(ToolbarItem tbi)
        {

            // The repository reports "1" through StatusMessage when the title is already a
            // favorite for this employee.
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
            // Takes the top page of the navigation stack and stores its ToString text with the
            // title.
            Page page = this.Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, page.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;

        }

        public void RemoveFavorite()
        {
            // Removes the favorite by title and employee id only; no page identity is needed.
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The answer comes back through StatusMessage rather than a return value, so it must
            // be read right after this call.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;

        }
        #endregion
    }
}
