using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
    }
}
