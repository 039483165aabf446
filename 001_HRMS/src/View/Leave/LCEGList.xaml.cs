/*
 * Shows a list of attendance entries handed in by the caller and, when Submit is tapped, turns
 * every entry into a LateEarlyPost and sends them all in one request to ServiceURL.PostLateEarly.
 * SubmitLateEarly records the outcome in the success field, and BtnSubmit_Clicked reads it after
 * the await to decide whether to leave the page. The Submit handler is attached in OnAppearing and
 * detached in OnDisappearing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LCEGList : ContentPage
    {
        List<LstAttendanceDataDtl> TempObj = new List<LstAttendanceDataDtl>();
        /// <summary>
        /// Set by SubmitLateEarly and read by BtnSubmit_Clicked right after that call returns.
        /// </summary>
        bool success;
        public LCEGList(List<LstAttendanceDataDtl> obj)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            TempObj = obj;

         }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            lst.ItemsSource = TempObj;
            // Paired with the removal in OnDisappearing, so each appearance adds one handler.
            // Without the removal, coming back to the page would post once more per tap for every
            // earlier visit.
            btnSubmit.Clicked += BtnSubmit_Clicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            btnSubmit.Clicked -= BtnSubmit_Clicked;
        }
        async void BtnSubmit_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled during the await, so a second tap cannot start a second
            // post while the first is running.
            btnSubmit.IsEnabled = false;
            await SubmitLateEarly();
            if (success)
                await Navigation.PopAsync();
            btnSubmit.IsEnabled = true;
        }

        public async Task SubmitLateEarly()
        {
            try
            {

                var obj = new List<LateEarlyPost>();

                foreach (var item in TempObj)
                {
                    // AppDt is filled from item.MoveDt, so the application date equals the
                    // movement date.
                    var localobj = new LateEarlyPost
                    {
                        AppDt = item.MoveDt,
                        AppFor = item.AppFor,
                        EmpCd = item.EmpCd,
                        MoveDt = item.MoveDt,
                        Reason = item.Reason
                    };
                    obj.Add(localobj);
                    // At the first entry with a blank reason the method returns before anything is
                    // posted, so no entry is sent even if earlier ones were valid.
                    if (string.IsNullOrWhiteSpace(localobj.Reason))
                    {
                        await DisplayAlert(AppResource.AppResources.LMessage, "Please add valid reason", "OK");
                        success = false;
                        return;
                    }
                }
                // The whole list becomes one JSON array, so all entries go out in a single
                // request.
                var postobj = JsonConvert.SerializeObject(obj);

                MissPunchFormRootObject result = await GetResponseFromWebService.GetResponsePostData<MissPunchFormRootObject>(ServiceURL.PostLateEarly, postobj);

                if (result != null)
                {
                    // Flag alone decides success. Its Message is shown as a toast on success and
                    // as an alert on failure.
                    if (result.Flag)
                    {
                        success = true;
                        HelperToast.LongMessage(result.Message);
                        OnBackButtonPressed();
                    }
                    else
                    {
                        success = false;
                        await DisplayAlert(AppResource.AppResources.LMessage, result.Message, "OK");
                    }
                }
                else
                {
                    success = false;
                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    var exe = ex.Message;
                }
            }
        }

    }
}
