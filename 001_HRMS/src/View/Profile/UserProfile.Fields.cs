/*
 * These fields have no initializers, so each one stays null until InitializeComponent assigns it.
 * Any handler that touches them must therefore run after the page has been built.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace HRMS.View.Profile
{
    // The views that UserProfile.Layout's InitializeComponent builds in code (no XAML declares them).
    public partial class UserProfile
    {
        AbsoluteLayout MainLayout;
        Grid MainGrid, GridAsset, LstTitle;
        CachedImage ImgUserProfile;
        Image ImgPersonal, ImgLeave, ImgAsset, imgEdit;
        Label LblPersonal, LblLeave, LblAsset, LblEmployeeCode, LblEmployeeName, LblEmployeeDesignation, lblImg;
        Frame stckTab1, stckTab2, stckTab3, NoRecordFound;
        ListView ListPersonal, ListLeave, ListLeaveNew, ListAsset;
        ActivityIndicator actIndicator, actIndicator2;
    }
}
