/*
 * Shows a read-only summary of one travel expense application. When the page appears it checks
 * connectivity, fetches the summary from the web service for the stored application ID, and fills
 * six fixed sections, A to F, each with a title, three totals and a list of line items.
 * DropDownTap is a tap handler whose sender is a Grid: it expands or collapses a section's list
 * and separator by the Grid's ClassId letter. The ID must be set through the constructor before
 * OnAppearing runs, because GetTravelSummary reads it from the field. Every method catches its
 * exceptions and writes them to the console, so a failure leaves the page in whatever state it had
 * reached.
 */
using Rg.Plugins.Popup.Services;
using HRMS.AppResource;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseSummary : ContentPage
    {
        /// <summary>
        /// Sent as the query value for the summary request. It stays empty when the parameterless
        /// constructor is used, so that request then carries an empty TravelExpenseApplicationID.
        /// </summary>
        private string TravelExpenseApplicationID = "";
        /// <summary>
        /// Only loads the layout: TravelExpenseApplicationID stays empty and the back button title
        /// is left at its default.
        /// </summary>
        public TravelExpenseSummary()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the ID that GetTravelSummary will query when the page appears.
        /// </summary>
        public TravelExpenseSummary(string expenseId)
        {
            InitializeComponent();

            // An empty back-button title makes a page pushed on top of this one show only the back
            // arrow, with no text.
            NavigationPage.SetBackButtonTitle(this, "");

            TravelExpenseApplicationID = expenseId;
        }

        /// <summary>
        /// Runs on every appearance, so the summary is fetched again each time the user returns to
        /// the page. async void is required by the override signature, and the try/catch keeps an
        /// exception from escaping to the UI thread.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                if (App.CheckInternetConnection())
                {
                    // Content is hidden and the spinner runs until GetTravelSummary decides
                    // between showing MainGrid and the no-record label. GetTravelSummary catches
                    // its own exceptions, so the spinner is stopped afterwards.
                    MainGrid.IsVisible = false;
                    Indicatior.IsRunning = true;
                    await GetTravelSummary();
                    Indicatior.IsRunning = false;
                }
                else
                {
                    // When offline, no request is made and MainGrid's visibility is not changed
                    // here.
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
                }

                // Clearing SelectedItem removes the row highlight so the same row can be selected
                // again. These handlers are attached on every appearance, including the offline
                // path.
                LstA.ItemSelected += (sender, e) => {
                    ((ListView)sender).SelectedItem = null;
                };
                LstB.ItemSelected += (sender, e) => {
                    ((ListView)sender).SelectedItem = null;
                };
                LstC.ItemSelected += (sender, e) => {
                    ((ListView)sender).SelectedItem = null;
                };
                LstD.ItemSelected += (sender, e) => {
                    ((ListView)sender).SelectedItem = null;
                };
                LstE.ItemSelected += (sender, e) => {
                    ((ListView)sender).SelectedItem = null;
                };
                LstF.ItemSelected += (sender, e) => {
                    ((ListView)sender).SelectedItem = null;
                };
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Toggles one section by the header Grid's ClassId letter, A to F. A sender that is not a
        /// Grid, an empty ClassId or any other letter does nothing. A section whose list has no
        /// ItemsSource, because GetTravelSummary never bound it, stays unchanged. Example: with
        /// ClassId "C" and LstC visible, a tap hides both LstC and SeperatorC, and a second tap
        /// shows both again.
        /// </summary>
        public void DropDownTap(object sender, EventArgs args)
        {
            try
            {
                var TappedGridA = sender as Grid;
                if (TappedGridA != null)
                {
                    if (!String.IsNullOrEmpty(TappedGridA.ClassId))
                    {
                        string TexiBillSector = TappedGridA.ClassId;
                        switch (TexiBillSector)
                        {
                            case "A":
                                // The list and its separator are always switched together, so the
                                // separator matches the expanded state.
                                if (LstA.ItemsSource != null)
                                {
                                    if (LstA.IsVisible == true)
                                    {
                                        LstA.IsVisible = false;
                                        SeperatorA.IsVisible = false;
                                    }
                                    else
                                    {
                                        LstA.IsVisible = true;
                                        SeperatorA.IsVisible = true;
                                    }
                                }
                                break;
                            // Cases B to F repeat the A pattern, each with its own list and
                            // separator.
                            case "B":
                                if (LstB.ItemsSource != null)
                                {
                                    if (LstB.IsVisible == true)
                                    {
                                        LstB.IsVisible = false;
                                        SeperatorB.IsVisible = false;
                                    }
                                    else
                                    {
                                        LstB.IsVisible = true;
                                        SeperatorB.IsVisible = true;
                                    }
                                }
                                break;
                            case "C":
                                if (LstC.ItemsSource != null)
                                {
                                    if (LstC.IsVisible == true)
                                    {
                                        LstC.IsVisible = false;
                                        SeperatorC.IsVisible = false;
                                    }
                                    else
                                    {
                                        LstC.IsVisible = true;
                                        SeperatorC.IsVisible = true;
                                    }
                                }
                                break;
                            case "D":
                                if (LstD.ItemsSource != null)
                                {
                                    if (LstD.IsVisible == true)
                                    {
                                        LstD.IsVisible = false;
                                        SeperatorD.IsVisible = false;
                                    }
                                    else
                                    {
                                        LstD.IsVisible = true;
                                        SeperatorD.IsVisible = true;
                                    }
                                }
                                break;
                            case "E":
                                if (LstE.ItemsSource != null)
                                {
                                    if (LstE.IsVisible == true)
                                    {
                                        LstE.IsVisible = false;
                                        SeperatorE.IsVisible = false;
                                    }
                                    else
                                    {
                                        LstE.IsVisible = true;
                                        SeperatorE.IsVisible = true;
                                    }
                                }
                                break;
                            case "F":
                                if (LstF.ItemsSource != null)
                                {
                                    if (LstF.IsVisible == true)
                                    {
                                        LstF.IsVisible = false;
                                        SeperatorF.IsVisible = false;
                                    }
                                    else
                                    {
                                        LstF.IsVisible = true;
                                        SeperatorF.IsVisible = true;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the section keeps its current state.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Call the Web Service To Get All Details of Travel Expense
        /// </summary>
        /// <returns></returns>
        public async Task GetTravelSummary()
        {
            try
            {
                // The ID is appended as a query string. Example: with ID 42 the request goes to
                // ServiceURL.GetExpenseSummary + "?TravelExpenseApplicationID=42".
                RootExpenseSummary result = await GetResponseFromWebService.GetResponse<RootExpenseSummary>(ServiceURL.GetExpenseSummary + "?TravelExpenseApplicationID=" + TravelExpenseApplicationID);
                // A null result is treated as the service not responding and shows an alert.
                // MainGrid stays hidden, as OnAppearing left it.
                if (result != null)
                {
                    if (result.Flag == true)
                    {
                        MainGrid.IsVisible = true;
                        NoRecordFoundA.IsVisible = false;
                        // GrandTotal is shown as received, followed by the rupee sign. For
                        // example, 1500 becomes "Grand Total : 1500 ₹".
                        lblGrandTotal.Text = "Grand Total : " + result.GrandTotal + " ₹";

                        // Each section's DetailVisibility is reset to false before binding. A null
                        // ExpenseSummaryLst throws here and is caught below, leaving MainGrid
                        // visible with only the grand total filled in.
                        foreach (ExpenseSummaryLst itemExSumm in result.ExpenseSummaryLst)
                        {
                            itemExSumm.DetailVisibility = false;
                        }

                        // The header labels are filled before the sections, so they show even if a
                        // later section throws.
                        lblAppNumber.Text = result.AppNo;
                        LblToDate.Text = result.ToDate;
                        LblFromDate.Text = result.FromDate;

                        // Sections are matched by a substring of their Title, not by position, so
                        // the service may return them in any order. A title matching none of the
                        // six strings is ignored, and a section that is not returned leaves its
                        // labels and list unbound. A later section matching the same text
                        // overwrites an earlier one. Because the tests run in A to F order, a
                        // title containing two of the strings fills only the first.
                        for (int i = 0; i < result.ExpenseSummaryLst.Count; i++)
                        {
                            if (result.ExpenseSummaryLst[i].Title.Contains("A - Travel Mode Expense"))
                            {
                                ATitle.Text = result.ExpenseSummaryLst[i].Title;
                                ATotalExpenseAmount.Text = result.ExpenseSummaryLst[i].TotalExpenseAmount;
                                ATotalApproveAmount.Text = result.ExpenseSummaryLst[i].TotalApproveAmount;
                                ATotalEligibleAmount.Text = result.ExpenseSummaryLst[i].TotalEligibleAmount;
                                // Binding ItemsSource is what lets DropDownTap expand section A;
                                // the same holds for the other sections below.
                                LstA.ItemsSource = result.ExpenseSummaryLst[i].ExpenseLst;
                            }
                            else if (result.ExpenseSummaryLst[i].Title.Contains("B - Conveyance – Auto / Taxi Expense"))
                            {
                                BTitle.Text = result.ExpenseSummaryLst[i].Title;
                                BTotalExpenseAmount.Text = result.ExpenseSummaryLst[i].TotalExpenseAmount;
                                BTotalApproveAmount.Text = result.ExpenseSummaryLst[i].TotalApproveAmount;
                                BTotalEligibleAmount.Text = result.ExpenseSummaryLst[i].TotalEligibleAmount;
                                LstB.ItemsSource = result.ExpenseSummaryLst[i].ExpenseLst;
                            }
                            else if (result.ExpenseSummaryLst[i].Title.Contains("C - Travel Lodging Expense"))
                            {
                                CTitle.Text = result.ExpenseSummaryLst[i].Title;
                                CTotalExpenseAmount.Text = result.ExpenseSummaryLst[i].TotalExpenseAmount;
                                CTotalApproveAmount.Text = result.ExpenseSummaryLst[i].TotalApproveAmount;
                                CTotalEligibleAmount.Text = result.ExpenseSummaryLst[i].TotalEligibleAmount;
                                LstC.ItemsSource = result.ExpenseSummaryLst[i].ExpenseLst;
                            }
                            else if (result.ExpenseSummaryLst[i].Title.Contains("D - Travel Meals Expense"))
                            {
                                DTitle.Text = result.ExpenseSummaryLst[i].Title;
                                DTotalExpenseAmount.Text = result.ExpenseSummaryLst[i].TotalExpenseAmount;
                                DTotalApproveAmount.Text = result.ExpenseSummaryLst[i].TotalApproveAmount;
                                DTotalEligibleAmount.Text = result.ExpenseSummaryLst[i].TotalEligibleAmount;
                                LstD.ItemsSource = result.ExpenseSummaryLst[i].ExpenseLst;
                            }
                            else if (result.ExpenseSummaryLst[i].Title.Contains("E - Travel Personal Conveyance Expense"))
                            {
                                ETitle.Text = result.ExpenseSummaryLst[i].Title;
                                ETotalExpenseAmount.Text = result.ExpenseSummaryLst[i].TotalExpenseAmount;
                                ETotalApproveAmount.Text = result.ExpenseSummaryLst[i].TotalApproveAmount;
                                ETotalEligibleAmount.Text = result.ExpenseSummaryLst[i].TotalEligibleAmount;
                                LstE.ItemsSource = result.ExpenseSummaryLst[i].ExpenseLst;
                            }
                            else if (result.ExpenseSummaryLst[i].Title.Contains("F - Travel Other Expense"))
                            {
                                FTitle.Text = result.ExpenseSummaryLst[i].Title;
                                FTotalExpenseAmount.Text = result.ExpenseSummaryLst[i].TotalExpenseAmount;
                                FTotalApproveAmount.Text = result.ExpenseSummaryLst[i].TotalApproveAmount;
                                FTotalEligibleAmount.Text = result.ExpenseSummaryLst[i].TotalEligibleAmount;
                                LstF.ItemsSource = result.ExpenseSummaryLst[i].ExpenseLst;
                            }
                        }
                    }
                    else if (result.Flag == false)
                    {
                        // A false Flag means there is no record, so the content is hidden and the
                        // no-record label is shown.
                        MainGrid.IsVisible = false;
                        NoRecordFoundA.IsVisible = true;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception ex)
            {
                // This also catches a null Title or ExpenseSummaryLst and any failure of the
                // request. The page keeps whatever labels and lists were set before the exception.
                Console.WriteLine(ex.Message);
            }
        }

    }
}
