/*
 * Switches the travel expense form between six expense sections and fills the list of the section
 * it shows. One method takes a section number, shows and enables only that section's stack, and
 * calls that section's content-clearing method. Online, it hands loading to the section's fetch
 * methods while a busy indicator runs and the buttons are off. Offline, it reads the rows stored
 * for the current application ID from the matching repository and copies each one into the row
 * type its list binds to. It then sums the amounts into the section total and shows the stored
 * grand total. The bound lists, total labels and AppFindObj are state shared with the rest of the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.DataBase;
using static HRMS.ServiceClasses.ServiceClasses;
// using HRMS.ServiceConnection;
using HRMS.TableAttributes;
// using HRMS.View.ImageView;
using HRMS.View.MenuMaster;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using Stormlion.ImageCropper;
using Xamarin.Forms;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Shows one of six expense sections (0 travel mode, 1 taxi, 2 lodging, 3 meals, 4 own
        /// vehicle, 5 other) and fills its list from the server when online or from the local store
        /// when offline. Any other value of Type changes nothing on screen.
        /// </summary>
        public async Task ExpeseSelectionChanged(int Type)
        {
            // Every case runs the same steps with its own label, stack, list, repository and row
            // type. A change to how one section loads, copies or totals its rows usually has to be
            // repeated in all six cases.
            switch (Type)
            {
                case 0:  //Travel Mode Expense
                    // Sections 0 and 1 set their heading from literal text, while sections 2 to 5
                    // read theirs from AppResources, so only the last four follow the resource
                    // strings.
                    lblExpenseType.Text = "Travel Mode Expense";
                    // Only the chosen stack is made visible and the other five are hidden, so
                    // after any Type from 0 to 5 exactly one section's list and entry area is on
                    // screen.
                    StackA.IsVisible = true;
                    StackB.IsVisible = false;
                    StackC.IsVisible = false;
                    StackD.IsVisible = false;
                    StackE.IsVisible = false;
                    StackF.IsVisible = false;

                    // Visibility and enabled state are set separately. Here both are set before
                    // the load, so StackA is already enabled while the load is awaited.
                    StackA.IsEnabled = true;
                    StackB.IsEnabled = false;
                    StackC.IsEnabled = false;
                    StackD.IsEnabled = false;
                    StackE.IsEnabled = false;
                    StackF.IsEnabled = false;

                    // This runs before the connectivity check and before any await, so it happens
                    // on both the online and the offline path, even when nothing is then loaded.
                    ClearAContent();

                    // Online, the list, the section total and the grand total are filled by the
                    // fetch methods, and the grand total row is shown. Offline, that row is
                    // hidden.
                    if (App.CheckInternetConnection())
                    {
                        GrandTotalMaxMin.IsVisible = true;
                        // The busy indicator runs and the buttons are disabled for the whole
                        // awaited load, so no second action can start before the data arrives.
                        // They are turned back on only after the last await.
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // The travel summary is loaded after the entries, and only in this
                        // section.
                        await GetTravelModeExpense();    //Get Mode expense Detail
                        await GetTravelSummary();
                        // If GetTravelModeExpense or GetTravelSummary throws, this line and the
                        // next are not reached. The exception passes to the caller of this method
                        // with the indicator still running and the buttons still in their disabled
                        // state.
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                    else
                    {
                        GrandTotalMaxMin.IsVisible = false;
                        // The offline toast is shown before the application ID is checked, so it
                        // appears on every offline switch, including ones that load nothing.
                        HelperToast.ShortMessage(AppResources.OffLineModeAlert);
                        // Offline data is keyed by the current application ID. With no ID, nothing
                        // is loaded and the list keeps whatever it showed before.
                        if (AppFindObj.ApplicationID != null)
                        {
                            // The repository read is synchronous, so the offline path never starts
                            // the busy indicator or calls DisableButtons.
                            List<TravelModeList> TravelMode = MenuMaster.MenuMaster.repoTravelModeRepository.GetData(AppFindObj.ApplicationID);

                            // A new list is made on every switch, so a list still bound from an
                            // earlier visit is never changed in place. The Clear calls after this
                            // act on an empty list.
                            TravelExpensetemp = new List<SbTravelExpenseList>();
                            // A null result and an empty list take the same branch, so a missing
                            // stored record shows the no-record label instead of failing.
                            if (TravelMode != null && TravelMode.Count > 0)
                            {
                                TravelExpensetemp.Clear();
                                // The list is enabled and shown again here because an earlier
                                // visit with no stored rows leaves it disabled and hidden.
                                lst_A.IsEnabled = true;
                                lst_A.IsVisible = true;
                                NoRecordFoundA.IsVisible = false;
                                // The running sum covers only this category's stored entries. The
                                // grand total comes from AppFindObj and is not recalculated here.
                                double total = 0;
                                foreach (var data in TravelMode)
                                {
                                    // Each stored entry is copied field by field into a new row of
                                    // the bound type, so the offline list holds copies, not the
                                    // repository's own objects.
                                    var Details = new SbTravelExpenseList();
                                    if (!string.IsNullOrEmpty(data.Amount))
                                    {
                                        total += Convert.ToDouble(data.Amount);
                                    }
                                    // The amount stays as its stored text on the row. The parsed
                                    // value is used only for the running total.
                                    Details.Amount = data.Amount;
                                    Details.ApproveAmount = data.ApproveAmount;
                                    // Exactly one of the two indicators is true for each row: the
                                    // attachment image when a link is stored, and the no-image
                                    // marker otherwise.
                                    if (string.IsNullOrEmpty(data.AttachementLink))
                                    {
                                        Details.ImageVisibity = false;
                                        Details.NoImageVisibity = true;
                                    }
                                    else
                                    {
                                        Details.ImageVisibity = true;
                                        Details.NoImageVisibity = false;
                                    }
                                    Details.AttachementLink = data.AttachementLink;
                                    Details.Details = data.Details;
                                    Details.ExpenseDate = data.ExpenseDate;
                                    Details.Listtype = data.Listtype;
                                    Details.TicketNo = data.TicketNo;
                                    Details.TravelClass = data.TravelClass;
                                    Details.TravelModeExpenseID = data.TravelModeExpenseID;
                                    Details.TravelMode = data.TravelMode;
                                    Details.Visibility = data.Visibility;
                                    Details.Warning = data.Warning;
                                    // Action buttons are hidden on every offline row.
                                    Details.BtnVisibility = false;
                                    // Rows keep the order in which the repository returns them.
                                    TravelExpensetemp.Add(Details);
                                }
                                // The list is bound once, after every row is added. A plain List
                                // raises no change notice, so rows added after this line would not
                                // appear until ItemsSource is set again.
                                lst_A.ItemsSource = TravelExpensetemp;

                                if (AppFindObj.GrandTotal != null)
                                {
                                    // Both an empty and a non-empty grand total end in " ₹". A
                                    // null grand total skips this block and leaves the label as it
                                    // was.
                                    string GrandTotalAmount = string.IsNullOrEmpty(AppFindObj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", AppFindObj.GrandTotal) + " ₹";
                                    // The whole label text is replaced, so the "Grand Total : "
                                    // prefix is written afresh on each switch.
                                    this.GrandTotalAmount.Text = "Grand Total : " + GrandTotalAmount;
                                }

                                // The category total is written with two decimals and a rupee
                                // sign, so a total of 200.5 shows as "200.50 ₹".
                                string totalAmountB = string.IsNullOrEmpty(total.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", total) + " ₹";
                                // When every stored amount is empty, total stays 0 and the label
                                // reads "Travel Mode Expense Amount : 0.00 ₹".
                                this.TotalAmount_A.Text = "Travel Mode Expense Amount : " + totalAmountB;
                            }
                            else
                            {
                                // With no stored rows, the list is unbound and hidden and the
                                // no-record label is shown. The section and grand totals are not
                                // updated in this case.
                                lst_A.ItemsSource = null;
                                TravelExpensetemp.Clear();
                                lst_A.IsEnabled = false;
                                lst_A.IsVisible = false;
                                // On the offline path this branch is the only place that shows
                                // NoRecordFoundA.
                                NoRecordFoundA.IsVisible = true;
                            }
                        }
                    }
                    break;
                case 1:  //Travel Local Conveyance
                    lblExpenseType.Text = "Conveyance – Auto / Taxi Expense";
                    StackA.IsVisible = false;
                    StackB.IsVisible = true;
                    StackC.IsVisible = false;
                    StackD.IsVisible = false;
                    StackE.IsVisible = false;
                    StackF.IsVisible = false;

                    // Unlike sections 0, 2, 3 and 5, the entry fields here are not cleared before
                    // the connectivity check.
                    if (App.CheckInternetConnection())
                    {
                        GrandTotalMaxMin.IsVisible = true;
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // The taxi lookup list is fetched only while its dictionary is empty, so
                        // it loads once per page instance and later switches to this section reuse
                        // it.
                        if (DicTraveClass_B.Count <= 0)
                        {
                            // The lookup load is awaited to completion before the conveyance
                            // entries are requested. If it leaves DicTraveClass_B empty, the next
                            // online visit to this section requests it again.
                            await GetTravelClass_B();                       //GetTravelClass (B)
                        }
                        await GetLocalConveyanceExpense();               //Get Local Conveyance
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                    else
                    {
                        GrandTotalMaxMin.IsVisible = false;
                        // This is the same offline resource string as in section 0, reached
                        // through its namespace-qualified name.
                        HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                        if (AppFindObj.ApplicationID != null)
                        {
                            // Taxi entries come from their own repository, keyed by the same
                            // application ID as every other section.
                            List<LocalConveyanceList> LocalConveyance = MenuMaster.MenuMaster.repoLocalConveyanceRepository.GetData(AppFindObj.ApplicationID);
                            // Offline taxi entries use the same row type as travel-mode entries,
                            // and the same attachment and button rules apply.
                            LocalConvayance = new List<SbTravelExpenseList>();
                            if (LocalConveyance != null && LocalConveyance.Count > 0)
                            {
                                LocalConvayance.Clear();
                                // lst_B is enabled and shown again because an earlier visit with
                                // no taxi rows leaves it hidden and disabled.
                                lst_B.IsEnabled = true;
                                lst_B.IsVisible = true;
                                NoRecordFoundB.IsVisible = false;
                                // The total is local to this case and starts at 0 on every switch,
                                // so it never carries amounts over from another section.
                                double total = 0;
                                foreach (var data in LocalConveyance)
                                {
                                    var Details = new SbTravelExpenseList();
                                    if (!string.IsNullOrEmpty(data.Amount))
                                    {
                                        // Parsing works as in section 0: empty amounts add
                                        // nothing, and text that does not parse throws before
                                        // lst_B is bound.
                                        total += Convert.ToDouble(data.Amount);
                                    }
                                    Details.Amount = data.Amount;
                                    Details.ApproveAmount = data.ApproveAmount;
                                    Details.AttachementLink = data.AttachementLink;
                                    // The attachment link is copied before visibility is decided,
                                    // but the result is the same as in section 0.
                                    if (string.IsNullOrEmpty(data.AttachementLink))
                                    {
                                        Details.ImageVisibity = false;
                                        Details.NoImageVisibity = true;
                                    }
                                    else
                                    {
                                        Details.ImageVisibity = true;
                                        Details.NoImageVisibity = false;
                                    }
                                    Details.Details = data.Details;
                                    Details.ExpenseDate = data.ExpenseDate;
                                    Details.Listtype = data.Listtype;
                                    Details.TicketNo = data.TicketNo;
                                    Details.TravelClass = data.TravelClass;
                                    Details.TravelModeExpenseID = data.TravelModeExpenseID;
                                    Details.TravelMode = data.TravelMode;
                                    Details.Visibility = data.Visibility;
                                    Details.Warning = data.Warning;
                                    Details.BtnVisibility = false;
                                    LocalConvayance.Add(Details);
                                }
                                // lst_B is bound after the loop, for the same reason as lst_A.
                                lst_B.ItemsSource = LocalConvayance;

                                // The grand total shown offline is the value stored on AppFindObj,
                                // so it can differ from the sum of the sections shown here.
                                if (AppFindObj.GrandTotal != null)
                                {
                                    string GrandTotalAmount = string.IsNullOrEmpty(AppFindObj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", AppFindObj.GrandTotal) + " ₹";
                                    // The text is built exactly as in section 0, so every offline
                                    // section shows the same stored grand total.
                                    this.GrandTotalAmount.Text = "Grand Total : " + GrandTotalAmount;
                                }

                                string totalAmountB = string.IsNullOrEmpty(total.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", total) + " ₹";
                                // TotalAmount_B gets the taxi sum. For example, stored amounts
                                // "45" and "55.5" give "100.50 ₹".
                                this.TotalAmount_B.Text = "Travel Mode Expense Amount : " + totalAmountB;
                            }
                            else
                            {
                                // With no stored taxi rows the list is unbound before it is
                                // hidden, so rows from an earlier visit are no longer its source.
                                lst_B.ItemsSource = null;
                                LocalConvayance.Clear();
                                lst_B.IsEnabled = false;
                                lst_B.IsVisible = false;
                                NoRecordFoundB.IsVisible = true;
                            }
                        }
                    }
                    // In this section the entry fields are cleared and the stacks enabled only
                    // after loading finishes, unlike sections 0, 2, 3 and 5, which do this before
                    // loading. Moving these lines changes what the user can touch while the load
                    // is awaited.
                    ClearBContent();
                    StackA.IsEnabled = false;
                    StackB.IsEnabled = true;
                    StackC.IsEnabled = false;
                    StackD.IsEnabled = false;
                    StackE.IsEnabled = false;
                    StackF.IsEnabled = false;
                    break;
                case 2: //Travel Lodging Expense
                    lblExpenseType.Text = AppResources.LTravelLodgingExp;
                    StackA.IsVisible = false;
                    StackB.IsVisible = false;
                    StackC.IsVisible = true;
                    StackD.IsVisible = false;
                    StackE.IsVisible = false;
                    StackF.IsVisible = false;

                    // The lodging entry fields are cleared before the stacks are enabled and
                    // before any load.
                    ClearCContent();

                    // Lodging enables its stack before the connectivity check, as sections 0, 3
                    // and 5 do.
                    StackA.IsEnabled = false;
                    StackB.IsEnabled = false;
                    StackC.IsEnabled = true;
                    StackD.IsEnabled = false;
                    StackE.IsEnabled = false;
                    StackF.IsEnabled = false;

                    if (App.CheckInternetConnection())
                    {
                        GrandTotalMaxMin.IsVisible = true;
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // Lodging has no lookup load in this method. Only the entries are fetched
                        // while the indicator runs.
                        await GetTravelLodgingExpense();                //Get Travel Lodging
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                    else
                    {
                        GrandTotalMaxMin.IsVisible = false;
                        HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                        if (AppFindObj.ApplicationID != null)
                        {
                            List<LodgingExpenseList> LodgingExpense = MenuMaster.MenuMaster.repoLodgingExpenseRepository.GetData(AppFindObj.ApplicationID);
                            // The field and the local variable share a name. "this." selects the
                            // bound list and the bare name is the stored data.
                            this.LodgingExpense = new List<SbTravelLoadgingExpenseList>();
                            if (LodgingExpense != null && LodgingExpense.Count > 0)
                            {
                                this.LodgingExpense.Clear();
                                lst_C.IsEnabled = true;
                                // lst_C is shown and enabled again because a visit with no lodging
                                // rows leaves it hidden and disabled.
                                lst_C.IsVisible = true;
                                NoRecordFoundC.IsVisible = false;
                                double total = 0;
                                foreach (var data in LodgingExpense)
                                {
                                    var Details = new SbTravelLoadgingExpenseList();
                                    // Lodging rows add ExpenseAmount, not Amount. An empty amount
                                    // adds nothing, and non-numeric text throws.
                                    if (!string.IsNullOrEmpty(data.ExpenseAmount))
                                    {
                                        // For stored amounts "500" and "750.25" the total is
                                        // 1250.25, shown as "1250.25 ₹".
                                        total += Convert.ToDouble(data.ExpenseAmount);
                                    }
                                    Details.ApproveAmount = data.ApproveAmount;
                                    // Lodging rows use AttachmentLink where the other sections use
                                    // AttachementLink, so each row type's own property must be
                                    // read and written.
                                    Details.AttachmentLink = data.AttachmentLink;
                                    if (string.IsNullOrEmpty(data.AttachmentLink))
                                    {
                                        Details.ImageVisibity = false;
                                        Details.NoImageVisibity = true;
                                    }
                                    else
                                    {
                                        Details.ImageVisibity = true;
                                        Details.NoImageVisibity = false;
                                    }
                                    Details.BtnVisibility = false;
                                    Details.CityID = data.CityID;
                                    Details.CityName = data.CityName;
                                    Details.Details = data.Details;
                                    Details.EligibleAmount = data.EligibleAmount;
                                    // ExpenseAmount is copied as text. The value added to total is
                                    // parsed from the same stored field.
                                    Details.ExpenseAmount = data.ExpenseAmount;
                                    Details.ExpenseDate = data.ExpenseDate;
                                    Details.ExpenseFromDate = data.ExpenseFromDate;
                                    Details.ExpenseToDate = data.ExpenseToDate;
                                    Details.Listtype = data.Listtype;
                                    // Lodging rows keep their city, eligible amount and from/to
                                    // dates for display offline.
                                    Details.TravelLoadgingExpenseID = data.TravelLoadgingExpenseID;
                                    Details.Visibility = data.Visibility;
                                    Details.Warning = data.Warning;
                                    this.LodgingExpense.Add(Details);
                                }
                                lst_C.ItemsSource = this.LodgingExpense;

                                if (AppFindObj.GrandTotal != null)
                                {
                                    string GrandTotalAmount = string.IsNullOrEmpty(AppFindObj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", AppFindObj.GrandTotal) + " ₹";
                                    this.GrandTotalAmount.Text = "Grand Total : " + GrandTotalAmount;
                                }

                                string totalAmount = string.IsNullOrEmpty(total.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", total) + " ₹";
                                // TotalAmount_C is written only on this branch, after every row
                                // has been added.
                                this.TotalAmount_C.Text = "Travel Mode Expense Amount : " + totalAmount;
                            }
                            else
                            {
                                // With no stored lodging rows, TotalAmount_C and the grand total
                                // label keep their earlier text.
                                lst_C.ItemsSource = null;
                                this.LodgingExpense.Clear();
                                lst_C.IsEnabled = false;
                                lst_C.IsVisible = false;
                                NoRecordFoundC.IsVisible = true;
                            }
                        }
                    }
                    break;
                case 3: //Travel Meals Expense
                    lblExpenseType.Text = AppResources.LTravelMealsExp;
                    StackA.IsVisible = false;
                    StackB.IsVisible = false;
                    StackC.IsVisible = false;
                    StackD.IsVisible = true;
                    StackE.IsVisible = false;
                    StackF.IsVisible = false;

                    // The meal fields are cleared before the stacks are enabled, matching sections
                    // 0, 2 and 5.
                    ClearDContent();

                    StackA.IsEnabled = false;
                    StackB.IsEnabled = false;
                    StackC.IsEnabled = false;
                    StackD.IsEnabled = true;
                    StackE.IsEnabled = false;
                    StackF.IsEnabled = false;

                    if (App.CheckInternetConnection())
                    {
                        GrandTotalMaxMin.IsVisible = true;
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // Meals need no lookup load here. Only the entries are fetched while the
                        // indicator runs.
                        await GetTravelMealsExpense();                  //Get Travel Meals
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                    else
                    {
                        GrandTotalMaxMin.IsVisible = false;
                        HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                        if (AppFindObj.ApplicationID != null)
                        {
                            // Meal entries come from their own repository and are mapped to the
                            // meal row type bound to lst_D.
                            List<MealExpenseList> MealExpense = MenuMaster.MenuMaster.repoMealExpenseRepository.GetData(AppFindObj.ApplicationID);
                            // The bound meal list is replaced on each switch, and the stored rows
                            // are read through the local variable of the same name.
                            this.TravelMeal = new List<SbTravelMealExpenseList>();
                            if (MealExpense != null && MealExpense.Count > 0)
                            {
                                this.TravelMeal.Clear();
                                lst_D.IsEnabled = true;
                                lst_D.IsVisible = true;
                                NoRecordFoundD.IsVisible = false;
                                double total = 0;
                                foreach (var data in MealExpense)
                                {
                                    var Details = new SbTravelMealExpenseList();
                                    // Meal totals add ExpenseAmount and skip empty values.
                                    if (!string.IsNullOrEmpty(data.ExpenseAmount))
                                    {
                                        // For example, stored amounts "200", "" and "150" give
                                        // 350, shown as "350.00 ₹".
                                        total += Convert.ToDouble(data.ExpenseAmount);
                                    }
                                    // Meal rows copy ApproveAmount, as the lodging, taxi and
                                    // travel-mode rows do. Sections 4 and 5 use ApprovedAmount
                                    // instead.
                                    Details.ApproveAmount = data.ApproveAmount;
                                    Details.AttachementLink = data.AttachementLink;
                                    if (string.IsNullOrEmpty(data.AttachementLink))
                                    {
                                        Details.ImageVisibity = false;
                                        Details.NoImageVisibity = true;
                                    }
                                    else
                                    {
                                        Details.ImageVisibity = true;
                                        Details.NoImageVisibity = false;
                                    }
                                    Details.BtnVisibility = false;
                                    Details.CityID = data.CityID;
                                    Details.CityName = data.CityName;
                                    Details.Details = data.Details;
                                    Details.EligibleAmount = data.EligibleAmount;
                                    Details.ExpenseAmount = data.ExpenseAmount;
                                    Details.ExpenseDate = data.ExpenseDate;
                                    // Among the six sections, only the meal rows copy ExpenseType.
                                    Details.ExpenseType = data.ExpenseType;
                                    Details.Listtype = data.Listtype;
                                    Details.TravelMealExpenseID = data.TravelMealExpenseID;
                                    Details.Visibility = data.Visibility;
                                    Details.Warning = data.Warning;
                                    // The with-bill flag is copied with each meal row.
                                    Details.withBill = data.withBill;
                                    this.TravelMeal.Add(Details);
                                }
                                lst_D.ItemsSource = this.TravelMeal;

                                if (AppFindObj.GrandTotal != null)
                                {
                                    string GrandTotalAmount = string.IsNullOrEmpty(AppFindObj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", AppFindObj.GrandTotal) + " ₹";
                                    this.GrandTotalAmount.Text = "Grand Total : " + GrandTotalAmount;
                                }

                                string totalAmount = string.IsNullOrEmpty(total.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", total) + " ₹";
                                // TotalAmount_D is updated only when at least one stored meal row
                                // exists.
                                this.TotalAmount_D.Text = "Travel Mode Expense Amount : " + totalAmount;
                            }
                            else
                            {
                                lst_D.ItemsSource = null;
                                // TravelMeal here is the page field, because the local list in
                                // this case is named MealExpense.
                                TravelMeal.Clear();
                                lst_D.IsEnabled = false;
                                lst_D.IsVisible = false;
                                NoRecordFoundD.IsVisible = true;
                            }
                        }
                    }
                    break;
                case 4:  //Travel Personal Convayance
                    lblExpenseType.Text = AppResources.LTravelConveyExp;
                    StackA.IsVisible = false;
                    StackB.IsVisible = false;
                    StackC.IsVisible = false;
                    StackD.IsVisible = false;
                    StackE.IsVisible = true;
                    StackF.IsVisible = false;

                    if (App.CheckInternetConnection())
                    {
                        GrandTotalMaxMin.IsVisible = true;
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // Only the own-vehicle entries are loaded. No lookup dictionary is checked
                        // or fetched in this section.
                        await GetPersonalConvayanceExpense();
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                    else
                    {
                        GrandTotalMaxMin.IsVisible = false;
                        HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                        if (AppFindObj.ApplicationID != null)
                        {
                            // Own-vehicle entries come from their own repository, keyed by the
                            // application ID.
                            List<PersonalConveyanceList> PersonalConveyance = MenuMaster.MenuMaster.repoPersonalConveyanceRepository.GetData(AppFindObj.ApplicationID);
                            // Own-vehicle rows are stored as the other-expense row type and carry
                            // distance and vehicle type.
                            this.PersonalConvayance = new List<SbTravelOtherExpenseList>();
                            if (PersonalConveyance != null && PersonalConveyance.Count > 0)
                            {
                                this.PersonalConvayance.Clear();
                                // lst_E is shown and enabled again because a visit with no stored
                                // rows leaves it hidden and disabled.
                                lst_E.IsEnabled = true;
                                lst_E.IsVisible = true;
                                NoRecordFoundE.IsVisible = false;
                                double total = 0;
                                foreach (var data in PersonalConveyance)
                                {
                                    var Details = new SbTravelOtherExpenseList();
                                    // Own-vehicle totals add ExpenseAmount and skip empty values.
                                    if (!string.IsNullOrEmpty(data.ExpenseAmount))
                                    {
                                        // For example, stored amounts "300" and "120.75" give
                                        // 420.75, shown as "420.75 ₹".
                                        total += Convert.ToDouble(data.ExpenseAmount);
                                    }
                                    Details.ApprovedAmount = data.ApprovedAmount;
                                    Details.AttachementLink = data.AttachementLink;
                                    if (string.IsNullOrEmpty(data.AttachementLink))
                                    {
                                        Details.ImageVisibity = false;
                                        Details.NoImageVisibity = true;
                                    }
                                    else
                                    {
                                        Details.ImageVisibity = true;
                                        Details.NoImageVisibity = false;
                                    }
                                    Details.BtnVisibility = false;
                                    Details.Details = data.Details;
                                    // Distance and VehicleTypeID are copied as stored. This method
                                    // does not use them to work out any amount.
                                    Details.Distance = data.Distance;
                                    Details.EligibleAmount = data.EligibleAmount;
                                    Details.ExpenseAmount = data.ExpenseAmount;
                                    Details.ExpenseDate = data.ExpenseDate;
                                    Details.Listtype = data.Listtype;
                                    Details.TravelOtherlExpenseID = data.TravelOtherlExpenseID;
                                    Details.VehicleTypeID = data.VehicleTypeID;
                                    Details.Visibility = data.Visibility;
                                    Details.Warning = data.Warning;
                                    this.PersonalConvayance.Add(Details);
                                }
                                lst_E.ItemsSource = this.PersonalConvayance;

                                if (AppFindObj.GrandTotal != null)
                                {
                                    string GrandTotalAmount = string.IsNullOrEmpty(AppFindObj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", AppFindObj.GrandTotal) + " ₹";
                                    this.GrandTotalAmount.Text = "Grand Total : " + GrandTotalAmount;
                                }

                                string totalAmount = string.IsNullOrEmpty(total.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", total) + " ₹";
                                // TotalAmount_E is the sum of ExpenseAmount only. EligibleAmount
                                // is copied to each row but never added.
                                this.TotalAmount_E.Text = "Travel Mode Expense Amount : " + totalAmount;
                            }
                            else
                            {
                                lst_E.ItemsSource = null;
                                // PersonalConvayance here is the page field. The local list in
                                // this case is spelled PersonalConveyance.
                                PersonalConvayance.Clear();
                                lst_E.IsEnabled = false;
                                lst_E.IsVisible = false;
                                NoRecordFoundE.IsVisible = true;
                            }
                        }
                    }
                    // As in section 1, clearing and enabling happen after loading here, so during
                    // the await StackE is visible but its enabled state is left from the previous
                    // section.
                    ClearEContent();

                    StackA.IsEnabled = false;
                    StackB.IsEnabled = false;
                    StackC.IsEnabled = false;
                    StackD.IsEnabled = false;
                    StackE.IsEnabled = true;
                    StackF.IsEnabled = false;
                    break;
                case 5:  //Travel Tour
                    lblExpenseType.Text = AppResources.LTravelOtherExp;
                    StackA.IsVisible = false;
                    StackB.IsVisible = false;
                    StackC.IsVisible = false;
                    StackD.IsVisible = false;
                    StackE.IsVisible = false;
                    StackF.IsVisible = true;

                    ClearFContent();

                    StackA.IsEnabled = false;
                    StackB.IsEnabled = false;
                    StackC.IsEnabled = false;
                    StackD.IsEnabled = false;
                    StackE.IsEnabled = false;
                    StackF.IsEnabled = true;

                    if (App.CheckInternetConnection())
                    {
                        GrandTotalMaxMin.IsVisible = true;
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // The other-type lookup list is fetched only while its dictionary is
                        // empty, so later switches reuse it and skip a server call.
                        if (DicOtherType_F.Count <= 0)
                        {
                            // GetTravelOtherType finishes before GetTravelOtherExpense starts, so
                            // when the type list is fetched, it is loaded first.
                            await GetTravelOtherType();                 //Get Other Type
                        }
                        await GetTravelOtherExpense();                  //Get Travel other expense
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                    else
                    {
                        GrandTotalMaxMin.IsVisible = false;
                        HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                        if (AppFindObj.ApplicationID != null)
                        {
                            // The stored list is named OtherExpense, while the field bound to
                            // lst_F is TravelTour.
                            List<OtherExpenseList> OtherExpense = MenuMaster.MenuMaster.repoOtherExpenseRepository.GetData(AppFindObj.ApplicationID);
                            // Section 5 rows use the tour row type, and the stored rows hold no
                            // eligible amount or warning to copy.
                            this.TravelTour = new List<SbTravelTourExpenseLst>();
                            if (OtherExpense != null && OtherExpense.Count > 0)
                            {
                                this.TravelTour.Clear();
                                lst_F.IsEnabled = true;
                                lst_F.IsVisible = true;
                                NoRecordFoundF.IsVisible = false;
                                double total = 0;
                                foreach (var data in OtherExpense)
                                {
                                    var Details = new SbTravelTourExpenseLst();
                                    // Other-cost totals add ExpenseAmount and skip empty values.
                                    if (!string.IsNullOrEmpty(data.ExpenseAmount))
                                    {
                                        // For example, stored amounts "60" and "40" give 100,
                                        // shown as "100.00 ₹".
                                        total += Convert.ToDouble(data.ExpenseAmount);
                                    }
                                    Details.ApprovedAmount = data.ApprovedAmount;
                                    Details.AttachementLink = data.AttachementLink;
                                    if (string.IsNullOrEmpty(data.AttachementLink))
                                    {
                                        Details.ImageVisibity = false;
                                        Details.NoImageVisibity = true;
                                    }
                                    else
                                    {
                                        Details.ImageVisibity = true;
                                        Details.NoImageVisibity = false;
                                    }
                                    Details.BtnVisibility = false;
                                    Details.Details = data.Details;
                                    Details.ExpenseAmount = data.ExpenseAmount;
                                    Details.ExpenseDate = data.ExpenseDate;
                                    Details.Listtype = data.Listtype;
                                    // OtherTypeID is copied as stored. DicOtherType_F is not read
                                    // on this offline path.
                                    Details.OtherTypeID = data.OtherTypeID;
                                    Details.TourOtherlExpenseID = data.TourOtherlExpenseID;
                                    Details.Visibility = data.Visibility;
                                    this.TravelTour.Add(Details);
                                }
                                lst_F.ItemsSource = this.TravelTour;

                                if (AppFindObj.GrandTotal != null)
                                {
                                    string GrandTotalAmount = string.IsNullOrEmpty(AppFindObj.GrandTotal) ? "0.00 ₹" : string.Format("{0:0.00}", AppFindObj.GrandTotal) + " ₹";
                                    this.GrandTotalAmount.Text = "Grand Total : " + GrandTotalAmount;
                                }

                                string totalAmount = string.IsNullOrEmpty(total.ToString()) ? "0.00 ₹" : string.Format("{0:0.00}", total) + " ₹";
                                // TotalAmount_F is set after lst_F is bound, and the grand total
                                // label is written just before it.
                                this.TotalAmount_F.Text = "Travel Mode Expense Amount : " + totalAmount;
                            }
                            else
                            {
                                // With no stored rows, the list is unbound and hidden and the
                                // no-record label is shown. The section and grand totals keep
                                // their earlier text.
                                lst_F.ItemsSource = null;
                                TravelTour.Clear();
                                lst_F.IsEnabled = false;
                                lst_F.IsVisible = false;
                                NoRecordFoundF.IsVisible = true;
                            }
                        }
                    }
                    // No step follows the switch, so each case must leave its own stack, list and
                    // total labels in their final state before its break.
                    break;
            }
        }
    }
}
