namespace HRMS.View.Travel {
    using Rg.Plugins.Popup.Extensions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    public partial class TravelExpenseForm : global::Xamarin.Forms.ContentPage {
    }
}
