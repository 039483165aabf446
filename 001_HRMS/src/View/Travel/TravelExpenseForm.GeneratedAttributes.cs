namespace HRMS.View.Travel
{
    using System.Runtime.CompilerServices;
    using global::Xamarin.Forms.Xaml.Diagnostics;
    using global::Xamarin.Forms.Xaml;

    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("View\\Travel\\TravelExpenseForm.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : global::Xamarin.Forms.ContentPage
    {
    }
}
