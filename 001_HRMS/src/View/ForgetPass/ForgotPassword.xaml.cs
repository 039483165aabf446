/*
 * A Xamarin.Forms page that requests a password reset for an employee code. On appearing it checks
 * connectivity and enables or disables the code entry and submit button to match. The submit
 * handler checks connectivity again, runs a busy indicator and sends the entered code with the
 * device identifier read in the constructor to the reset service. The reply's Flag chooses between
 * a toast and an alert, while a null reply or an exception shows an error alert.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.ForgetPass
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPassword : ContentPage
    {
        /// <summary>
        /// Read once from the platform device service at construction and sent with every reset
        /// request.
        /// </summary>
        public string DeviceID = string.Empty;
        private bool IsValid = true;
        public ForgotPassword()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            var device = DependencyService.Get<Interface.IDevice>();
            DeviceID = device.GetIdentifier();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!App.CheckInternetConnection())
            {
                HelperToast.LongMessage(AppResources.OffLineModeAlert);
                DisableAllControl(false);
                return;
            }
            else
            {
                DisableAllControl(true);
            }
        }

        #region [Check Validation]

        /// <summary>
        /// Only a null or empty code fails, so whitespace passes; the alert is not awaited, so
        /// false returns while the alert is still showing.
        /// </summary>
        private bool CheckValidation()
        {
            if (string.IsNullOrEmpty(TxtEmployeeCode.Text))
            {
                IsValid = false;
                DisplayAlert(AppResources.LError, AppResources.VEmployeeCode, "OK");
                return IsValid;
            }
            IsValid = true;
            return IsValid;
        }

        /// <summary>
        /// Despite the parameter name, true enables both controls and false disables them.
        /// </summary>
        private void DisableAllControl(bool visibilityFlag)
        {
            TxtEmployeeCode.IsEnabled = visibilityFlag;
            BtnSubmit.IsEnabled = visibilityFlag;
        }
        #endregion

        #region [WebService Code for Forgot Password]

        private async Task CallWebServiceForForgotPassword()
        {
            if (CheckValidation())
            {
                try
                {
                    // The code text and device ID are appended as typed to the base URI as
                    // UserName and DeviceId query parameters.
                    ForgotPasswordCheck PasswordResult = await GetResponseFromWebService.GetResponse<ForgotPasswordCheck>(ServiceURL.Forgot_PasswordUri + "UserName=" + TxtEmployeeCode.Text
                                                         + "&DeviceId=" + DeviceID);
                    if (PasswordResult != null)
                    {
                        // A true Flag shows the server message as a toast; false shows the same
                        // message in an alert that must be dismissed.
                        if (PasswordResult.Flag)
                        {
                            HelperToast.LongMessage(PasswordResult.Message);
                        }
                        else
                        {


                            await DisplayAlert(AppResources.LMessage, PasswordResult.Message, AppResources.LOK);
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                catch (Exception ex)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                    System.Console.WriteLine(ex.Message);
                }
            }
        }
        #endregion

        #region [Common Methods]
        private async void SubmitButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await CallWebServiceForForgotPassword();
                    actIndicator2.IsRunning = false;
                }
                else
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                System.Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Pops the page itself and returns true so the platform's default back handling does not
        /// also run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Navigation.PopAsync();
            return true;
        }
        #endregion
    }
}
