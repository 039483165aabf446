/*
 * Gives RoundedButton on Android a rounded background with a separate pressed look. On every size
 * change the handler rebuilds a normal and a pressed drawable, with a radius taken from the new
 * size, and installs them as a state list, so the corners follow the button's dimensions.
 */
using System;
using HRMS.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Support.V7.Widget;

[assembly: ExportRenderer(typeof(RoundedButton), typeof(HRMS.Droid.Renderers.RoundedButtonRenderer))]
namespace HRMS.Droid.Renderers
{
    /// <summary>
    /// This class renders RoundedButton contol on Android platform.
    /// </summary>
    public class RoundedButtonRenderer : ButtonRenderer
    {

        /// <summary>
        /// Replaced on each size change, so these hold only the latest drawables.
        /// </summary>
        private GradientDrawable _normal;
        private GradientDrawable _pressed;
       
        public RoundedButtonRenderer(Context context) : base(context)
        {


        }
        /// <summary>
        /// This method is used to call the views and modifies RoundedButton control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            
            base.OnElementChanged(e);
            if (Control != null)
            {
                RoundedButton button = (RoundedButton)e.NewElement;

                button.SizeChanged += (s, args) =>
                {
                    // The radius is 30% of the shorter side: a 200 by 50 button gets 15.
                    float radius = (float)(Math.Min(button.Width, button.Height) * 0.3);

                    _normal = new GradientDrawable();
                    _normal.SetCornerRadius(radius);
                    _normal.SetColor(button.BorderColor.ToAndroid());
                    _normal.SetColor(button.TextColor.ToAndroid());
                    // Each SetColor replaces the previous fill, so the normal state ends up filled
                    // with the button's BackgroundColor.
                    _normal.SetColor(button.BackgroundColor.ToAndroid());

                    // Wider than 360 centres the button vertically and makes it start-aligned and
                    // expanding horizontally.
                    if (App.DeviceWidth > 360)
                    {
                        button.VerticalOptions = LayoutOptions.Center;
                        button.HorizontalOptions = LayoutOptions.StartAndExpand;
                    }

                  

                    _pressed = new GradientDrawable();

                    // Takes the theme's highlight colour, or gray when the attribute is absent.
                    var gt = Context.ObtainStyledAttributes(new int[] { Android.Resource.Attribute.ColorControlHighlight }).GetColor(0, (int)Android.Graphics.Color.Gray);
                    _pressed.SetCornerRadius(radius);
                    _pressed.SetColor(gt);

                    var state = new StateListDrawable();

                    // The state list matches in order and the empty set matches any state, so the
                    // pressed entry has to be added first.
                    state.AddState(new int[] { Android.Resource.Attribute.StatePressed }, _pressed);
                    state.AddState(new int[] { }, _normal);
                    Control.SetBackgroundDrawable(state);
                };
            }
        }

    }
}
