using HRMS.CustomClass;
using HRMS.Dependencies;
using HRMS.Services;
using System.Net.Http.Headers;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Geolocator;
using HRMS.Model;
using Rg.Plugins.Popup.Extensions;
using HRMS.CustomClasses;
using HRMS.CustomClass.TravelClass;
using HRMS.Helpers;
using DataAccessLayer.Dependencies;
using HrmsXamarinDTO;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TravelExpenseForm : ContentPage
    {
    }
}
