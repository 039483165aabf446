/*
 * Keeps static state for the travel expense page and forwards two events to its appearing and
 * disappearing logic.
 */
using System;
// using HRMS.DependencyServices;
// using HRMS.PopUp;
using static HRMS.ServiceClasses.ServiceClasses;
using Rg.Plugins.Popup.Events;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    // [XamlFilePath("View\\Travel\\TravelExpenseForm.xaml")]
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Static, so these values are shared by every instance and outlive any single page.
        /// </summary>
        public static LstCity SelectedTravelCity = new LstCity();
        public static bool FromDropdown = false;
        public static bool FromPopUp = false;
        public static bool FromAttachmentPopup = false;
        public static string AttachmentType = "";

        private void Handle_BindingContextChanged(object sender, EventArgs e)
        {
            // Runs the appearing logic again whenever the binding context changes.
            OnAppearing();
        }

        private void Handle_Disappearing(object sender, EventArgs e)
        {
            // Forwards the disappearing event to OnDisappearing.
            OnDisappearing();
        }
    }
}
