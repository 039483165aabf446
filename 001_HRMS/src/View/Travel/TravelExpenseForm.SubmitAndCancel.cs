/*
 * Handles the save and cancel buttons for the travel expense sections A to E and the cancel and
 * clear logic for section F, plus the travel-mode picker in section A that reloads travel classes.
 * Each submit handler runs its checks in a fixed order and shows only the first failing message.
 * When the submit caption contains the save text it inserts with ("I", "0"); any other caption
 * means an edit, so it updates using the button's ClassId and then sets the caption back to save.
 * MainIndicator.IsRunning is the shared busy flag: every handler does nothing while it is true,
 * and every network step sets it around the awaited call. All sections share strExpenseId1, so the
 * first successful save in any section fetches the expense id and later saves reuse it.
 */
using HRMS.AppResource;
// using HRMS.CustomRenderer;
// using HRMS.Model;
// using HRMS.Services;
using Newtonsoft.Json;
using Stormlion.ImageCropper;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Runs when the section A travel mode changes. It looks up the chosen mode's key in
        /// DicTravelMode, empties the class picker and its dictionary, and loads classes for that
        /// mode. Nothing happens while another request is running, so a mode change made during a
        /// post is ignored and the class list is left as it was.
        /// </summary>
        async void PckrTravelMode_A_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                var picker = sender as Picker;
                // The picker's selected text is used as the dictionary key. If no entry matches,
                // FirstOrDefault returns a default pair and Value is the default value for the
                // dictionary's value type. A SelectedIndex of -1 would make Items[-1] throw, which
                // is why ClearAContent detaches this handler before it sets -1.
                var Objtraveltype = DicTravelMode.FirstOrDefault(x => x.Key == picker.Items[picker.SelectedIndex]).Value;
                // Both the class items and DicTraveClass_A are emptied before the new fetch, so
                // classes from the previous mode cannot stay selectable. The clear runs only when
                // the picker has items, and both collections are emptied together in that case.
                if (pckrTravelClass_A.Items.Count > 0)
                {
                    pckrTravelClass_A.Items.Clear();
                    DicTraveClass_A.Clear();
                }
                #region Get TravelClass
                // When there is no connection the alert is shown and the class picker stays empty.
                // The user must pick the mode again to retry the load.
                if (App.CheckInternetConnection())
                {
                    // The busy flag and DisableButtons(false) come before the awaited fetch, and
                    // both are restored afterwards. This blocks the other handlers, which all
                    // check the flag, while GetTravelClass is running.
                    MainIndicator.IsRunning = true;
                    DisableButtons(false);
                    await GetTravelClass(Objtraveltype);
                    MainIndicator.IsRunning = false;
                    DisableButtons(true);
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                }
                #endregion
            }
        }

        /// <summary>
        /// Clears section A unless a request is running. The cancel button is disabled only for the
        /// time the synchronous clear takes.
        /// </summary>
        private void BtnCancel_A_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnCancel_A.IsEnabled = false;
                ClearAContent();
                btnCancel_A.IsEnabled = true;
            }
        }

        /// <summary>
        /// Resets section A to a blank entry. It also moves the date picker to the day after the
        /// first recorded travel expense, when there is one.
        /// </summary>
        public void ClearAContent()
        {
            // If the list is null or empty, the date picker keeps its current date.
            if (TravelExpensetemp != null && TravelExpensetemp.Count > 0)
            {
                // ExpenseDate must be exactly in the form dd/MM/yyyy, or ParseExact throws a
                // FormatException. Only element 0 is used, so the result depends on how the list
                // is ordered. For example, day 14 becomes day 15, and the last day of a month
                // rolls into the first day of the next month.
                var _curDate = DateTime.ParseExact(TravelExpensetemp[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                DpckrTravelDate_A.Date = _curDate.AddDays(1);
            }
            // Putting back the save caption returns the section to insert mode, which the submit
            // handler reads.
            btnSubmit_A.Text = AppResources.BSave;
            // EditAttachedImage is reset to an empty array, not null, and this field is shared by
            // every section's clear method.
            EditAttachedImage = new byte[0];
            // The handler is removed, SelectedIndex is set to -1, and the handler is added back.
            // Without this, setting -1 would fire PckrTravelMode_A_SelectedIndexChanged, which
            // would index Items[-1] and then try to reload travel classes.
            PckrTravelMode_A.SelectedIndexChanged -= new EventHandler(PckrTravelMode_A_SelectedIndexChanged);
            PckrTravelMode_A.SelectedIndex = -1;
            PckrTravelMode_A.SelectedIndexChanged += new EventHandler(PckrTravelMode_A_SelectedIndexChanged);
            // The class picker's items are kept and only the selection is removed. The class list
            // therefore still matches the mode chosen before the clear.
            pckrTravelClass_A.SelectedIndex = -1;
            TxtAmount_A.Text = "";
            EditorDetails_A.Text = "";
            ImgAttachment_A.Source = null;
            ImgAttachment_A_PlaceHolder.IsVisible = true;
            ImgAttachment_A.IsVisible = false;
            AttachedFile_A = null;
            AttachedImage_A = null;
            ImgAttachment_A_Name.IsVisible = false;
            ImgAttachment_A_Name.Text = "";
        }
        #region Travel Mode
        /// <summary>
        /// Checks section A in this order: mode, class, non-empty amount, date range, details, an
        /// amount that is only ".", and a zero amount. After that it inserts or updates. This is
        /// the only submit handler here with a catch block, so a failed parse or post is shown in
        /// an alert and the busy state is undone.
        /// </summary>
        private async void BtnSubmit_A_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (MainIndicator.IsRunning == false)
                {
                    // The submit button stays disabled until the end of the method, whichever
                    // branch runs, so a second tap cannot start a duplicate post.
                    btnSubmit_A.IsEnabled = false;
                    if (PckrTravelMode_A.SelectedIndex == -1)
                    {
                        await DisplayAlert(AppResources.LMessage, AppResources.VTravelMode, AppResources.LOK);
                    }
                    else if (pckrTravelClass_A.SelectedIndex == -1)
                    {
                        await DisplayAlert(AppResources.LMessage, AppResources.VTravelClass, AppResources.LOK);
                    }
                    else if (string.IsNullOrEmpty(TxtAmount_A.Text.Trim()))
                    {
                        await DisplayAlert(AppResources.LMessage, AppResources.VValidTicketAmt, AppResources.LOK);
                    }
                    else if (!CheckDate("A"))
                    {
                        // CheckDate("A") tests the section A travel date. The message is built
                        // from AppFindObj.TravelFromDate and TravelToDate as they are stored, not
                        // from a resource string.
                        await DisplayAlert(AppResources.LMessage, "Travel date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                    }
                    else if (string.IsNullOrEmpty(EditorDetails_A.Text.Trim()))
                    {
                        await DisplayAlert(AppResources.LMessage, AppResources.VAddDetails, AppResources.LOK);
                    }
                    else if (TxtAmount_A.Text == ".")
                    {
                        await DisplayAlert(AppResources.LMessage, AppResources.VAmtNotValid, AppResources.LOK);
                    }
                    else if (string.IsNullOrEmpty(TxtAmount_A.Text) || float.Parse(TxtAmount_A.Text) == 0)
                    {
                        await DisplayAlert(AppResources.LMessage, AppResources.VAmout, AppResources.LOK);
                    }
                    else if (btnSubmit_A.Text.Contains(AppResources.BSave) == true)
                    {
                        // An empty strExpenseId1 means no expense id has been fetched yet in any
                        // section. GetExpenseId fills strExpenseId, which is then copied so that
                        // later saves in all sections take the shorter else branch.
                        if (string.IsNullOrEmpty(strExpenseId1))
                        {
                            #region Get ExpenseId
                            if (App.CheckInternetConnection())
                            {
                                // GetExpenseId is awaited before the busy flag is set. The flag
                                // only covers the post itself, but the submit button is already
                                // disabled at this point.
                                await GetExpenseId();
                                strExpenseId1 = strExpenseId;
                                #region Teavel Mode
                                MainIndicator.IsRunning = true;
                                DisableButtons(false);
                                // An insert is sent with "I" and record id "0".
                                await PostTravelModeExpense("I", "0");
                                MainIndicator.IsRunning = false;
                                DisableButtons(true);
                                #endregion
                            }
                            else
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Teavel Mode
                            MainIndicator.IsRunning = true;
                            DisableButtons(false);
                            await PostTravelModeExpense("I", "0");
                            MainIndicator.IsRunning = false;
                            DisableButtons(true);
                            #endregion
                        }
                    }
                    else
                    {
                        #region Teavel Mode
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        // An update is sent with "U" and the record id stored in the button's
                        // ClassId. After the post, the caption goes back to save so the next
                        // submit is an insert.
                        await PostTravelModeExpense("U", btnSubmit_A.ClassId);
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                        #endregion
                        btnSubmit_A.Text = AppResources.BSave;
                    }
                    btnSubmit_A.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                // On any exception the flag, the DisableButtons call and the submit button are all
                // restored before the alert. Without this, the form would stay marked busy, and
                // every handler would then ignore input.
                Console.WriteLine(ex.Message);
                MainIndicator.IsRunning = false;
                DisableButtons(true);
                btnSubmit_A.IsEnabled = true;
                await DisplayAlert(AppResources.LAlert, ex.Message, AppResources.LOK);
            }
        }
        #endregion

        #region Local Convayance Expense
        /// <summary>
        /// Clears section B unless a request is running. The cancel button is re-enabled as soon as
        /// the synchronous clear returns.
        /// </summary>
        private void BtnCancel_B_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnCancel_B.IsEnabled = false;
                ClearBContent();
                btnCancel_B.IsEnabled = true;
            }
        }
        /// <summary>
        /// Resets section B in the same way ClearAContent resets section A. The date picker moves
        /// to the day after the first local conveyance entry, and the class selection is removed
        /// but its items are kept. It also empties EditImageName and EditImageExt, which
        /// ClearAContent leaves unchanged.
        /// </summary>
        public void ClearBContent()
        {
            if (LocalConvayance != null && LocalConvayance.Count > 0)
            {
                // If ExpenseDate is not exactly dd/MM/yyyy, a FormatException is thrown, and the
                // clear stops before any field is reset.
                var _curDate = DateTime.ParseExact(LocalConvayance[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                DpckrTravelDate_B.Date = _curDate.AddDays(1);
            }
            btnSubmit_B.Text = AppResources.BSave;
            EditAttachedImage = new byte[0];
            pckrTravelClass_B.SelectedIndex = -1;
            TxtAmount_B.Text = "";
            EditorDetails_B.Text = "";
            ImgAttachment_B_PlaceHolder.IsVisible = true;
            ImgAttachment_B.Source = null;
            ImgAttachment_B.IsVisible = false;
            AttachedFile_B = null;
            AttachedImage_B = null;
            ImgAttachment_B_Name.IsVisible = false;
            ImgAttachment_B_Name.Text = "";
            EditImageName = "";
            EditImageExt = "";
        }
        #region Local
        /// <summary>
        /// Checks section B in this order: class, amount, date, details, "." and zero amount. It
        /// then inserts or updates in the same way as section A. This handler has no catch block,
        /// so an exception from parsing or posting leaves the submit button disabled.
        /// </summary>
        private async void BtnSubmit_B_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnSubmit_B.IsEnabled = false;
                if (pckrTravelClass_B.SelectedIndex == -1)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VTravelClass, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(TxtAmount_B.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddAmount, AppResources.LOK);
                }
                else if (!CheckDate("B"))
                {
                    await DisplayAlert(AppResources.LMessage, "Travel date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(EditorDetails_B.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VValidDetails, AppResources.LOK);
                }
                else if (TxtAmount_B.Text == ".")
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmtNotValid, AppResources.LOK);
                }
                else if (!string.IsNullOrEmpty(TxtAmount_B.Text) && float.Parse(TxtAmount_B.Text) == 0)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmout, AppResources.LOK);
                }
                else if (btnSubmit_B.Text.Contains(AppResources.BSave) == true)
                {
                    // This uses the same strExpenseId1 as the other sections. If section A has
                    // already fetched an id, section B goes straight to the post.
                    if (string.IsNullOrEmpty(strExpenseId1))
                    {
                        #region Get ExpenseId
                        if (App.CheckInternetConnection())
                        {
                            await GetExpenseId();
                            strExpenseId1 = strExpenseId;
                            #region Teavel Mode
                            MainIndicator.IsRunning = true;
                            DisableButtons(false);
                            await PostLocalConveyanceExpense("I", "0");
                            MainIndicator.IsRunning = false;
                            DisableButtons(true);
                            #endregion
                        }
                        else
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Teavel Mode
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        await PostLocalConveyanceExpense("I", "0");
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                        #endregion
                    }
                }
                else
                {
                    #region Teavel Mode
                    MainIndicator.IsRunning = true;
                    DisableButtons(false);
                    // The update uses the record id held in btnSubmit_B.ClassId. The caption is
                    // set back to save afterwards, so the next submit inserts.
                    await PostLocalConveyanceExpense("U", btnSubmit_B.ClassId);
                    MainIndicator.IsRunning = false;
                    DisableButtons(true);
                    #endregion
                    btnSubmit_B.Text = AppResources.BSave;
                }
                btnSubmit_B.IsEnabled = true;
            }
        }
        #endregion
        #endregion

        #region Travel LodgingExpense
        /// <summary>
        /// Clears the section C lodging form unless a request is running. ClearCContent may skip
        /// the reset, depending on FromDropdown.
        /// </summary>
        private void BtnCancel_C_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnCancel_C.IsEnabled = false;
                ClearCContent();

                btnCancel_C.IsEnabled = true;
            }
        }

        /// <summary>
        /// FromDropdown works as a one-shot skip. When it is true, this call leaves every field as
        /// it is and only sets the flag back to false, so the next call performs the full reset.
        /// </summary>
        public void ClearCContent()
        {
            if (FromDropdown == false)
            {
                if (LodgingExpense != null && LodgingExpense.Count > 0)
                {
                    // The expense date moves to the day after the first lodging entry. The from
                    // and to pickers are set separately to today, below.
                    var _curDate = DateTime.ParseExact(LodgingExpense[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    DpckrExpense_C.Date = _curDate.AddDays(1);
                }
                btnSubmit_C.Text = AppResources.BSave;
                EditAttachedImage = new byte[0];
                DPckrFromDate_C.Date = DateTime.Now;
                DPckrToDate_C.Date = DateTime.Now;
                // SelectedTravelCity is also cleared by ClearDContent, so clearing either section
                // C or section D removes the city chosen in the other.
                SelectedTravelCity.Text = null;
                SelectedTravelCity.Value = null;
                lblCity.Text = AppResources.LSelectCity;
                // Lodging days goes back to "0" rather than empty. A blank submit therefore
                // reaches the range check instead of the null-days message.
                TxtLodgingDays_C.Text = "0";
                TxtExpenseAmount_C.Text = "";
                EditorDetails_C.Text = "";
                ImgAttachment_C.Source = null;
                ImgAttachment_C.IsVisible = false;
                AttachedFile_C = null;
                AttachedImage_C = null;
                ImgAttachment_C_Name.IsVisible = false;
                ImgAttachment_C_Name.Text = "";
                ImgAttachment_C_PlaceHolder.IsVisible = true;
                EditImageName = "";
                EditImageExt = "";
            }
            else
            {
                FromDropdown = false;
            }
        }
        /// <summary>
        /// Checks section C in this order: city, the expense, from and to dates, the order of the
        /// two dates, lodging days, amount, details and amount format. It then inserts or updates.
        /// This handler has no catch block.
        /// </summary>
        private async void BtnSubmit_C_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnSubmit_C.IsEnabled = false;
                // lodgingSpan is the whole number of days from the from date to the to date. For
                // example, from the 10th to the 13th gives 3, and the same day for both gives 0.
                int lodgingSpan = (DPckrToDate_C.Date - DPckrFromDate_C.Date).Days;
                // A city is required only while lblExpenseType shows the lodging label. With any
                // other label the section can be saved without a city.
                if (string.IsNullOrEmpty(SelectedTravelCity.Text) && lblExpenseType.Text.Equals(AppResources.LTravelLodgingExp))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VCity, AppResources.LOK);
                }
                else if (!CheckDate("C", "ExpDate"))
                {
                    await DisplayAlert(AppResources.LMessage, "Expense date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (!CheckDate("C", "From"))
                {
                    await DisplayAlert(AppResources.LMessage, "From date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (!CheckDate("C", "To"))
                {
                    await DisplayAlert(AppResources.LMessage, "To date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (lodgingSpan < 0)
                {
                    await DisplayAlert(AppResources.LMessage, "Travel lodging from date should be greater than to date.", AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(TxtLodgingDays_C.Text))
                {
                    await DisplayAlert(AppResources.LMessage, "Lodging days cannot be null.", AppResources.LOK);
                }
                else if ((Convert.ToInt32(TxtLodgingDays_C.Text)) < lodgingSpan - 3 || (Convert.ToInt32(TxtLodgingDays_C.Text) > lodgingSpan + 3 || Convert.ToInt32(TxtLodgingDays_C.Text) < 0))
                {
                    // When lodgingSpan - 3 is 0 or less, the message shows 1 as the lower bound in
                    // place of a zero or negative number.
                    if (lodgingSpan - 3 <= 0)
                    {
                        await DisplayAlert(AppResources.LMessage, "Lodging days has to be in the range 1 - " + (lodgingSpan + 3).ToString(), AppResources.LOK);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, "Lodging days has to be in the range " + (lodgingSpan - 3).ToString() + " - " + (lodgingSpan + 3).ToString(), AppResources.LOK);
                    }
                }
                else if (string.IsNullOrEmpty(TxtExpenseAmount_C.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddAmount, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(EditorDetails_C.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddDetails, AppResources.LOK);
                }
                else if (TxtExpenseAmount_C.Text == ".")
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmtNotValid, AppResources.LOK);
                }
                else if (!string.IsNullOrEmpty(TxtExpenseAmount_C.Text) && float.Parse(TxtExpenseAmount_C.Text) == 0)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmout, AppResources.LOK);
                }
                else if (btnSubmit_C.Text.Contains(AppResources.BSave) == true)
                {
                    if (btnSubmit_B.Text.Contains(AppResources.BSave) == true)
                    {
                        if (string.IsNullOrEmpty(strExpenseId1))
                        {
                            #region Get ExpenseId
                            if (App.CheckInternetConnection())
                            {
                                await GetExpenseId();
                                strExpenseId1 = strExpenseId;
                                #region Teavel Mode
                                MainIndicator.IsRunning = true;
                                DisableButtons(false);
                                await PostTravelLodgingExpense("I", "0");
                                MainIndicator.IsRunning = false;
                                DisableButtons(true);
                                #endregion
                            }
                            else
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Teavel Mode
                            MainIndicator.IsRunning = true;
                            DisableButtons(false);
                            await PostTravelLodgingExpense("I", "0");
                            MainIndicator.IsRunning = false;
                            DisableButtons(true);
                            #endregion
                        }
                    }
                }
                else
                {
                    #region Teavel Mode
                    MainIndicator.IsRunning = true;
                    DisableButtons(false);
                    // The update uses the record id in btnSubmit_C.ClassId. The caption is set
                    // back to save afterwards.
                    await PostTravelLodgingExpense("U", btnSubmit_C.ClassId);
                    MainIndicator.IsRunning = false;
                    DisableButtons(true);
                    #endregion
                    btnSubmit_C.Text = AppResources.BSave;
                }
                btnSubmit_C.IsEnabled = true;
            }
        }
        #endregion

        #region Travel Meal Expense
        /// <summary>
        /// Clears the section D meal form unless a request is running. ClearDContent follows the
        /// same FromDropdown rule as section C.
        /// </summary>
        private void BtnCancel_D_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnCancel_D.IsEnabled = false;
                ClearDContent();

                btnCancel_D.IsEnabled = true;
            }
        }

        /// <summary>
        /// When FromDropdown is true, this only sets the flag back to false. Otherwise it resets
        /// the meal fields and moves the expense date to the day after the first meal entry.
        /// </summary>
        public void ClearDContent()
        {
            if (FromDropdown == false)
            {
                if (TravelMeal != null && TravelMeal.Count > 0)
                {
                    var _curDate = DateTime.ParseExact(TravelMeal[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    DpckrExpense_D.Date = _curDate.AddDays(1);
                }
                btnSubmit_D.Text = AppResources.BSave;
                EditAttachedImage = new byte[0];
                SelectedTravelCity.Text = null;
                SelectedTravelCity.Value = null;
                lblCity_D.Text = AppResources.LSelectCity;
                // The bill picker goes back to index 0, not -1, so a choice stays selected after
                // the clear.
                PckrIsBill_D.SelectedIndex = 0;
                TxtExpenseAmount_D.Text = "";
                EditorDetails_D.Text = "";
                ImgAttachment_D.IsVisible = false;
                ImgAttachment_D.Source = null;
                AttachedFile_D = null;
                AttachedImage_D = null;
                ImgAttachment_D_Name.IsVisible = false;
                ImgAttachment_D_Name.Text = "";
                ImgAttachment_D_PlaceHolder.IsVisible = true;
                EditImageName = "";
                EditImageExt = "";
            }
            else
            {
                FromDropdown = false;
            }
        }
        /// <summary>
        /// Checks section D in this order: city, date, amount, details and amount format. It then
        /// inserts or updates. This handler has no catch block.
        /// </summary>
        private async void BtnSubmit_D_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnSubmit_D.IsEnabled = false;
                // The city is required only when lblExpenseType matches the literal text "Travel
                // Meals Expense". Section C compares against a resource string instead.
                if (string.IsNullOrEmpty(SelectedTravelCity.Text) && lblExpenseType.Text.Equals("Travel Meals Expense"))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VCity, AppResources.LOK);
                }
                else if (!CheckDate("D"))
                {
                    await DisplayAlert(AppResources.LMessage, "Expense date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(TxtExpenseAmount_D.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VValidExpAmount, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(EditorDetails_D.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddDetails, AppResources.LOK);
                }
                else if (TxtExpenseAmount_D.Text == ".")
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmtNotValid, AppResources.LOK);
                }
                else if (!string.IsNullOrEmpty(TxtExpenseAmount_D.Text) && float.Parse(TxtExpenseAmount_D.Text) == 0)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmout, AppResources.LOK);
                }
                else if (btnSubmit_D.Text.Contains(AppResources.BSave) == true)
                {
                    // The expense id is fetched only when no section has stored one yet in
                    // strExpenseId1.
                    if (string.IsNullOrEmpty(strExpenseId1))
                    {
                        #region Get ExpenseId
                        if (App.CheckInternetConnection())
                        {
                            await GetExpenseId();
                            strExpenseId1 = strExpenseId;
                            #region Teavel Mode
                            MainIndicator.IsRunning = true;
                            DisableButtons(false);
                            await PostTravelMealsExpense("I", "0");
                            MainIndicator.IsRunning = false;
                            DisableButtons(true);
                            #endregion
                        }
                        else
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Teavel Mode
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        await PostTravelMealsExpense("I", "0");
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                        #endregion
                    }
                }
                else
                {
                    #region Teavel Mode
                    MainIndicator.IsRunning = true;
                    DisableButtons(false);
                    // The update sends the ClassId record id. Here the save caption is put back
                    // before DisableButtons(true), while the other sections do it after.
                    await PostTravelMealsExpense("U", btnSubmit_D.ClassId);
                    MainIndicator.IsRunning = false;
                    btnSubmit_D.Text = AppResources.BSave;
                    DisableButtons(true);
                    #endregion
                }
                btnSubmit_D.IsEnabled = true;
            }
        }
        #endregion

        #region Travel Personal_Conveyance
        /// <summary>
        /// Clears the section E personal conveyance form unless a request is running. The cancel
        /// button is disabled for the time the clear takes.
        /// </summary>
        private void BtnCancel_E_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnCancel_E.IsEnabled = false;
                ClearEContent();
                btnCancel_E.IsEnabled = true;
            }
        }
        /// <summary>
        /// Moves the expense date to the day after the first personal conveyance entry. It removes
        /// the vehicle type selection and empties the distance, amount, details and attachment
        /// state.
        /// </summary>
        public void ClearEContent()
        {
            if (PersonalConvayance != null && PersonalConvayance.Count > 0)
            {
                var _curDate = DateTime.ParseExact(PersonalConvayance[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                DpckrExpense_E.Date = _curDate.AddDays(1);
            }
            btnSubmit_E.Text = AppResources.BSave;
            EditAttachedImage = new byte[0];
            PckVehicalType_E.SelectedIndex = -1;
            TxtAmount_E.Text = "";
            TxtDistance_E.Text = "";
            EditorDetails_E.Text = "";
            ImgAttachment_E.Source = null;
            AttachedFile_E = null;
            ImgAttachment_E.IsVisible = false;
            AttachedImage_E = null;
            ImgAttachment_E_Name.IsVisible = false;
            ImgAttachment_E_Name.Text = "";
            ImgAttachment_E_PlaceHolder.IsVisible = true;
            EditImageName = "";
            EditImageExt = "";
        }
        /// <summary>
        /// Checks section E in this order: vehicle type, distance, date, amount, details and amount
        /// format. It then inserts or updates. Distance is checked only for being empty or a lone
        /// "." and is not parsed here.
        /// </summary>
        private async void BtnSubmit_E_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnSubmit_E.IsEnabled = false;
                if (PckVehicalType_E.SelectedIndex == -1)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VVehicleType, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(TxtDistance_E.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VValidDistance, AppResources.LOK);
                }
                else if (TxtDistance_E.Text.Trim() == ".")
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VValidDistance, AppResources.LOK);
                }
                else if (!CheckDate("E"))
                {
                    await DisplayAlert(AppResources.LMessage, "Expense date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(TxtAmount_E.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmt, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(EditorDetails_E.Text.Trim()))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddDetails, AppResources.LOK);
                }
                else if (TxtAmount_E.Text == ".")
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmtNotValid, AppResources.LOK);
                }
                else if (!string.IsNullOrEmpty(TxtAmount_E.Text) && float.Parse(TxtAmount_E.Text) == 0)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmout, AppResources.LOK);
                }
                else if (btnSubmit_E.Text.Contains(AppResources.BSave) == true)
                {
                    // The shared strExpenseId1 means a section E save can reuse an id fetched by
                    // any earlier section.
                    if (string.IsNullOrEmpty(strExpenseId1))
                    {
                        #region Get ExpenseId
                        if (App.CheckInternetConnection())
                        {
                            await GetExpenseId();
                            strExpenseId1 = strExpenseId;
                            #region Teavel Mode
                            MainIndicator.IsRunning = true;
                            DisableButtons(false);
                            await PostPersonalConvayanceExpense("I", "0");
                            MainIndicator.IsRunning = false;
                            DisableButtons(true);
                            #endregion
                        }
                        else
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Teavel Mode
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        await PostPersonalConvayanceExpense("I", "0");
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                        #endregion
                    }
                }
                else
                {
                    #region Teavel Mode
                    MainIndicator.IsRunning = true;
                    DisableButtons(false);
                    // The update uses the record id in btnSubmit_E.ClassId. The caption goes back
                    // to save afterwards, so the next submit inserts.
                    await PostPersonalConvayanceExpense("U", btnSubmit_E.ClassId);
                    MainIndicator.IsRunning = false;
                    DisableButtons(true);
                    #endregion
                    btnSubmit_E.Text = AppResources.BSave;
                }
                btnSubmit_E.IsEnabled = true;
            }
        }
        #endregion

        #region Travel Tour_Expense
        /// <summary>
        /// Clears the section F tour form unless a request is running. The cancel button is
        /// re-enabled right after the clear.
        /// </summary>
        private void BtnCancel_F_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnCancel_F.IsEnabled = false;
                ClearFContent();
                btnCancel_F.IsEnabled = true;
            }
        }
        /// <summary>
        /// Moves the expense date to the day after the first tour entry when the list has one. It
        /// then resets the amount, details and attachment fields.
        /// </summary>
        public void ClearFContent()
        {
            if (TravelTour != null && TravelTour.Count > 0)
            {
                var _curDate = DateTime.ParseExact(TravelTour[0].ExpenseDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                DpckrExpense_F.Date = _curDate.AddDays(1);
            }
            btnSubmit_F.Text = AppResources.BSave;
            EditAttachedImage = new byte[0];
            // The type picker goes back to its first option, index 0, rather than having no
            // selection.
            OtherType_F.SelectedIndex = 0;
            TxtExpenseAmount_F.Text = "";
            EditorDetails_F.Text = "";
            ImgAttachment_F.Source = null;
            AttachedFile_F = null;
            ImgAttachment_F.IsVisible = false;
            AttachedImage_F = null;
            ImgAttachment_F_Name.IsVisible = false;
            ImgAttachment_F_Name.Text = "";
            ImgAttachment_F_PlaceHolder.IsVisible = true;
            EditImageName = "";
            EditImageExt = "";
        }
        #endregion
    }
}
