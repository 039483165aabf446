/*
 * Adds a parameterless constructor to the XAML-compiled notification details page; it only builds
 * the page's markup-defined content.
 */
using HRMS.Model;
using HRMS.Service;
using HRMS.ViewModel;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
        public NotificationDetailsPage()
        {
            // Creates the controls declared in the page's XAML; named elements stay null until
            // this call runs.
            InitializeComponent();
        }
    }
}
