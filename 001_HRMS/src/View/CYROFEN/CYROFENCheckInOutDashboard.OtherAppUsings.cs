using FFImageLoading.Transform;
using HRMS.Behaviours;
using HRMS.Controls;
using HRMS.Model;
using HRMS.Services;
using HRMS.View.DashboardMenus;
using Rg.Plugins.Popup.Extensions;
using Stormlion.ImageCropper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Xaml.Extensions;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENCheckInOutDashboard : ContentPage
    {
    }
}
