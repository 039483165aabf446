using HRMS.Model;
using HRMS.Model.ExpenseClaimModel;
using HRMS.Repository;
using HRMS.Services;
using HRMS.ViewModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        
    }
}
