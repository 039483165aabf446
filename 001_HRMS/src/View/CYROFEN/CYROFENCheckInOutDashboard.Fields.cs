using HRMS.Controls;
using Xamarin.Forms;

namespace HRMS.View.CYROFEN
{
    // The views that CYROFENCheckInOutDashboard.Layout's InitializeComponent builds in code (no XAML declares them).
    public partial class CYROFENCheckInOutDashboard
    {
        Grid MainGrid;
        AbsoluteLayout AbsMain;
        DPPicker ChckDate;
        MyPicker PlacePicker;
        StackLayout RowTypePicker;
        Button btnSearch;
        Label lblResult;
        ListView lstGetEmpChkData;
        Frame NoRecordFound;
        ActivityIndicator Indicatior;
    }
}
