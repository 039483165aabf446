using Android.Content;
using Android.Graphics.Drawables;
using HRMS;
using HRMS.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MyEditor), typeof(HRMS.Droid.Renderers.MyEditorRenderer))]
namespace HRMS.Droid.Renderers
{
    /// <summary>
    /// This class renders MyEditor on control on Android platform.
    /// </summary>
    public class MyEditorRenderer : EditorRenderer
    {
        private MyEditor element;

        public MyEditorRenderer(Context context) : base(context)
        {

        }

        /// <summary>
        /// This method is used to call the views and modifies MyEditor control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Every step below dereferences Control, so there is nothing to style without a native
            // view.
            if (Control == null)
            {
                return;
            }
            Control.SetPadding(20, 20, 20, 20);
            Control.SetHeight(40);
            // The cast holds because this renderer is registered for MyEditor only.
            element = (MyEditor)this.Element;
            element.BackgroundColor = Color.White;
            var gd = new GradientDrawable();
            gd.SetStroke(3, Android.Graphics.Color.Gray);
            gd.SetCornerRadius(15f);
            Control.SetBackgroundDrawable(gd);
            // Placeholder text and color are copied once per element change. Later changes on the
            // element are not reapplied here.
            Control.Hint = element.Placeholder;
            Control.SetHintTextColor(element.PlaceholderColor.ToAndroid());
        }
    }
}
