/*
 * Loads, deletes and expands the sections of a travel expense claim page.
 * GetPersonalConvayanceExpense and GetTravelSummary fetch the personal conveyance items and the
 * per-section summary for strExpenseId1 and bind them to the page's lists and labels. Each Delete
 * method calls its section's delete service with an ID and, on success, reloads that section and
 * then the summary so the totals follow the deletion. GetTravelSummary also sets the GrandTotal
 * flag, which decides whether MaxImageTapped may open the summary grid, and fills the GrandLst
 * lists that DropDownTap shows or hides. The expand, drop-down and city tap handlers do nothing
 * while MainIndicator is running, and the fetch and delete methods write any exception to the
 * console instead of showing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.CommonClass;
using System.Globalization;
using System.Text.RegularExpressions;
using HRMS.AppResource;
using System.IO;

namespace HRMS.View.Travel
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Fetches the section E (personal conveyance) items for the current expense application,
        /// normalises each item for display, stores each in the local repository, and binds the
        /// list together with the section and grand totals.
        /// </summary>
        private async Task GetPersonalConvayanceExpense()
        {
            try
            {
                // The expense application ID is appended as a query string, so strExpenseId1 must
                // be set before this runs; a null result means the call failed and leads to the
                // server error alert at the end.
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectPersonalConvayance>(ServiceURL.GetPeronalConvayanceExpense + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (rootObject != null)
                {
                    // Flag true means the server returned items: the list is shown and the "no
                    // record" label hidden, and the other branch does the reverse.
                    if (rootObject.Flag)
                    {
                        lst_E.IsEnabled = true;
                        lst_E.IsVisible = true;
                        NoRecordFoundE.IsVisible = false;
                        // Running total of the items' ExpenseAmount values, shown as the section
                        // amount. For example, amounts "120.5", "" and "30" give 0 + 120.5 + 0 +
                        // 30 = 150.5, displayed as "150.50 ₹".
                        var ClaimAmountCount = 0.0;

                        // An empty GrandTotal from the server is shown as "0.00 ₹"; otherwise the
                        // server's text is shown with " ₹" added.
                        GrandTotalAmount.Text = "Grand Total : " + (string.IsNullOrEmpty(rootObject.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", rootObject.GrandTotal) + " ₹");

                        foreach (var Item in rootObject.SbTravelOtherExpenseList)
                        {
                            ClaimAmountCount += string.IsNullOrEmpty(Item.ExpenseAmount) ? 0.0 : Convert.ToDouble(Item.ExpenseAmount);
                            // Once the application's approval status contains "Already Approved",
                            // each item's buttons are hidden, so approved claims cannot be changed
                            // from this list.
                            if (!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved"))
                            {
                                Item.BtnVisibility = false;
                            }
                            else
                            {
                                Item.BtnVisibility = true;
                            }

                            // DicVehichleType is searched by value, in reverse: the server's
                            // vehicle type ID is replaced with the dictionary key that maps to it.
                            // Only a non-null key replaces the ID, so an unknown ID is left as it
                            // came.
                            var VehicleType = DicVehichleType.FirstOrDefault(x => x.Value == Item.VehicleTypeID).Key;
                            if (VehicleType != null) { Item.VehicleTypeID = VehicleType; }

                            // Empty eligible, expense and approved amounts become "0.00" so the
                            // list's bound labels always show a number.
                            if (string.IsNullOrEmpty(Item.EligibleAmount))
                            {
                                Item.EligibleAmount = "0.00";
                            }
                            if (string.IsNullOrEmpty(Item.ExpenseAmount))
                            {
                                Item.ExpenseAmount = "0.00";
                            }
                            if (string.IsNullOrEmpty(Item.ApprovedAmount))
                            {
                                Item.ApprovedAmount = "0.00";
                            }
                            // Exactly one of the image and no-image views is visible, depending on
                            // whether the item has an attachment link.
                            if (string.IsNullOrEmpty(Item.AttachementLink))
                            {
                                Item.ImageVisibity = false;
                                Item.NoImageVisibity = true;
                            }
                            else
                            {
                                Item.ImageVisibity = true;
                                Item.NoImageVisibity = false;
                            } 
                            // A link whose extension contains "pdf" in any letter case, for
                            // example "bill.PDF", is moved to PdfAttachMent, and AttachementLink
                            // is set to the literal "pdf". Bindings and handlers that open the
                            // attachment therefore see "pdf" rather than a file path.
                            if (!string.IsNullOrEmpty(Item.AttachementLink) && Path.GetExtension(Item.AttachementLink).ToLower().Contains("pdf"))
                            {
                                Item.PdfAttachMent = Item.AttachementLink;
                                Item.AttachementLink = "pdf";
                            }
                            // The ID gets the "E_" prefix, so a server ID of 15 becomes "E_15".
                            // This runs once per fetch because each call works on freshly fetched
                            // items.
                            Item.TravelOtherlExpenseID = "E_" + Item.TravelOtherlExpenseID;
                            Item.HeaderColor = Color.FromRgba(126, 126, 126, 50);
                            // The warning view is visible only when the server sent warning text
                            // for the item.
                            if (string.IsNullOrEmpty(Item.Warning))
                            {
                                Item.Visibility = false;
                            }
                            else
                            {
                                Item.Visibility = true;
                            }

                            if (string.IsNullOrEmpty(Item.ClaimAmount))
                            {
                                Item.ClaimAmount = "0.00";
                            }
                            // The item is stored locally under the application's ApplicationID,
                            // one insert for each item on every fetch.
                            if (AppFindObj != null)
                            {
                                MenuMaster.MenuMaster.repoPersonalConveyanceRepository.Insert(Item,AppFindObj.ApplicationID);
                            }
                           
                        }
                        // The date picker is set to one day after the first item's date. The date
                        // must be in dd/MM/yyyy form; any other form throws and is caught below,
                        // after the items were already changed and stored.
                        var ExpenseDate = DateTime.ParseExact(rootObject.SbTravelOtherExpenseList[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        DpckrExpense_E.Date = ExpenseDate.AddDays(1);
                        // The section amount is always the formatted sum, for example 150.5 shown
                        // as "150.50 ₹".
                        var FinalAmt = string.IsNullOrEmpty(ClaimAmountCount.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", ClaimAmountCount) + " ₹";
                        TotalAmount_E.Text = "Personal Conveyance Expense Amount : " + FinalAmt;

                        // On the first load the list is bound directly. On later loads the old
                        // collection is emptied first and the new one is then bound, so the list
                        // view shows the fresh items.
                        if (lst_E.ItemsSource == null)
                        {
                            PersonalConvayance = rootObject.SbTravelOtherExpenseList;
                            lst_E.ItemsSource = PersonalConvayance;
                        }
                        else
                        {
                            if (PersonalConvayance.Count != 0)
                            {
                                PersonalConvayance.Clear();
                            }
                            PersonalConvayance = rootObject.SbTravelOtherExpenseList;
                            lst_E.ItemsSource = PersonalConvayance;
                        }
                    }
                    else if (!rootObject.Flag)
                    {
                        // No items: the grand total is still shown from the response, the section
                        // amount is shown as zero, and the list is replaced by the "no record"
                        // label.
                        GrandTotalAmount.Text = "Grand Total : " + (string.IsNullOrEmpty(rootObject.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", rootObject.GrandTotal) + " ₹");

                        // With no items to take a date from, the picker falls back to the trip's
                        // start date, parsed as dd/MM/yyyy, and is left unchanged if that date is
                        // empty.
                        if (!string.IsNullOrEmpty(AppFindObj.TravelFromDate))
                        {
                            var ExpenseDate = DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            DpckrExpense_E.Date = ExpenseDate;
                        }
                        TotalAmount_E.Text = "Personal Conveyance Expense Amount : " + "0.00 ₹";

                        // A previously bound list is emptied and rebound to the response's list,
                        // so items deleted on the server do not stay on screen even while the list
                        // is hidden.
                        if (PersonalConvayance != null)
                        {
                            PersonalConvayance.Clear();
                            PersonalConvayance = rootObject.SbTravelOtherExpenseList;
                            lst_E.ItemsSource = PersonalConvayance;
                        }
                        lst_E.IsEnabled = false;
                        lst_E.IsVisible = false;
                        NoRecordFoundE.IsVisible = true;
                    }
                }
                else
                {
                    // A null response is the only case that alerts the user; exceptions are only
                    // written to the console.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a parse error or a network exception, stops the update
                // where it happened, so labels and the list may be partly refreshed.
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Fetches the expense summary, grouped by section, and fills the A–F summary titles,
        /// totals and detail lists. It also sets GrandTotal, which MaxImageTapped checks before it
        /// opens the summary grid.
        /// </summary>
        public async Task GetTravelSummary()
        {
            try
            {
                var rootObject = await GetResponseFromWebService.GetResponse<RootExpenseSummary>(ServiceURL.GetExpenseSummary + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        // GrandTotal true allows the summary grid to be expanded; each failure
                        // path below sets it to false and disables the expand control.
                        GrandTotal = true;
                        GrandTotalMaxMin.IsEnabled = true;

                        // Each summary row starts with its details collapsed.
                        foreach (var Item in rootObject.ExpenseSummaryLst)
                        {
                            Item.DetailVisibility = false;
                        }

                        // Each server section is matched to its A–F controls by a substring of its
                        // Title. A section whose title matches none is skipped, and A–F controls
                        // with no matching section keep whatever they showed before.
                        for (int i = 0; i < rootObject.ExpenseSummaryLst.Count; i++)
                        {
                            // The else-if order makes the first matching title win, so a title
                            // containing two of these phrases fills only the earlier section.
                            if (rootObject.ExpenseSummaryLst[i].Title.Contains("A - Travel Mode Expense"))
                            {
                                ATitle.Text = rootObject.ExpenseSummaryLst[i].Title;
                                ATotalExpenseAmount.Text = rootObject.ExpenseSummaryLst[i].TotalExpenseAmount;
                                ATotalApproveAmount.Text = rootObject.ExpenseSummaryLst[i].TotalApproveAmount;
                                ATotalEligibleAmount.Text = rootObject.ExpenseSummaryLst[i].TotalEligibleAmount;
                                GrandLstA.ItemsSource = rootObject.ExpenseSummaryLst[i].ExpenseLst;
                            }

                            else if (rootObject.ExpenseSummaryLst[i].Title.Contains("B - Conveyance – Auto / Taxi Expense"))
                            {
                                BTitle.Text = rootObject.ExpenseSummaryLst[i].Title;
                                BTotalExpenseAmount.Text = rootObject.ExpenseSummaryLst[i].TotalExpenseAmount;
                                BTotalApproveAmount.Text = rootObject.ExpenseSummaryLst[i].TotalApproveAmount;
                                BTotalEligibleAmount.Text = rootObject.ExpenseSummaryLst[i].TotalEligibleAmount;
                                // Setting ItemsSource here is what makes DropDownTap willing to
                                // toggle this list; a list left at null never opens.
                                GrandLstB.ItemsSource = rootObject.ExpenseSummaryLst[i].ExpenseLst;
                            }

                            else if (rootObject.ExpenseSummaryLst[i].Title.Contains("C - Travel Lodging Expense"))
                            {
                                CTitle.Text = rootObject.ExpenseSummaryLst[i].Title;
                                CTotalExpenseAmount.Text = rootObject.ExpenseSummaryLst[i].TotalExpenseAmount;
                                CTotalApproveAmount.Text = rootObject.ExpenseSummaryLst[i].TotalApproveAmount;
                                CTotalEligibleAmount.Text = rootObject.ExpenseSummaryLst[i].TotalEligibleAmount;
                                GrandLstC.ItemsSource = rootObject.ExpenseSummaryLst[i].ExpenseLst;
                            }

                            else if (rootObject.ExpenseSummaryLst[i].Title.Contains("D - Travel Meals Expense"))
                            {
                                DTitle.Text = rootObject.ExpenseSummaryLst[i].Title;
                                DTotalExpenseAmount.Text = rootObject.ExpenseSummaryLst[i].TotalExpenseAmount;
                                DTotalApproveAmount.Text = rootObject.ExpenseSummaryLst[i].TotalApproveAmount;
                                DTotalEligibleAmount.Text = rootObject.ExpenseSummaryLst[i].TotalEligibleAmount;
                                GrandLstD.ItemsSource = rootObject.ExpenseSummaryLst[i].ExpenseLst;
                            }

                            else if (rootObject.ExpenseSummaryLst[i].Title.Contains("E - Travel Personal Conveyance Expense"))
                            {
                                ETitle.Text = rootObject.ExpenseSummaryLst[i].Title;
                                ETotalExpenseAmount.Text = rootObject.ExpenseSummaryLst[i].TotalExpenseAmount;
                                ETotalApproveAmount.Text = rootObject.ExpenseSummaryLst[i].TotalApproveAmount;
                                ETotalEligibleAmount.Text = rootObject.ExpenseSummaryLst[i].TotalEligibleAmount;
                                GrandLstE.ItemsSource = rootObject.ExpenseSummaryLst[i].ExpenseLst;
                            }

                            else if (rootObject.ExpenseSummaryLst[i].Title.Contains("F - Travel Other Expense"))
                            {
                                FTitle.Text = rootObject.ExpenseSummaryLst[i].Title;
                                FTotalExpenseAmount.Text = rootObject.ExpenseSummaryLst[i].TotalExpenseAmount;
                                FTotalApproveAmount.Text = rootObject.ExpenseSummaryLst[i].TotalApproveAmount;
                                FTotalEligibleAmount.Text = rootObject.ExpenseSummaryLst[i].TotalEligibleAmount;
                                GrandLstF.ItemsSource = rootObject.ExpenseSummaryLst[i].ExpenseLst;
                            }
                        }
                    }
                    else if (!rootObject.Flag)
                    {
                        GrandTotal = false;
                        GrandTotalMaxMin.IsEnabled = false;
                    }
                }
                else
                {
                    // A null response disables the grand total the same way as Flag false, with no
                    // alert.
                    GrandTotal = false;
                    GrandTotalMaxMin.IsEnabled = false;
                }
            }
            catch (Exception e)
            {
                
                   // An exception also disables the grand total, so a half-filled summary cannot
                   // be expanded.
                   GrandTotal = false;
                    GrandTotalMaxMin.IsEnabled = false;
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deletes a travel mode entry by ID and then reloads the travel mode list and the summary,
        /// in that order, so the section and the totals both reflect the deletion.
        /// </summary>
        private async Task DeleteTravelMode(string travelExpenseID)
        {
            try
            {
                // The ID is sent in the TravelExpenseAppId query parameter, the same name that
                // most of the other delete calls use.
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectDeleteMsg>(ServiceURL.DeleteTravelMode + "?TravelExpenseAppId=" + travelExpenseID);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        // On success the server's message is shown as a short toast. The two
                        // reloads run one after the other, so a failure in the first does not stop
                        // the second from being attempted.
                        HelperToast.ShortMessage(rootObject.Message);
                        await GetTravelModeExpense();
                        await GetTravelSummary();
                    }
                    else
                    {
                        // Flag false means the server refused the deletion; its own message is
                        // shown to the user.
                        await DisplayAlert(AppResource.AppResources.LMessage, rootObject.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    // A null response means the service could not be reached or read, so a generic
                    // server error is shown.
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                // An exception here skips both reloads, so the lists keep showing the state from
                // before the call.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deletes a local conveyance entry and, on success, reloads the local conveyance list and
        /// then the summary.
        /// </summary>
        private async Task DeleteLocalConveyance(string travelExpenseID)
        {
            try
            {
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectDeleteMsg>(ServiceURL.DeleteLocalConvayance + "?TravelExpenseAppId=" + travelExpenseID);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        HelperToast.ShortMessage(rootObject.Message);
                        await GetLocalConveyanceExpense();
                        await GetTravelSummary();
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, rootObject.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deletes a lodging entry and, on success, reloads the lodging list and then the summary.
        /// </summary>
        private async Task DeleteTravelLodging(string travelExpenseID)
        {
            try
            {
                // Unlike the other delete calls, this service takes the ID in a
                // TravelLoadgingExpenseID query parameter.
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectDeleteMsg>(ServiceURL.DeleteTravelLodging + "?TravelLoadgingExpenseID=" + travelExpenseID);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        HelperToast.ShortMessage(rootObject.Message);
                        await GetTravelLodgingExpense();
                        await GetTravelSummary();
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, rootObject.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deletes a meals entry and, on success, reloads the meals list and then the summary.
        /// </summary>
        private async Task DeleteTravelMeals(string travelExpenseID)
        {
            try
            {
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectDeleteMsg>(ServiceURL.DeleteTravelMeal + "?TravelExpenseAppId=" + travelExpenseID);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        HelperToast.ShortMessage(rootObject.Message);
                        await GetTravelMealsExpense();
                        await GetTravelSummary();
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, rootObject.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deletes a personal conveyance entry and, on success, reloads through
        /// GetPersonalConvayanceExpense and then the summary, which also stores the refreshed items
        /// locally again.
        /// </summary>
        private async Task DeletePersonalConvayance(string travelExpenseID)
        {
            try
            {
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectDeleteMsg>(ServiceURL.DeletePersonalConvayance + "?TravelExpenseAppId=" + travelExpenseID);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        HelperToast.ShortMessage(rootObject.Message);
                        await GetPersonalConvayanceExpense();
                        await GetTravelSummary();
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, rootObject.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deletes an "other" expense entry and, on success, reloads the other expense list and
        /// then the summary.
        /// </summary>
        private async Task DeleteTravelOther(string travelExpenseID)
        {
            try
            {
                var rootObject = await GetResponseFromWebService.GetResponse<RootObjectDeleteMsg>(ServiceURL.DeleteTravelOthers + "?TravelExpenseAppId=" + travelExpenseID);
                if (rootObject != null)
                {
                    if (rootObject.Flag)
                    {
                        HelperToast.ShortMessage(rootObject.Message);
                        await GetTravelOtherExpense();
                        await GetTravelSummary();
                    }
                    else
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, rootObject.Message, AppResource.AppResources.LOK);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        
        
        /// <summary>
        /// Expands or collapses one section form (A–F), or the grand total grid, chosen by the
        /// tapped StackLayout's ClassId, and switches its icon between plus (collapsed) and minus
        /// (expanded).
        /// </summary>
        public void MaxImageTapped(object sender, EventArgs args)
        {
            if (!MainIndicator.IsRunning)
            {
                var MaxMinStack = sender as StackLayout;
                // The stack is disabled while the toggle runs and enabled again at the end, so
                // repeated taps are ignored in the meantime.
                MaxMinStack.IsEnabled = false;

                // ClassId values "MaxMin_A" to "MaxMin_F" select forms A–F; any other value
                // changes nothing except the brief disable.
                if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "MaxMin_A")
                {

                    if (FormA.IsVisible)
                    {
                        FormA.IsVisible = false;
                        MaxImage_A.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        FormA.IsVisible = true;
                        MaxImage_A.Source = AppResources.ImgMinus;
                    }
                }
                else if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "MaxMin_B")
                {

                    if (FormB.IsVisible)
                    {
                        FormB.IsVisible = false;
                        MaxImage_B.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        FormB.IsVisible = true;
                        MaxImage_B.Source = AppResources.ImgMinus;
                    }
                }
                else if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "MaxMin_C")
                {

                    if (FormC.IsVisible)
                    {
                        FormC.IsVisible = false;
                        MaxImage_C.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        FormC.IsVisible = true;
                        MaxImage_C.Source = AppResources.ImgMinus;
                    }
                }
                else if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "MaxMin_D")
                {

                    if (FormD.IsVisible)
                    {
                        FormD.IsVisible = false;
                        MaxImage_D.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        FormD.IsVisible = true;
                        MaxImage_D.Source = AppResources.ImgMinus;
                    }
                }
                else if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "MaxMin_E")
                {

                    if (FormE.IsVisible)
                    {
                        FormE.IsVisible = false;
                        MaxImage_E.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        FormE.IsVisible = true;
                        MaxImage_E.Source = AppResources.ImgMinus;
                    }
                }
                else if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "MaxMin_F")
                {

                    if (FormF.IsVisible)
                    {
                        FormF.IsVisible = false;
                        MaxImage_F.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        FormF.IsVisible = true;
                        MaxImage_F.Source = AppResources.ImgMinus;
                    }
                }

                else if (MaxMinStack.ClassId != null && MaxMinStack.ClassId == "GrantTotal" && GrandTotal == true)
                {

                    // Reached only for ClassId "GrantTotal" while GrandTotal is true; after a
                    // failed summary load the tap changes nothing.
                    if (GridSummary.IsVisible)
                    {
                        GridSummary.IsVisible = false;
                        GrandTotalMaxImage.Source = AppResources.ImgPlus;
                    }
                    else
                    {
                        GridSummary.IsVisible = true;
                        GrandTotalMaxImage.Source = AppResources.ImgMinus;
                    }
                }

                // Enabled again on every path, including when no ClassId matched.
                MaxMinStack.IsEnabled = true;
            }
        }
        
        /// <summary>
        /// Shows or hides one summary section's detail list and its separator together, chosen by
        /// the tapped Grid's ClassId "A" to "F". A tap is ignored when the sender is not a Grid,
        /// has an empty ClassId, or the loader is running.
        /// </summary>
        public void DropDownTap(object sender, EventArgs args)
        {
            if (!MainIndicator.IsRunning)
            {
                try
                {
                    var SelectedMode = sender as Grid;
                    if (SelectedMode != null && !string.IsNullOrEmpty(SelectedMode.ClassId))
                    {
                        switch (SelectedMode.ClassId)
                        {
                            case "A":
                                // A list whose ItemsSource was never set by GetTravelSummary stays
                                // hidden, so a tap on a section with no data changes nothing.
                                if (GrandLstA.ItemsSource != null)
                                {
                                    if (GrandLstA.IsVisible)
                                    {
                                        GrandLstA.IsVisible = false;
                                        SeperatorA.IsVisible = false;
                                    }
                                    else
                                    {
                                        GrandLstA.IsVisible = true;
                                        SeperatorA.IsVisible = true;

                                    }
                                }
                                break;
                            case "B":
                                if (GrandLstB.ItemsSource != null)
                                {
                                    if (GrandLstB.IsVisible)
                                    {
                                        GrandLstB.IsVisible = false;
                                        SeperatorB.IsVisible = false;
                                    }
                                    else
                                    {
                                        GrandLstB.IsVisible = true;
                                        SeperatorB.IsVisible = true;

                                    }
                                }
                                break;
                            case "C":
                                if (GrandLstC.ItemsSource != null)
                                {
                                    if (GrandLstC.IsVisible)
                                    {
                                        GrandLstC.IsVisible = false;
                                        SeperatorC.IsVisible = false;
                                    }
                                    else
                                    {
                                        GrandLstC.IsVisible = true;
                                        SeperatorC.IsVisible = true;

                                    }
                                }
                                break;
                            case "D":
                                if (GrandLstD.ItemsSource != null)
                                {
                                    if (GrandLstD.IsVisible)
                                    {
                                        GrandLstD.IsVisible = false;
                                        SeperatorD.IsVisible = false;
                                    }
                                    else
                                    {
                                        GrandLstD.IsVisible = true;
                                        SeperatorD.IsVisible = true;

                                    }
                                }
                                break;
                            case "E":
                                if (GrandLstE.ItemsSource != null)
                                {
                                    if (GrandLstE.IsVisible)
                                    {
                                        GrandLstE.IsVisible = false;
                                        SeperatorE.IsVisible = false;
                                    }
                                    else
                                    {
                                        GrandLstE.IsVisible = true;
                                        SeperatorE.IsVisible = true;

                                    }
                                }
                                break;
                            case "F":
                                if (GrandLstF.ItemsSource != null)
                                {
                                    if (GrandLstF.IsVisible)
                                    {
                                        GrandLstF.IsVisible = false;
                                        SeperatorF.IsVisible = false;
                                    }
                                    else
                                    {
                                        GrandLstF.IsVisible = true;
                                        SeperatorF.IsVisible = true;
                                    }
                                }
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }

            }
        }
        
        /// <summary>
        /// Opens the city search page when the tapped Frame's ClassId equals the localized travel
        /// city label, passing the application's country ID.
        /// </summary>
        public async void AutoCompTap(object sender, EventArgs args)
        {
            if (!MainIndicator.IsRunning)
            {
                var SelectedObj = sender as Frame;
                if (SelectedObj != null)
                {
                    // The frame is disabled during navigation so a second tap cannot start another
                    // push before the first completes.
                    SelectedObj.IsEnabled = false;
                    if (SelectedObj.ClassId != null && SelectedObj.ClassId == AppResources.LTravelCity)
                    {
                        // The page is pushed only if the top of the navigation stack is not
                        // already an AutoCompleteView, so quick repeated taps do not stack two
                        // search pages.
                        if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(AutoCompleteView))
                        {
                            await Navigation.PushAsync(new AutoCompleteView(SelectedObj.ClassId, AppFindObj.CountryID, ""));
                        }
                    }
                    
                    // Enabled again after the push has been awaited, or at once when the ClassId
                    // does not match.
                    SelectedObj.IsEnabled = true;
                }
            }
        }
        
        /// <summary>
        /// Attached as a tap handler but has no effect when called.
        /// </summary>
        public void BrowsedImageTapped(object sender, EventArgs args)
        {

        }
        
        /// <summary>
        /// Cleans the lodging days entry as the user types: a trailing character is dropped when
        /// the text contains "N", "-" or ".", and anything that is not a letter, digit, underscore,
        /// dot or hyphen is then removed.
        /// </summary>
        private void OnLodgingDaysChanged(object sender, EventArgs e)
        {
            var entry = sender as Entry;
            string val = entry.Text; //Remove Decimal(.) and Hyphen(-) Value  
            // Only the last character is removed, which is the one just typed when the user types
            // at the end. For example, "12." becomes "12" and "3-" becomes "3".
            if (val.Contains("N") || val.Contains("-") || val.Contains("."))
            {
                val = val.Remove(val.Length - 1);
            }
            // The half-second timeout makes a slow match throw RegexMatchTimeoutException instead
            // of blocking typing. An input like "1 2" has its space removed and becomes "12".
            val = Regex.Replace(val, @"[^\w\.-]", "", RegexOptions.None, TimeSpan.FromSeconds(0.5));
            // Writing Text back raises this handler again, but the cleaned text then contains
            // nothing to remove, so the second pass leaves it as it is.
            entry.Text = val;
        }
    }
}
