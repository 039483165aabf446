/*
 * Computes and shows a booking's duration from its time pickers, and resets the booking form.
 * Time_diff writes the From-to-To span into LblTotalHours, shows a zero-time text when the span is
 * negative, and raises a "working_hours" change notification. Clearcontent returns pickers,
 * editors and labels to empty or current-date values. The back button swaps this page for the main
 * menu.
 */
using FFImageLoading.Forms;
// using HRMS.Class;
using HRMS.Controls;
// using HRMS.Model;
// using HRMS.Services.Auth;
// using HRMS.Services.Common;
// using HRMS.Services.System;
using HRMS.View.Travel;
// using HRMS.ViewModel;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// using static HRMS.Class.CacheKeys;

namespace HRMS.View.Resource
{
    public partial class ResourceBooking : ContentPage
    {

        public async Task Time_diff()
        {
            try
            {
                // For example, From 09:30 and To 17:15 give 07:45, while From 18:00 and To 09:00
                // give minus nine hours.
                var _diff = TimePickerTo.Time.Subtract(TimePickerFrom.Time);
                var _diff_result = _diff.ToString(@"hh\:mm");

                // The custom hh\:mm format omits the sign of a negative span, so the sign is
                // checked on the default string form, which does include "-".
                if (Convert.ToString(_diff).Contains("-"))
                {
                    LblTotalHours.Text = AppResource.AppResources.LTimeZero;
                    OnPropertyChanged("working_hours");
                }
                else
                {
                    LblTotalHours.Text = _diff_result;
                    OnPropertyChanged("working_hours");
                }
            }
            catch (Exception e)
            {
                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, AppResource.AppResources.LOK);
            }

        }

        public async Task Time_diff_vistor()
        {
            try
            {
                // Measures from arrival to departure; both branches raise the same notification
                // and no label is set here.
                var _diff = DepartTime.Time.Subtract(ArriveTime.Time);
                var _diff_result = _diff.ToString(@"hh\:mm");
                if (Convert.ToString(_diff).Contains("-"))
                {
                    OnPropertyChanged("working_hours");
                }
                else
                {
                    OnPropertyChanged("working_hours");
                }
            }
            catch (Exception e)
            {
                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LNotResponding, AppResource.AppResources.LOK);
            }

        }


        public void Clearcontent()
        {

            DatePickerDepart.Date = DateTime.Now;
            DatePickerArrive.Date = DateTime.Now;
            
            DatePickerRequesDate.Date = DateTime.Now;
            // Detaching the handler while the index is reset to -1 keeps the clear from running
            // the selection logic; a new delegate over the same method and instance still matches
            // the attached one.
            PckrResourceReason.SelectedIndexChanged -= new EventHandler(PckrResourceReason_SelectedIndexChanged);
            PckrResourceReason.SelectedIndex = -1;
            PckrResourceReason.SelectedIndexChanged += new EventHandler(PckrResourceReason_SelectedIndexChanged);

            EditorDescription.Text = "";
            PckrResourceName.SelectedIndexChanged -= new EventHandler(PckrResourceName_SelectedIndexChanged);
            PckrResourceName.SelectedIndex = -1;
            PckrResourceName.SelectedIndexChanged += new EventHandler(PckrResourceName_SelectedIndexChanged);
            PckrResourcePremises.SelectedIndex = -1;

            EntryEstimatedCost.Text = "";
            EditorOtherInfo.Text = "";
            EditorPurpose.Text = "";
            EditorRemarks.Text = "";

            LblVisitorName.Text = "";
            EditorAddress.Text = "";
            EditorReason.Text = "";
            lblContact.Text = "";
            // DateTime.MinValue.TimeOfDay is zero, so each time picker shows midnight.
            TimePickerFrom.Time = DateTime.MinValue.TimeOfDay;
            TimePickerTo.Time = DateTime.MinValue.TimeOfDay;
            DepartTime.Time = DateTime.MinValue.TimeOfDay;
            ArriveTime.Time = DateTime.MinValue.TimeOfDay;
            


        }


        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the platform does not also pop or
            // close the page.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
    }
}
