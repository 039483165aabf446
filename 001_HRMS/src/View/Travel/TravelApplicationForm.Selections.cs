/*
 * Keeps the travel form's chosen country, state, city and travel purpose in public static fields,
 * so every instance of the page shares the same selections.
 */
using FFImageLoading.Forms;
using HRMS.Controls;
// using HRMS.Helpers;
// using HRMS.Models;
// using HRMS.ModelPopUp;
// using HRMS.Services;
using static HRMS.ServiceClasses.ServiceClasses;
// using HRMS.Style;
using HRMS.View.Travel;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelApplicationForm : ContentPage
    {
        #region Global Declaration
        /// <summary>
        /// Starts as a new instance, not null, until code assigns a real selection.
        /// </summary>
        public static LstCountryData SelectedCountry = new LstCountryData();
        public static LstState SelectedState = new LstState();
        public static LstCity SelectedCity = new LstCity();
        public static LstTravelPurpose SelectedTravelPurpose = new LstTravelPurpose();
        #endregion
    }
}
