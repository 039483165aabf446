/*
 * Loads the five sections of one travel-expense claim (travel mode, local conveyance, lodging,
 * meals and other expenses) from the web service and fills the page with them. Each method asks
 * for its section by strExpenseId1. It reads AppFindObj for the approval status, the fallback
 * travel date and the ApplicationID, so both fields must be set before any of these methods is
 * called. When Flag is true, each row is given display flags, its empty amounts become "0.00", its
 * ID gets a section prefix, and it is inserted into a local repository. The method then sets a
 * date picker, a section total and the list binding. When Flag is false, the section is hidden and
 * its total set to zero. All five write the one shared GrandTotalAmount label, and every exception
 * is caught and logged to the console.
 */
using HRMS.AppResource;
// using HRMS.CustomCell;
// using HRMS.DBLOgic.DataRepository;
using HRMS.Interface;
using HRMS.ServiceClasses;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Fetches the travel-mode rows, processes and caches each one, and binds them to lst_A. A
        /// false Flag hides lst_A and shows NoRecordFoundA instead. Of the five lists, only this
        /// one sets Listtype on its rows.
        /// </summary>
        async System.Threading.Tasks.Task GetTravelModeExpense()
        {
            try
            {
                // The claim ID is appended as a query parameter. For example, strExpenseId1 set to
                // 57 requests ServiceURL.GetTravelModeExpense followed by
                // "?TravelExpenseApplicationID=57". The JSON is read into RootObjectTravelExpense,
                // and a null result goes to the alert branch at the end.
                ServiceClasses.ServiceClasses.RootObjectTravelExpense obj = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectTravelExpense>(ServiceURL.GetTravelModeExpense + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (obj != null)
                {
                    if (obj.Flag)
                    {
                        // The list is shown before any row is processed, so if a later step
                        // throws, lst_A stays visible and NoRecordFoundA stays hidden.
                        lst_A.IsEnabled = true;
                        lst_A.IsVisible = true;
                        NoRecordFoundA.IsVisible = false;

                        // The section sum is built from each row's Amount and is kept apart from
                        // the server's GrandTotal, so the two labels can show different figures.
                        double dblTotalGA = 0.0;
                        // GrandTotal is a string, so "{0:0.00}" leaves its text as it is and does
                        // no rounding. For example, "1234.5" shows as "1234.5 ₹". By contrast, the
                        // section total below is a double and gets two decimals.
                        string strGrandTotalA = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        // All five methods write this same label, so it shows the GrandTotal from
                        // whichever call reached this point last.
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalA;

                        foreach (var Item in obj.SbTravelExpenseList)
                        {
                            // The marker "A" is set only on travel-mode rows. The other four lists
                            // leave Listtype as the server sent it.
                            Item.Listtype = "A";
                            dblTotalGA = dblTotalGA + Convert.ToDouble(Item.Amount);
                            // The "A_" prefix keeps IDs from the five lists apart once they share
                            // one page; lists B, C, D and F use "B_", "C_", "D_" and "F_". Any
                            // code that reads these IDs back has to strip the prefix.
                            Item.TravelModeExpenseID = "A_" + Item.TravelModeExpenseID;
                            // Every row gets the same grey header. The alpha of 50 out of 255
                            // makes it about 20 percent opaque.
                            Item.HeaderColor = Color.FromRgba(126, 126, 126, 50);

                            // Rows get approve buttons only while the claim's status text does not
                            // contain "Already Approved". The check is by substring and is
                            // case-sensitive.
                            if (!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved"))
                            {
                                Item.BtnVisibility = false;
                            }
                            else
                            {
                                Item.BtnVisibility = true;
                            }


                            // Only a null or empty ApproveAmount is replaced. Any other text,
                            // numeric or not, is kept as it is.
                            Item.ApproveAmount = string.IsNullOrEmpty(Item.ApproveAmount) ? "0.00" : Item.ApproveAmount;

                            // The two flags are always opposite, so each row shows either the
                            // attachment view or the no-attachment view, never both.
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

                            // A PDF link is moved into PdfAttachMent and AttachementLink becomes
                            // the marker "pdf". After this, AttachementLink no longer holds the
                            // real path, so the stored row carries the marker, not the link. The
                            // image flags above were set first, so a PDF still counts as having an
                            // attachment.
                            if (!string.IsNullOrEmpty(Item.AttachementLink) && Path.GetExtension(Item.AttachementLink).ToLower().Contains("pdf"))
                            {
                                Item.PdfAttachMent = Item.AttachementLink;
                                Item.AttachementLink = "pdf";
                            }

                            // Any non-empty Warning text turns the row's Visibility flag on. A
                            // null or empty Warning turns it off.
                            if (string.IsNullOrEmpty(Item.Warning))
                            {
                                Item.Visibility = false;
                            }
                            else
                            {
                                Item.Visibility = true;
                            }
                            // EligibleAmount and ClaimAmount get the same "0.00" default. They are
                            // not added to the section sum.
                            Item.EligibleAmount = string.IsNullOrEmpty(Item.EligibleAmount) ? "0.00" : Item.EligibleAmount;

                            Item.ClaimAmount = string.IsNullOrEmpty(Item.ClaimAmount) ? "0.00" : Item.ClaimAmount;

                            // AppFindObj is dereferenced a few lines up, so a null value has
                            // already caused an exception before this check.
                            if (AppFindObj != null)
                            {
                                // Each processed row is inserted into the local table under the
                                // claim's ApplicationID. Calling this again for the same claim
                                // inserts the rows again.
                                MenuMaster.MenuMaster.repoTravelModeRepository.Insert(Item, AppFindObj.ApplicationID);
                            }

                        }

                        // Only reached when Flag is true; an empty list would throw here, and the
                        // catch below would then leave the date and section total unset even
                        // though rows and Grand Total are already filled.
                        DateTime date = System.DateTime.ParseExact(obj.SbTravelExpenseList[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                        // The picker starts one day after the first row's date, the first row
                        // being whatever the server put first. For example, "14/03/2024" gives 15
                        // March 2024.
                        DpckrTravelDate_A.Date = date.AddDays(1.0);

                        // A double's ToString is never empty, so the "0.00 ₹" branch never runs.
                        // For example, totals of 150 and 75.5 show as "225.50 ₹".
                        string strT_A = string.IsNullOrEmpty(dblTotalGA.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", (dblTotalGA)) + " ₹";
                        // string.Format also follows the current culture, so on a device that uses
                        // a comma decimal separator the total appears as "225,50 ₹".
                        TotalAmount_A.Text = "Travel Mode Expense Amount : " + strT_A;



                        // The list is bound to the same List instance that was just filled, so the
                        // view shows the rows with their prefixed IDs and flags.
                        if (lst_A.ItemsSource == null)
                        {
                            // On the first load the field and ItemsSource both point to the
                            // server's list, so this list and TravelExpensetemp are one object.
                            TravelExpensetemp = obj.SbTravelExpenseList;
                            lst_A.ItemsSource = TravelExpensetemp;
                        }
                        else
                        {
                            // Clear() empties the old list before the reference is swapped. That
                            // matters only if something else still holds the old list.
                            TravelExpensetemp.Clear();

                            // On later loads the field is pointed at the new server list and lst_A
                            // is rebound to it.
                            TravelExpensetemp = obj.SbTravelExpenseList;
                            lst_A.ItemsSource = TravelExpensetemp;
                        }


                    }
                    else if (!obj.Flag)
                    {
                        // With Flag false, the server's GrandTotal is still shown, using the same
                        // string formatting as the true branch.
                        string strGrandTotalA = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalA;

                        // With no rows, the picker takes the claim's travel start date with no day
                        // added. For example, "14/03/2024" gives 14 March 2024.
                        if (!string.IsNullOrEmpty(AppFindObj.TravelFromDate))
                        {
                            // ParseExact needs dd/MM/yyyy and throws on any other shape, which
                            // skips the hiding of the list that follows.
                            DateTime date = System.DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            DpckrTravelDate_A.Date = date;
                        }

                        // The section total is reset only after the date parse, so an unreadable
                        // TravelFromDate leaves the old section total on screen.
                        TotalAmount_A.Text = "Travel Mode Expense Amount : 0.00 ₹";

                        // TravelExpensetemp stays null until a Flag-true load has bound it, so on
                        // a first empty response ItemsSource is not touched.
                        if (TravelExpensetemp != null)
                        {
                            TravelExpensetemp.Clear();

                            // The list from the server may be null here, and then the list is
                            // bound to null.
                            TravelExpensetemp = obj.SbTravelExpenseList;
                            lst_A.ItemsSource = TravelExpensetemp;
                        }
                        // These three lines run last in the branch. An exception in any earlier
                        // step leaves lst_A as it was.
                        lst_A.IsEnabled = false;
                        lst_A.IsVisible = false;
                        NoRecordFoundA.IsVisible = true;
                    }
                }
                else
                {
                    // A null response, for example a failed call, shows a server error. The list
                    // and totals keep whatever they held before.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the page can stay partly updated.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the travel-mode list, but for local conveyance. These rows keep Listtype
        /// unchanged and use the "B_" prefix.
        /// </summary>
        async System.Threading.Tasks.Task GetLocalConveyanceExpense()
        {
            try
            {
                // Calls the local-conveyance endpoint with the same claim query parameter and
                // reads the result into RootObjectTravelExpense, the same type the travel-mode
                // list uses.
                ServiceClasses.ServiceClasses.RootObjectTravelExpense obj = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectTravelExpense>(ServiceURL.GetLocalConvayanceExpense + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (obj != null)
                {
                    if (obj.Flag)
                    {
                        // As in the travel-mode list, lst_B is shown before its rows are
                        // processed.
                        lst_B.IsEnabled = true;
                        lst_B.IsVisible = true;
                        NoRecordFoundB.IsVisible = false;

                        // The section sum for lst_B starts at zero on every call, so repeated
                        // loads do not add up across calls.
                        double dblTotalGA_B = 0.0;
                        string strGrandTotalB = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalB;


                        // The rows are changed in place, so the list later bound to lst_B holds
                        // these changed objects.
                        foreach (var Item in obj.SbTravelExpenseList)
                        {
                            // The sum reads Amount before the empty-to-"0.00" default below is
                            // applied, so an empty Amount throws here rather than counting as
                            // zero.
                            dblTotalGA_B = dblTotalGA_B + Convert.ToDouble(Item.Amount);
                            // Approval buttons are hidden only when ApprovalStatus contains the
                            // exact text "Already Approved", as in the other four lists.
                            if (!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved"))
                            {
                                Item.BtnVisibility = false;
                            }
                            else
                            {
                                Item.BtnVisibility = true;
                            }


                            // An empty ApproveAmount becomes "0.00" here. Unlike Amount, it is not
                            // part of the section sum.
                            Item.ApproveAmount = string.IsNullOrEmpty(Item.ApproveAmount) ? "0.00" : Item.ApproveAmount;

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

                            // The extension test uses Contains, not equality, so any extension
                            // containing "pdf" in lower case counts as a PDF.
                            if (!string.IsNullOrEmpty(Item.AttachementLink) && Path.GetExtension(Item.AttachementLink).ToLower().Contains("pdf"))
                            {
                                Item.PdfAttachMent = Item.AttachementLink;
                                Item.AttachementLink = "pdf";
                            }

                            // Here the "B_" prefix is added after the attachment handling. The
                            // order has no effect on the result, because the two steps touch
                            // different fields.
                            Item.TravelModeExpenseID = "B_" + Item.TravelModeExpenseID;
                            Item.HeaderColor = Color.FromRgba(126, 126, 126, 50);

                            if (string.IsNullOrEmpty(Item.Warning))
                            {
                                Item.Visibility = false;
                            }
                            else
                            {
                                Item.Visibility = true;
                            }


                            // This default runs after the sum, so it affects only the text that is
                            // displayed and cached.
                            Item.Amount = string.IsNullOrEmpty(Item.Amount) ? "0.00" : Item.Amount;
                            // Only EligibleAmount and ClaimAmount are defaulted here. They feed
                            // neither total.
                            Item.EligibleAmount = string.IsNullOrEmpty(Item.EligibleAmount) ? "0.00" : Item.EligibleAmount;
                            Item.ClaimAmount = string.IsNullOrEmpty(Item.ClaimAmount) ? "0.00" : Item.ClaimAmount;

                            if (AppFindObj != null)
                            {
                                // Rows go to repoLocalConveyanceRepository under the claim's
                                // ApplicationID, one insert for each row on each call.
                                MenuMaster.MenuMaster.repoLocalConveyanceRepository.Insert(Item, AppFindObj.ApplicationID);
                            }
                        }

                        // For example, Amounts "40" and "60.25" give a sum of 100.25, shown as
                        // "100.25 ₹".
                        string strT_B = string.IsNullOrEmpty(dblTotalGA_B.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", (dblTotalGA_B)) + " ₹";
                        TotalAmount_B.Text = "Conveyance Auto/Taxi Expense Amount : " + strT_B;

                        // An empty list throws here too. The rows and totals above are already
                        // applied by then.
                        DateTime date = System.DateTime.ParseExact(obj.SbTravelExpenseList[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                        // The conveyance picker starts one day after the first row's ExpenseDate,
                        // the same as the travel-mode picker.
                        DpckrTravelDate_B.Date = date.AddDays(1.0);

                        // A null ItemsSource means lst_B has never been bound. In that case there
                        // is no old LocalConvayance list to clear.
                        if (lst_B.ItemsSource == null)
                        {
                            LocalConvayance = obj.SbTravelExpenseList;
                            lst_B.ItemsSource = LocalConvayance;
                        }
                        else
                        {
                            LocalConvayance.Clear();

                            LocalConvayance = obj.SbTravelExpenseList;
                            lst_B.ItemsSource = LocalConvayance;
                        }

                    }
                    else if (!obj.Flag)
                    {
                        // This is the same Grand Total handling as the true branch, so an empty
                        // section still shows the server's total for the claim.
                        string strGrandTotalB = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalB;

                        // The fallback date is parsed as dd/MM/yyyy. An empty TravelFromDate skips
                        // this step and leaves the picker's date unchanged.
                        if (!string.IsNullOrEmpty(AppFindObj.TravelFromDate))
                        {
                            DateTime date = System.DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            DpckrTravelDate_B.Date = date;
                        }

                        TotalAmount_B.Text = "Conveyance Auto/Taxi Expense Amount : 0.00 ₹";

                        // This runs only after an earlier Flag-true load has set LocalConvayance.
                        // It rebinds lst_B to whatever list the server sent, which may be null.
                        if (LocalConvayance != null)
                        {
                            LocalConvayance.Clear();

                            LocalConvayance = obj.SbTravelExpenseList;
                            lst_B.ItemsSource = LocalConvayance;
                        }
                        // lst_B is disabled and hidden, and NoRecordFoundB is shown in its place.
                        lst_B.IsEnabled = false;
                        lst_B.IsVisible = false;
                        NoRecordFoundB.IsVisible = true;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Lodging rows sum ExpenseAmount and use AttachmentLink (spelled differently from the
        /// other lists) and the "C_" prefix.
        /// </summary>
        async System.Threading.Tasks.Task GetTravelLodgingExpense()
        {
            try
            {
                // Lodging uses its own root type, RootObjectTravelLoadging, whose rows are in
                // SbTravelLoadgingExpenseList.
                ServiceClasses.ServiceClasses.RootObjectTravelLoadging obj = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectTravelLoadging>(ServiceURL.GetTravelLodgingExpense + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (obj != null)
                {
                    if (obj.Flag)
                    {
                        lst_C.IsEnabled = true;
                        lst_C.IsVisible = true;
                        NoRecordFoundC.IsVisible = false;

                        // The lodging sum starts at zero and is built from ExpenseAmount, not
                        // Amount.
                        double dblTotalGA_C = 0.0;
                        string strGrandTotalC = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalC;

                        foreach (var Item in obj.SbTravelLoadgingExpenseList)
                        {
                            // ExpenseAmount is summed before it is defaulted to "0.00" a few lines
                            // down, so an empty value counts as 0 here.
                            dblTotalGA_C = dblTotalGA_C + (string.IsNullOrEmpty(Item.ExpenseAmount) ? 0.0 : Convert.ToDouble(Item.ExpenseAmount));

                            // The approval check reads AppFindObj once for each row. The status
                            // cannot change during the loop, so every row gets the same button
                            // flag.
                            if (!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved"))
                            {
                                Item.BtnVisibility = false;
                            }
                            else
                            {
                                Item.BtnVisibility = true;
                            }

                            // All three amount fields get their "0.00" default here. ExpenseAmount
                            // was already added to the sum a few lines above.
                            Item.ApproveAmount = string.IsNullOrEmpty(Item.ApproveAmount) ? "0.00" : Item.ApproveAmount;
                            Item.EligibleAmount = string.IsNullOrEmpty(Item.EligibleAmount) ? "0.00" : Item.EligibleAmount;
                            Item.ExpenseAmount = string.IsNullOrEmpty(Item.ExpenseAmount) ? "0.00" : Item.ExpenseAmount;

                            // Lodging rows keep their link in AttachmentLink. The flag logic is
                            // the same as in the other lists.
                            if (string.IsNullOrEmpty(Item.AttachmentLink))
                            {
                                Item.ImageVisibity = false;
                                Item.NoImageVisibity = true;
                            }
                            else
                            {
                                Item.ImageVisibity = true;
                                Item.NoImageVisibity = false;
                            }


                            // A PDF link is moved into PdfAttachMent, and AttachmentLink is set to
                            // "pdf", just as the other lists do with AttachementLink.
                            if (!string.IsNullOrEmpty(Item.AttachmentLink) && Path.GetExtension(Item.AttachmentLink).ToLower().Contains("pdf"))
                            {
                                Item.PdfAttachMent = Item.AttachmentLink;
                                Item.AttachmentLink = "pdf";
                            }
                            // The "C_" prefix goes onto TravelLoadgingExpenseID, the ID field of
                            // this row type.
                            Item.TravelLoadgingExpenseID = "C_" + Item.TravelLoadgingExpenseID;
                            Item.HeaderColor = Color.FromRgba(126, 126, 126, 50);

                            if (string.IsNullOrEmpty(Item.Warning))
                            {
                                Item.Visibility = false;
                            }
                            else
                            {
                                Item.Visibility = true;
                            }

                            // ClaimAmount is defaulted last. It is not part of the section sum.
                            Item.ClaimAmount = string.IsNullOrEmpty(Item.ClaimAmount) ? "0.00" : Item.ClaimAmount;

                            if (AppFindObj != null)
                            {
                                // Lodging rows are cached in repoLodgingExpenseRepository under
                                // the same ApplicationID used by the other four lists.
                                MenuMaster.MenuMaster.repoLodgingExpenseRepository.Insert(Item, AppFindObj.ApplicationID);
                            }
                        }

                        // The first row's ExpenseDate must be in dd/MM/yyyy form. Here the date is
                        // parsed before the section total is set, so a bad date leaves
                        // TotalAmount_C unchanged.
                        DateTime date = System.DateTime.ParseExact(obj.SbTravelLoadgingExpenseList[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                        // The lodging picker is DpckrExpense_C, set one day after the first row's
                        // date.
                        DpckrExpense_C.Date = date.AddDays(1.0);

                        // For example, ExpenseAmounts of "1200" and "" add up to 1200, and the
                        // label shows "1200.00 ₹".
                        string strT_C = string.IsNullOrEmpty(dblTotalGA_C.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", (dblTotalGA_C)) + " ₹";
                        // The total label and the list binding share a line. The binding runs only
                        // if formatting the total did not throw.
                        TotalAmount_C.Text = "Travel Lodging Expense Amount : " + strT_C; if (lst_C.ItemsSource == null)
                        {
                            // On the first load, LodgingExpense and lst_C share the server's list
                            // object.
                            LodgingExpense = obj.SbTravelLoadgingExpenseList;
                            lst_C.ItemsSource = LodgingExpense;
                        }
                        else
                        {
                            LodgingExpense.Clear();

                            LodgingExpense = obj.SbTravelLoadgingExpenseList;
                            lst_C.ItemsSource = LodgingExpense;
                        }
                    }
                    else if (!obj.Flag)
                    {
                        // A false Flag still refreshes Grand Total from the server's string.
                        string strGrandTotalC = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalC;

                        if (!string.IsNullOrEmpty(AppFindObj.TravelFromDate))
                        {
                            DateTime date = System.DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            DpckrExpense_C.Date = date;
                        }

                        // The lodging total is reset only after the fallback date parse has
                        // succeeded.
                        TotalAmount_C.Text = "Travel Lodging Expense Amount : 0.00 ₹";

                        // LodgingExpense is rebound only if a Flag-true load has set it earlier.
                        if (LodgingExpense != null)
                        {
                            LodgingExpense.Clear();

                            LodgingExpense = obj.SbTravelLoadgingExpenseList;
                            lst_C.ItemsSource = LodgingExpense;
                        }
                        // The lodging section is hidden and NoRecordFoundC is shown.
                        lst_C.IsEnabled = false;
                        lst_C.IsVisible = false;
                        NoRecordFoundC.IsVisible = true;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Meal rows follow the lodging flow, with the "D_" prefix.
        /// </summary>
        async System.Threading.Tasks.Task GetTravelMealsExpense()
        {
            try
            {
                // Meals use RootObjectTravelMeal, and the rows come from SbTravelMealExpenseList.
                ServiceClasses.ServiceClasses.RootObjectTravelMeal obj = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectTravelMeal>(ServiceURL.GetTravelMealExpense + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (obj != null)
                {
                    if (obj.Flag)
                    {
                        lst_D.IsEnabled = true;
                        lst_D.IsVisible = true;
                        NoRecordFoundD.IsVisible = false;

                        // The meal sum starts at zero on each call and adds each row's
                        // ExpenseAmount.
                        double dblTotalGA_D = 0.0;
                        string strGrandTotalD = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalD;

                        foreach (var Item in obj.SbTravelMealExpenseList)
                        {
                            // As with lodging, an empty ExpenseAmount counts as 0 here, before its
                            // default is applied.
                            dblTotalGA_D = dblTotalGA_D + (string.IsNullOrEmpty(Item.ExpenseAmount) ? 0.0 : Convert.ToDouble(Item.ExpenseAmount));

                            // The same case-sensitive "Already Approved" check decides whether
                            // meal rows show approval buttons.
                            if (!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved"))
                            {
                                Item.BtnVisibility = false;
                            }
                            else
                            {
                                Item.BtnVisibility = true;
                            }
                            // All three amount defaults run after the sum, so they change only the
                            // displayed and cached text.
                            Item.EligibleAmount = string.IsNullOrEmpty(Item.EligibleAmount) ? "0.00" : Item.EligibleAmount;
                            Item.ApproveAmount = string.IsNullOrEmpty(Item.ApproveAmount) ? "0.00" : Item.ApproveAmount;
                            Item.ExpenseAmount = string.IsNullOrEmpty(Item.ExpenseAmount) ? "0.00" : Item.ExpenseAmount;

                            // Meal rows use the AttachementLink spelling, like the travel-mode,
                            // conveyance and other lists.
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
                            if (!string.IsNullOrEmpty(Item.AttachementLink) && Path.GetExtension(Item.AttachementLink).ToLower().Contains("pdf"))
                            {
                                Item.PdfAttachMent = Item.AttachementLink;
                                Item.AttachementLink = "pdf";
                            }
                            // The "D_" prefix goes onto TravelMealExpenseID.
                            Item.TravelMealExpenseID = "D_" + Item.TravelMealExpenseID;
                            Item.HeaderColor = Color.FromRgba(126, 126, 126, 50);
                            if (string.IsNullOrEmpty(Item.Warning))
                            {
                                Item.Visibility = false;
                            }
                            else
                            {
                                Item.Visibility = true;
                            }
                            // ClaimAmount defaults to "0.00" when it is null or empty.
                            Item.ClaimAmount = string.IsNullOrEmpty(Item.ClaimAmount) ? "0.00" : Item.ClaimAmount;

                            if (AppFindObj != null)
                            {
                                // Each meal row is inserted into repoMealExpenseRepository under
                                // the claim's ApplicationID.
                                MenuMaster.MenuMaster.repoMealExpenseRepository.Insert(Item, AppFindObj.ApplicationID);
                            }
                        }

                        // The first meal row's ExpenseDate is parsed with InvariantCulture in
                        // dd/MM/yyyy form.
                        DateTime date = System.DateTime.ParseExact(obj.SbTravelMealExpenseList[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                        // The meal picker starts one day after that date. For example,
                        // "01/06/2023" gives 2 June 2023.
                        DpckrExpense_D.Date = date.AddDays(1.0);

                        // The formatted meal total always takes the string.Format branch, so two
                        // decimals are always shown.
                        string strT_D = string.IsNullOrEmpty(dblTotalGA_D.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", (dblTotalGA_D)) + " ₹";
                        TotalAmount_D.Text = "Travel Meals Expense Amount : " + strT_D;

                        // A null ItemsSource means lst_D was never bound, so there is no old
                        // TravelMeal list to clear.
                        if (lst_D.ItemsSource == null)
                        {
                            TravelMeal = obj.SbTravelMealExpenseList;
                            lst_D.ItemsSource = TravelMeal;
                        }
                        else
                        {
                            TravelMeal.Clear();

                            TravelMeal = obj.SbTravelMealExpenseList;
                            lst_D.ItemsSource = TravelMeal;
                        }
                    }
                    else if (!obj.Flag)
                    {
                        // With no meal rows, the server's GrandTotal is still written to the
                        // shared label.
                        string strGrandTotalD = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalD;
                        // Unlike the travel-mode, conveyance and lodging lists, meals reset the
                        // section total before parsing the fallback date, so a bad TravelFromDate
                        // still leaves "0.00 ₹" shown.
                        TotalAmount_D.Text = "Travel Meals Expense Amount : 0.00 ₹";


                        // An empty TravelFromDate skips the parse and keeps the picker's current
                        // date.
                        if (!string.IsNullOrEmpty(AppFindObj.TravelFromDate))
                        {
                            DateTime date = System.DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            DpckrExpense_D.Date = date;
                        }

                        // TravelMeal is rebound only if a Flag-true load has set it earlier.
                        if (TravelMeal != null)
                        {
                            TravelMeal.Clear();

                            TravelMeal = obj.SbTravelMealExpenseList;
                            lst_D.ItemsSource = TravelMeal;
                        }

                        // The meal section is hidden and NoRecordFoundD is shown.
                        lst_D.IsEnabled = false;
                        lst_D.IsVisible = false;
                        NoRecordFoundD.IsVisible = true;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Other expenses differ from the other lists. The list is shown before the request goes
        /// out, so a null or failed response leaves it visible. A true Flag with a null list
        /// changes nothing, not even Grand Total.
        /// </summary>
        async System.Threading.Tasks.Task GetTravelOtherExpense()
        {
            try
            {
                lst_F.IsEnabled = true;
                lst_F.IsVisible = true;
                // The no-record label is hidden before the await, so while the request runs the
                // page shows lst_F with whatever rows it held before.
                NoRecordFoundF.IsVisible = false;
                // Other expenses use RootObjectTravelOther, and the rows come from
                // SbTravelTourExpenseLst.
                ServiceClasses.ServiceClasses.RootObjectTravelOther obj = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectTravelOther>(ServiceURL.GetTravelOtherExpense + "?TravelExpenseApplicationID=" + strExpenseId1);
                if (obj != null)
                {
                    if (obj.Flag)
                    {
                        // Only this list checks its row collection for null before processing.
                        // Without that check a null collection would throw in the loop.
                        if (obj.SbTravelTourExpenseLst != null)
                        {
                            // The sum and Grand Total are set only inside this null check, unlike
                            // the other four lists.
                            double dblTotalGA_F = 0.0;
                            string strGrandTotalF = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                            GrandTotalAmount.Text = "Grand Total : " + strGrandTotalF;

                            foreach (var Item in obj.SbTravelTourExpenseLst)
                            {

                                // An empty ExpenseAmount counts as 0 here, before it is defaulted
                                // to "0.00" further down.
                                dblTotalGA_F = dblTotalGA_F + (string.IsNullOrEmpty(Item.ExpenseAmount) ? 0.0 : Convert.ToDouble(Item.ExpenseAmount));

                                // The same approval-status test sets BtnVisibility for every row
                                // in the list.
                                if (!string.IsNullOrEmpty(AppFindObj.ApprovalStatus) && AppFindObj.ApprovalStatus.Contains("Already Approved"))
                                {
                                    Item.BtnVisibility = false;
                                }
                                else
                                {
                                    Item.BtnVisibility = true;
                                }

                                // OtherTypeID is swapped for its display name from DicOtherType_F.
                                // An unknown key gives null, which is written back and cached.
                                // After this the field holds a name, not an ID.
                                string value = DicOtherType_F.FirstOrDefault(x => x.Key == Item.OtherTypeID).Value;

                                Item.OtherTypeID = value;

                                // This type names the field ApprovedAmount, not ApproveAmount as
                                // in the other lists.
                                Item.ApprovedAmount = string.IsNullOrEmpty(Item.ApprovedAmount) ? "0.00" : Item.ApprovedAmount;
                                // ExpenseAmount is defaulted after the sum, so only the displayed
                                // and cached text changes.
                                Item.ExpenseAmount = string.IsNullOrEmpty(Item.ExpenseAmount) ? "0.00" : Item.ExpenseAmount;

                                // The attachment flags are set before the PDF handling, so a PDF
                                // row still shows as having an attachment.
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

                                if (!string.IsNullOrEmpty(Item.AttachementLink) && Path.GetExtension(Item.AttachementLink).ToLower().Contains("pdf"))
                                {
                                    Item.PdfAttachMent = Item.AttachementLink;
                                    Item.AttachementLink = "pdf";
                                }
                                // The "F_" prefix goes onto TourOtherlExpenseID, the ID field of
                                // this row type.
                                Item.TourOtherlExpenseID = "F_" + Item.TourOtherlExpenseID;
                                Item.HeaderColor = Color.FromRgba(126, 126, 126, 50);
                                // EligibleAmount and ClaimAmount default to "0.00" and are not
                                // part of the section sum.
                                Item.EligibleAmount = string.IsNullOrEmpty(Item.EligibleAmount) ? "0.00" : Item.EligibleAmount;

                                Item.ClaimAmount = string.IsNullOrEmpty(Item.ClaimAmount) ? "0.00" : Item.ClaimAmount; ;

                                if (AppFindObj != null)
                                {
                                    // Other-expense rows are cached in repoOtherExpenseRepository,
                                    // with OtherTypeID already replaced by its name.
                                    MenuMaster.MenuMaster.repoOtherExpenseRepository.Insert(Item, AppFindObj.ApplicationID);
                                }
                            }

                            // Non-null but empty still throws here, after the rows have already
                            // been cached.
                            DateTime date = System.DateTime.ParseExact(obj.SbTravelTourExpenseLst[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);

                            // The picker starts one day after the first row's date, the same as in
                            // the other lists.
                            DpckrExpense_F.Date = date.AddDays(1.0);

                            // For example, ExpenseAmounts "500" and "249.5" give 749.5, shown as
                            // "749.50 ₹".
                            string strT_F = string.IsNullOrEmpty(dblTotalGA_F.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", (dblTotalGA_F)) + " ₹";
                            TotalAmount_F.Text = "Travel Other Expense Amount : " + strT_F;

                            // On the first load, TravelTour and lst_F share the server's list
                            // object.
                            if (lst_F.ItemsSource == null)
                            {
                                TravelTour = obj.SbTravelTourExpenseLst;
                                lst_F.ItemsSource = TravelTour;
                            }
                            else
                            {
                                TravelTour.Clear();

                                TravelTour = obj.SbTravelTourExpenseLst;
                                lst_F.ItemsSource = TravelTour;
                            }
                        }
                    }
                    else if (!obj.Flag)
                    {
                        // With a false Flag the server's GrandTotal is still shown, even though
                        // this section has no rows.
                        string strGrandTotalF = string.IsNullOrEmpty(obj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", (obj.GrandTotal)) + " ₹";
                        GrandTotalAmount.Text = "Grand Total : " + strGrandTotalF;
                        // As with meals, the section total is reset before the fallback date
                        // parse.
                        TotalAmount_F.Text = "Travel Other Expense Amount : 0.00 ₹";


                        // An empty TravelFromDate skips the parse and keeps the picker's current
                        // date.
                        if (!string.IsNullOrEmpty(AppFindObj.TravelFromDate))
                        {
                            DateTime date = System.DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            DpckrExpense_F.Date = date;
                        }


                        // TravelTour is rebound only if a Flag-true load has set it earlier.
                        if (TravelTour != null)
                        {
                            TravelTour.Clear();

                            TravelTour = obj.SbTravelTourExpenseLst;
                            lst_F.ItemsSource = TravelTour;
                        }
                        // lst_F is hidden only here. A null response or a true Flag with a null
                        // list leaves it shown.
                        lst_F.IsEnabled = false;
                        lst_F.IsVisible = false;
                        NoRecordFoundF.IsVisible = true;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
