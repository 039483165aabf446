/*
 * Shows the details of one attendance record on a page, all set once in the constructor. The date
 * is reformatted for display. Each of in time, out time, working hours, shift, late arrival and
 * early departure shows its caption and value only when the value is not "-", empty or null. The
 * remark always shows, and its color tints both the remark text and a status strip. A null record
 * hides the whole list instead.
 */
namespace HRMS.View.Attendance
{
    using HRMS.AppResource;
    using static HRMS.ServiceClasses.ServiceClasses;
    // using HRMS.Services;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class AttendanceDetails : ContentPage
    {
        /// <summary>
        /// Nothing refreshes the page after construction, so a changed record needs a new page
        /// instance.
        /// </summary>
        public AttendanceDetails(LstAttendanceDtlDA obj)
        {
            InitializeComponent();
            // The empty title means a page pushed from this one shows no text beside its back
            // arrow.
            NavigationPage.SetBackButtonTitle(this, "");
            if (obj != null)
            {
                AbsListView.IsVisible = true;
                // ParseExact throws FormatException unless AttendanceDt is exactly two-digit day,
                // two-digit month and four-digit year with slashes, e.g. "05/03/2024"; a null date
                // throws too. The invariant culture keeps the slash whatever the phone's culture.
                DateTime dt = System.DateTime.ParseExact(obj.AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // For example, "05/03/2024" becomes "05 March 2024". No culture is passed, so the
                // month name follows the device's current culture.
                String diditemString11 = dt.Date.ToString("dd MMMM yyyy");
                lblAttendanceDt.Text = diditemString11;
                // Each field below toggles its caption and its value label together, and sets both
                // flags in both branches so the XAML defaults do not matter. A hidden field's
                // value text is left untouched.
                if (obj.InTime == "-" || obj.InTime == "" || obj.InTime == null)
                {
                    InTime.IsVisible = false;
                    lblInTime.IsVisible = false;
                }
                else
                {
                    InTime.IsVisible = true;
                    lblInTime.IsVisible = true;
                    lblInTime.Text = obj.InTime;
                }
                if (obj.OutTime == "-" || obj.OutTime == "" || obj.OutTime == null)
                {
                    OutTime.IsVisible = false;
                    lblOutTime.IsVisible = false;
                }
                else
                {
                    OutTime.IsVisible = true;
                    lblOutTime.IsVisible = true;
                    lblOutTime.Text = obj.OutTime;
                }
                if (obj.WorkingHrs == "-" || obj.WorkingHrs == "" || obj.WorkingHrs == null)
                {
                    WorkingHrs.IsVisible = false;
                    lblWorkingHrs.IsVisible = false;
                }
                else
                {
                    WorkingHrs.IsVisible = true;
                    lblWorkingHrs.IsVisible = true;
                    lblWorkingHrs.Text = obj.WorkingHrs;
                }
                if (obj.Shift == "-" || obj.Shift == "" || obj.Shift == null)
                {
                    Shift.IsVisible = false;
                    lblShift.IsVisible = false;
                }
                else
                {
                    Shift.IsVisible = true;
                    lblShift.IsVisible = true;
                    lblShift.Text = obj.Shift;
                }
                if (obj.LateArrival == "-" || obj.LateArrival == "" || obj.LateArrival == null)
                {
                    LateArrival.IsVisible = false;
                    lblLateArrival.IsVisible = false;
                }
                else
                {
                    LateArrival.IsVisible = true;
                    lblLateArrival.IsVisible = true;
                    lblLateArrival.Text = obj.LateArrival;
                }
                if (obj.EarlyDeparture == "-" || obj.EarlyDeparture == "" || obj.EarlyDeparture == null)
                {
                    EarlyDeparture.IsVisible = false;
                    lblEarlyDeparture.IsVisible = false;
                }
                else
                {
                    EarlyDeparture.IsVisible = true;
                    lblEarlyDeparture.IsVisible = true;
                    lblEarlyDeparture.Text = obj.EarlyDeparture;
                }
                
                // Only empty and null count as absent for the remark, so a "-" remark is shown as
                // it stands. Both branches apply RemarkColor, so the strip is tinted even when
                // "--" is shown.
                if (obj.Remark != "" && obj.Remark != null)
                {
                    lblRemark.Text = obj.Remark;
                    lblRemark.TextColor = obj.RemarkColor;
                    stckStatusColor.BackgroundColor = obj.RemarkColor;
                }
                else
                {
                    lblRemark.Text = "--";
                    lblRemark.TextColor = obj.RemarkColor;
                    stckStatusColor.BackgroundColor = obj.RemarkColor;
                }
                // Only the Reason element is toggled here. A reason made only of spaces passes
                // this check and, after Trim, shows as empty text.
                if (obj.Reason == "" || obj.Reason == null || obj.Reason == "-")
                {
                    Reason.IsVisible = false;
                }
                else
                {
                    Reason.IsVisible = true;
                    lblReason.Text = obj.Reason.Trim();
                }
            }
            else
            {
                // With no record, only the list is hidden. The other labels keep whatever the XAML
                // gives them.
                AbsListView.IsVisible = false;
            }
        }
    }
}
