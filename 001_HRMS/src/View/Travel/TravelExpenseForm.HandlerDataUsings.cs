using HRMS.AppResource;
using HRMS.Controls;
using HRMS.HandlerData;
using HRMS.Model;
using HRMS.Services;
using HRMS.Services.MethonService;
using HRMS.View.Global;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Stormlion.ImageCropper;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.External.Extensions;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
    }
}
