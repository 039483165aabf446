/*
 * Styles MyPicker on Android as a white, gray-bordered rounded box with an up arrow at its end and
 * a text size chosen from the device's reported dimensions, and re-applies the shown text whenever
 * a child's drawable state changes.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using HRMS.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


[assembly: ExportRenderer(typeof(MyPicker), typeof(HRMS.Droid.Renderers.ImagePicker))]
namespace HRMS.Droid.Renderers
{
    /// <summary>
    /// This class renders MyPicker control on Android platform.
    /// </summary>
    public class ImagePicker : Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer
    {

        /// <summary>
        /// This method is used to call the views and modifies the PickerRenderer control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            var model = e.NewElement;
            // The Forms element is made white, while the native control's own background is
            // replaced by the gradient drawable below.
            Element.BackgroundColor = Color.White;
            Control.SetPadding(20, 20, 20, 20);
            Control.SetHeight(40);
            Control.SetTextColor(Android.Graphics.Color.Rgb(126, 126, 126));
            // Only exact width and height pairs change the size: 320 by 548 gives 14 dip, 375 by
            // 647 gives 14.5, and any unlisted pair falls to 13.
            if (App.DeviceWidth == 320 && App.DeviceHeight == 548)
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            }
            else if((App.DeviceWidth == 414 && App.DeviceHeight == 716) || (App.DeviceWidth == 411 && App.DeviceHeight == 683))
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);

            }
            else if((App.DeviceWidth == 375 && App.DeviceHeight == 647))
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 14.5f);
            }
            else
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 13);
            }
            var gd = new GradientDrawable();
            gd.SetStroke(3, Android.Graphics.Color.Gray);
            gd.SetCornerRadius(15f);
            Control.SetBackgroundDrawable(gd);
            // The arguments are start, top, end, bottom, so the arrow sits on the end side.
            Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.uparrow, 0);
        }
        public override void ChildDrawableStateChanged(Android.Views.View child)
        {
            base.ChildDrawableStateChanged(child);
            var window = (this.Control as TextView);
            // Assigning the current text to itself makes the TextView set its text again after the
            // state change.
            window.Text = window.Text;

        }
    }
}
