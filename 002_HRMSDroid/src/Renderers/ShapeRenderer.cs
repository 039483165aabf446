using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using HRMS.Controls;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
//Should be the first line after the using statements
[assembly: ExportRenderer(typeof(ShapeView), typeof(HRMS.Droid.Renderers.ShapeRenderer))]
namespace HRMS.Droid.Renderers
{
    /// <summary>
    /// This class renders ShapeView control on Android platform.
    /// </summary>
    public class ShapeRenderer :ViewRenderer<ShapeView, Shape>
    {
      
        public ShapeRenderer(Context context) : base(context)
        {
        }
        /// <summary>
        /// A new native Shape is created on every element change.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<ShapeView> e)
        {
            base.OnElementChanged(e);
            // The Shape is given the screen density (pixels per dip) and the Forms element.
            float density = this.Resources.DisplayMetrics.Density;
            SetNativeControl(new Shape(density, Context)
            {
                ShapeView = Element
            });
        }
  
  
    }
}
