/*
 * Validates and submits one expense entry from tab F of a multi-tab travel expense page, then
 * posts it through PostTravelOtherExpense as an insert or an update. CheckDate checks that a tab's
 * date picker falls within the trip's from and to dates in AppFindObj, and the submit handler uses
 * it as its first check. While a post is awaited, DisableButtons(false) locks the controls of all
 * six tabs (A to F), and DisableButtons(true) unlocks them afterwards. CheckCameraPermission asks
 * the platform permission service for camera access and waits for the user's answer.
 */
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CustomControl;
using HRMS.Interface;
using static HRMS.ServiceClasses.ServiceClasses;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        private async void BtnSubmit_F_Clicked(object sender, EventArgs e)
        {
            if (MainIndicator.IsRunning == false)
            {
                btnSubmit_F.IsEnabled = false;

                if (CheckDate("F", "") == false)
                {
                    await DisplayAlert(AppResources.LMessage, "Expense date should be between " + AppFindObj.TravelFromDate + " to " + AppFindObj.TravelToDate, AppResources.LOK);
                }
                else if (string.IsNullOrWhiteSpace(TxtExpenseAmount_F.Text))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddAmount, AppResources.LOK);
                }
                else if (string.IsNullOrWhiteSpace(EditorDetails_F.Text))
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAddDetails, AppResources.LOK);
                }
                else if (TxtExpenseAmount_F.Text == ".")
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmtNotValid, AppResources.LOK);
                }
                else if (string.IsNullOrEmpty(TxtExpenseAmount_F.Text) == false && float.Parse(TxtExpenseAmount_F.Text) == 0)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.VAmout, AppResources.LOK);
                }
                else if (btnSubmit_F.Text.Contains(AppResources.BSave))
                {
                    // An empty strExpenseId1 means no expense id has been obtained yet.
                    // GetExpenseId fills strExpenseId, and copying it into strExpenseId1 lets
                    // later saves skip the fetch. The internet check only happens on this
                    // first-save path.
                    if (string.IsNullOrEmpty(strExpenseId1))
                    {
                        if (App.CheckInternetConnection())
                        {
                            await GetExpenseId();
                            strExpenseId1 = strExpenseId;
                            MainIndicator.IsRunning = true;
                            DisableButtons(false);
                            await PostTravelOtherExpense("I", "0");
                            MainIndicator.IsRunning = false;
                            DisableButtons(true);
                        }
                        else
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                        }
                    }
                    else
                    {
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);
                        await PostTravelOtherExpense("I", "0");
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);
                    }
                }
                else
                {
                    MainIndicator.IsRunning = true;
                    DisableButtons(false);
                    // In edit mode the record id comes from the button's ClassId.
                    await PostTravelOtherExpense("U", btnSubmit_F.ClassId);
                    MainIndicator.IsRunning = false;
                    DisableButtons(true);
                    // Putting the text back to BSave switches the button out of edit mode, so the
                    // next submit inserts a new record.
                    btnSubmit_F.Text = AppResources.BSave;
                }
                btnSubmit_F.IsEnabled = true;
            }
        }

        /// <summary>
        /// Both trip bounds are parsed exactly as dd/MM/yyyy with the invariant culture, and
        /// ParseExact throws if either string has a different form. The range is inclusive at both
        /// ends. For example, with a trip from 01/03/2024 to 05/03/2024, a picker date of
        /// 05/03/2024 returns true and 06/03/2024 returns false. Picker dates and parsed dates both
        /// carry midnight times, so the last day counts in full.
        /// </summary>
        public bool CheckDate(string FormType, string ForC = "")
        {
            DateTime lobjLastDate, lobjToDate;
            lobjLastDate = DateTime.ParseExact(AppFindObj.TravelFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            lobjToDate = DateTime.ParseExact(AppFindObj.TravelToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            switch (FormType)
            {
                case "A":
                    if (DpckrTravelDate_A.Date >= lobjLastDate && DpckrTravelDate_A.Date <= lobjToDate)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case "B":
                    if (DpckrTravelDate_B.Date >= lobjLastDate && DpckrTravelDate_B.Date <= lobjToDate)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // Tab C has three date pickers, and ForC chooses which one to check. "ExpDate"
                // checks the expense date and "From" checks the from date. Any other value,
                // including the default "", checks the to date.
                case "C":
                    if (ForC == "ExpDate")
                    {
                        if (DpckrExpense_C.Date >= lobjLastDate && DpckrExpense_C.Date <= lobjToDate)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (ForC == "From")
                    {
                        if (DPckrFromDate_C.Date >= lobjLastDate && DPckrFromDate_C.Date <= lobjToDate)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (DPckrToDate_C.Date >= lobjLastDate && DPckrToDate_C.Date <= lobjToDate)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                case "D":
                    if (DpckrExpense_D.Date >= lobjLastDate && DpckrExpense_D.Date <= lobjToDate)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case "E":
                    if (DpckrExpense_E.Date >= lobjLastDate && DpckrExpense_E.Date <= lobjToDate)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case "F":
                    if (DpckrExpense_F.Date >= lobjLastDate && DpckrExpense_F.Date <= lobjToDate)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // An unknown form type gives false, so a caller reports the date as out of range.
                default:
                    return false;
            }
        }

        /// <summary>
        /// True enables and false disables the submit, cancel and browse buttons, the pickers, the
        /// entries, the editors and the attachment images on every tab. This keeps other tabs from
        /// starting work while one post is awaited.
        /// </summary>
        public void DisableButtons(Boolean IsEnable)
        {
            btnSubmit_A.IsEnabled = IsEnable;
            btnSubmit_B.IsEnabled = IsEnable;
            btnSubmit_C.IsEnabled = IsEnable;
            btnSubmit_D.IsEnabled = IsEnable;
            btnSubmit_E.IsEnabled = IsEnable;
            btnSubmit_F.IsEnabled = IsEnable;
            btnCancel_A.IsEnabled = IsEnable;
            btnCancel_B.IsEnabled = IsEnable;
            btnCancel_C.IsEnabled = IsEnable;
            btnCancel_D.IsEnabled = IsEnable;
            btnCancel_E.IsEnabled = IsEnable;
            btnCancel_F.IsEnabled = IsEnable;
            BtnBrowse_A.IsEnabled = IsEnable;
            BtnBrowse_B.IsEnabled = IsEnable;
            BtnBrowse_C.IsEnabled = IsEnable;
            BtnBrowse_D.IsEnabled = IsEnable;
            BtnBrowse_E.IsEnabled = IsEnable;
            BtnBrowse_F.IsEnabled = IsEnable;
            PckrTravelMode_A.IsEnabled = IsEnable;
            DpckrTravelDate_A.IsEnabled = IsEnable;
            pckrTravelClass_B.IsEnabled = IsEnable;
            DpckrTravelDate_B.IsEnabled = IsEnable;
            DpckrExpense_C.IsEnabled = IsEnable;
            DPckrToDate_C.IsEnabled = IsEnable;
            DPckrFromDate_C.IsEnabled = IsEnable;
            DpckrExpense_D.IsEnabled = IsEnable;
            PckrIsBill_D.IsEnabled = IsEnable;
            DpckrExpense_E.IsEnabled = IsEnable;
            PckVehicalType_E.IsEnabled = IsEnable;
            TxtDistance_E.IsEnabled = IsEnable;
            DpckrExpense_F.IsEnabled = IsEnable;
            OtherType_F.IsEnabled = IsEnable;
            TxtAmount_A.IsEnabled = IsEnable;
            TxtAmount_B.IsEnabled = IsEnable;
            TxtExpenseAmount_C.IsEnabled = IsEnable;
            TxtExpenseAmount_D.IsEnabled = IsEnable;
            TxtAmount_E.IsEnabled = IsEnable;
            TxtExpenseAmount_F.IsEnabled = IsEnable;
            EditorDetails_A.IsEnabled = IsEnable;
            EditorDetails_B.IsEnabled = IsEnable;
            EditorDetails_C.IsEnabled = IsEnable;
            EditorDetails_D.IsEnabled = IsEnable;
            EditorDetails_E.IsEnabled = IsEnable;
            EditorDetails_F.IsEnabled = IsEnable;
            ImgAttachment_A.IsEnabled = IsEnable;
            ImgAttachment_B.IsEnabled = IsEnable;
            ImgAttachment_C.IsEnabled = IsEnable;
            ImgAttachment_D.IsEnabled = IsEnable;
            ImgAttachment_E.IsEnabled = IsEnable;
            ImgAttachment_F.IsEnabled = IsEnable;
            TxtLodgingDays_C.IsEnabled = IsEnable;
        }

        async Task CheckCameraPermission()
        {
            try
            {
                // The same object is used both to test the permission and to request it, and its
                // Result carries the outcome of the request.
                PermissionObject po = new PermissionObject
                {
                    Permissions = new String[]
                    {
                        "android.permission.CAMERA"
                    },
                    PermissionToTest = "android.permission.CAMERA",
                    Reason = "Access Camera",
                    AsPopup = true
                };
                // A request is only made when the permission is not already held. Otherwise the
                // method returns at once without prompting.
                if (DependencyService.Get<IGetLocPermission>().Has(po) == false)
                {
                    DependencyService.Get<IGetLocPermission>().RequestPermissionsReason(po);
                    // Waits on the result task carried by the permission object, so the caller
                    // resumes only after the platform request completes.
                    await po.Result.Task;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
