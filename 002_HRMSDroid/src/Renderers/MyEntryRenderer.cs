/*
 * Styles MyEntry on Android as a white, rounded, gray-bordered field with gray text, a customer
 * icon at its start, and a text size picked from the device's reported width and height.
 */
using Android.Content;
using Android.Graphics.Drawables;
using HRMS;
using HRMS.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly:ExportRenderer(typeof(MyEntry), typeof(HRMS.Droid.Renderers.MyEntryRenderer))]
namespace HRMS.Droid.Renderers
{
    /// <summary>
    /// This class renders MyEntry control on Android platform.
    /// </summary>
    public class MyEntryRenderer : EntryRenderer
    {
        private MyEntry element;

        public MyEntryRenderer(Context context) : base(context)
        {

        }
        /// <summary>
        /// This method is used to call the views and modifies MyEntry control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            Control.SetPadding(20, 20, 20, 20);
            Control.SetHeight(40);
            Control.SetTextColor(Android.Graphics.Color.Rgb(126, 126, 126));
            // The cast relies on the ExportRenderer registration, which ties this renderer to
            // MyEntry elements.
            element = (MyEntry)this.Element;
            element.BackgroundColor = Color.White;
            var gd = new GradientDrawable();
            gd.SetStroke(3, Android.Graphics.Color.Gray);
            gd.SetCornerRadius(15f);
            Control.SetBackgroundDrawable(gd);
            // The icon goes in the first, start, slot so it appears before the text.
            Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.customer_icon,0,0,0 );
        


            // Same table as the picker: 414 by 716 or 411 by 683 give 15 dip, 320 by 548 gives 14,
            // 375 by 647 gives 14.5 and every other pair gets 13.
            if (App.DeviceWidth == 320 && App.DeviceHeight == 548)
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            }
            else if ((App.DeviceWidth == 414 && App.DeviceHeight == 716) || (App.DeviceWidth == 411 && App.DeviceHeight == 683))
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);

            }
            else if ((App.DeviceWidth == 375 && App.DeviceHeight == 647))
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 14.5f);
            }
            else
            {
                Control.SetTextSize(Android.Util.ComplexUnitType.Dip, 13);
            }
            

        }

    }
}
