using HRMS.Controls;
using Xamarin.Forms;

namespace HRMS.View.Travel
{
    // The views that the InitializeComponent in TravelApplicationForm.InitializeComponent.cs builds in code (no XAML declares them).
    public partial class TravelApplicationForm
    {
        DPPicker DatePickerFrom, DatePickerTo;
        MyEditor EditorAddress, EditorRemarks;
        Frame FrmCountry, FrmState, FrmCity, FrmPurpose;
        Label lblCountry, lblState, lblCity, lblTravelPurpose;
        MyPicker PckrTravelType, PickerCurrency;
        Button btnODsave, btnODcancel;
        ActivityIndicator Indicatior;
    }
}
