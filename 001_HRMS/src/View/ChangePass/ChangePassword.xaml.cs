/*
 * A Xamarin.Forms page that lets the signed-in employee change their password. Each time it
 * appears it checks connectivity and enables or disables the three password entries and the submit
 * button. The button handler validates the fields in order, then sends the employee code with the
 * old and new passwords as JSON to the change-password service. A true Flag shows the server
 * message as a toast and replaces the main page with the menu, while a false Flag shows the
 * message in an alert.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Newtonsoft.Json;
using HRMS.AppResource;
using HRMS.View.MenuMaster;
using HRMS.CommonClass;
using HRMS.CustomControl;
// using HRMS.View.Transport;
using Rg.Plugins.Popup.Extensions;
namespace HRMS.View.ChangePass
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangePassword : ContentPage
    {
        public ChangePassword ()
		{
			InitializeComponent ();
            // Sets the back-button text of pages pushed on top of this one to empty, so only the
            // arrow shows.
            NavigationPage.SetBackButtonTitle(this, "");
        }

        #region Event
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance. When offline, it disables the inputs and returns early so
            // the enabling call below is skipped.
            if (!App.CheckInternetConnection())
            {
                HelperToast.LongMessage(AppResources.OffLineModeAlert);
                DisableAllControl(false);

                return;
            }
            DisableAllControl(true);
        }


        async void btnChangePassword_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only the first failing check raises an alert. For example, an empty old password
                // is reported even when the confirmation also mismatches.
                if (string.IsNullOrEmpty(TxtOldPassword.Text))
                {
                     
                    await DisplayAlert(AppResources.LMessage, AppResources.VOldPassword, AppResources.LOK);

                }
                else if (string.IsNullOrEmpty(TxtNewPassword.Text))
                {
                     
                    await DisplayAlert(AppResources.LMessage, AppResources.VNewPassword, AppResources.LOK);

                }
                else if (string.IsNullOrEmpty(TxtConfirmPassword.Text))
                {
                     
                    await DisplayAlert(AppResources.LMessage, AppResources.VConfirmPassword, AppResources.LOK);

                }
                else if (TxtNewPassword.Text != TxtConfirmPassword.Text)
                {
                     
                    await DisplayAlert(AppResources.LMessage, AppResources.VComparePassword, AppResources.LOK);

                }
                else if (App.CheckInternetConnection())
                {

                    // CallWebServiceForChangePassword catches its own exceptions, so the indicator
                    // is stopped after a failed call too.
                    actIndicator2.IsRunning = true;
                    await CallWebServiceForChangePassword();
                    actIndicator2.IsRunning = false;

                }
                else
                {
                     
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);

                }
            }
            catch (Exception ec)
            {
                 
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
            }
        }

        #endregion
         
        protected override bool OnBackButtonPressed()
        {
             
            // Replaces the whole main page with a new menu instead of popping. Returning true
            // consumes the hardware back press.
            Application.Current.MainPage = new HRMS.View.MenuMaster.MenuMaster(false,"");
            return true;
        }
        #region COMMON
        private async Task CallWebServiceForChangePassword()
        {
            try
            {
                string strRequest = JsonConvert.SerializeObject(new ChangePasswordReq()
                {
                    Emp_Cd = App.MyEmployeeId,
                    OldPassword = TxtOldPassword.Text,
                    NewPassword = TxtNewPassword.Text

                });
                // A null result is treated as a server error below. Otherwise Flag decides success
                // or failure.
                var ItemRet = await GetResponseFromWebService.GetResponsePostData<UserLogin_check_Up>(ServiceURL.PostChange_PasswordUri, strRequest);

                if (ItemRet != null)
                {

                    if (ItemRet.Flag == true)
                    {
                        HelperToast.LongMessage(ItemRet.Message);
                        // On success it leaves this page the same way as the back button.
                        Application.Current.MainPage = new HRMS.View.MenuMaster.MenuMaster(false,"");
                    }

                    else if (ItemRet.Flag == false)
                    {
                        await DisplayAlert(AppResources.LMessage, ItemRet.Message, AppResources.LOK);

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
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
            }
        }
         
        /// <summary>
        /// A true argument enables the controls and false disables them.
        /// </summary>
        private void DisableAllControl(bool visibilityFlag)
        {
            TxtOldPassword.IsEnabled = visibilityFlag;
            TxtNewPassword.IsEnabled = visibilityFlag;
            TxtConfirmPassword.IsEnabled = visibilityFlag;
            BtnChangePassword.IsEnabled = visibilityFlag;
        }
        #endregion
    }
    
}
