/*
 * Renders TimePickerWithBorder with the stock time picker, adding only a text refresh when a
 * child's drawable state changes.
 */
using Android.Views;
using Android.Widget;
using HRMS;
using HRMS.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(TimePickerWithBorder), typeof(TPPickerRenderer))]
namespace HRMS.Droid.Renderers
{
    public class TPPickerRenderer : TimePickerRenderer
    {
        public override void ChildDrawableStateChanged(Android.Views.View child)
        {
            base.ChildDrawableStateChanged(child);
            var window = (this.Control as TextView);
            // Reassigning the current text makes the TextView set it again.
            window.Text = window.Text;
        }
    }
}
