using HRMS.Model.DigitalSignaturePDF;
using HRMS.Model.EssXFTv3;
using HRMS.Model.Leave;
using HRMS.Repo;
using HRMS.Repo.Interface;
using HRMS.Resx;
using HRMS.ViewModel.ClaimDisbUtilization;
using HRMS.ViewModel.LeaveTravel;
using HRMS.ViewModel.PAClaim;
using HRMS.ViewModel.PopUp;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.DefaultVal;
namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationApproval : ContentPage
    {
    }
}
