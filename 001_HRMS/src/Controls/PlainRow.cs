using System;
using Xamarin.Forms;

namespace HRMS.Controls
{
    /// <summary>
    /// A plain list row: one label per bound field. The row templates that the code-built pages name
    /// (their own template classes are not in the repository) use it.
    /// </summary>
    public static class PlainRow
    {
        public static ViewCell Create(params string[] fields) => Create(null, null, fields);

        /// <summary>
        /// With handlers: the row (ClassId bound to TapId) answers a tap with onTap, and a check image
        /// (Source bound to CheckSelect, ClassId to TapId) answers with onCheck.
        /// </summary>
        public static ViewCell Create(EventHandler onTap, EventHandler onCheck, params string[] fields)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(5) };
            if (onTap != null)
            {
                row.SetBinding(Element.ClassIdProperty, "TapId");
                var tap = new TapGestureRecognizer();
                tap.Tapped += onTap;
                row.GestureRecognizers.Add(tap);
            }
            if (onCheck != null)
            {
                var check = new Image { WidthRequest = 24 };
                check.SetBinding(Image.SourceProperty, "CheckSelect");
                check.SetBinding(Element.ClassIdProperty, "TapId");
                var tap = new TapGestureRecognizer();
                tap.Tapped += onCheck;
                check.GestureRecognizers.Add(tap);
                row.Children.Add(check);
            }
            var labels = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            foreach (var field in fields)
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, field);
                labels.Children.Add(label);
            }
            row.Children.Add(labels);
            return new ViewCell { View = row };
        }
    }
}
