using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Geolocator;
using HRMS.Model;
using HRMS.Services;
using HRMS.ViewModel.LeaveApplicationViewModel;
using HRMS.Master_Pages;
using HRMS.ViewModel;
using HRMS.Services.AttendanceRegularisation;
using Rg.Plugins.Popup.Extensions;
using HRMS.Repository;
using HRMS.Data.Leave;
using HRMS.Model.MyLeavesModel;
using HRMS.View.Leave;
using HRMS.View.TA;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationForm : ContentPage
    {
    }
}
