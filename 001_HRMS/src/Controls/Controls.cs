/*
 * Subclasses Xamarin.Forms views so the XAML can name app-specific types and set extra bindable
 * properties on them. BindableRadioGroup drives the radio buttons: setting ItemsSource runs Build,
 * which adds one CustomRadioButton per item, numbered from 0. Checking a button writes its number
 * to the two-way SelectedIndex, and that change runs Select to sync every button's checked state.
 * DonutConverter is a one-way binding converter that turns a dictionary of counts into an OxyPlot
 * donut model.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace HRMS.Controls
{
    // The app's own views. On Android their renderers (002_HRMSDroid/src/Renderers) only restyle them,
    // so here each is the Forms view it extends, with the properties the XAML and code set.
    public class MyPicker : Picker { }

    public class DPPicker : DatePicker { }

    public class TPPicker : TimePicker { }

    public class MyEditor : Editor { }

    /// <summary>A day button of the dashboard calendar.</summary>
    public class RoundedButton : Button
    {
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(RoundedButton), 0);
        public int BorderRadius { get => (int)GetValue(BorderRadiusProperty); set => SetValue(BorderRadiusProperty, value); }
        /// <summary>
        /// These are plain CLR properties, not bindable ones, so bindings cannot target them and
        /// setting them raises no change notification.
        /// </summary>
        public bool IsSelected { get; set; }
        public DateTime? Date { get; set; }
        public bool IsOutOfMonth { get; set; }
    }

    public enum ShapeType { CircleIndicator }

    public class ShapeView : BoxView
    {
        /// <summary>
        /// Defaults are CircleIndicator, Color.Default and a stroke width of 1.
        /// </summary>
        public static readonly BindableProperty ShapeTypeProperty = BindableProperty.Create(nameof(ShapeType), typeof(ShapeType), typeof(ShapeView), ShapeType.CircleIndicator);
        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(ShapeView), Color.Default);
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(ShapeView), 1f);
        public ShapeType ShapeType { get => (ShapeType)GetValue(ShapeTypeProperty); set => SetValue(ShapeTypeProperty, value); }
        public Color StrokeColor { get => (Color)GetValue(StrokeColorProperty); set => SetValue(StrokeColorProperty, value); }
        public float StrokeWidth { get => (float)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
    }

    public class BindableMap : Xamarin.Forms.Maps.Map { }

    public class CustomPin
    {
        public Xamarin.Forms.Maps.Pin MapPin { get; set; }
    }

    public class CustomRadioButton : RadioButton
    {
        /// <summary>Index of the option in the group's ItemsSource; -1 when none.</summary>
        public new int Id { get; set; } = -1;
    }

    /// <summary>A vertical group of radio buttons, one per item of ItemsSource.</summary>
    public class BindableRadioGroup : StackLayout
    {
        /// <summary>
        /// Build does not reapply SelectedIndex, so a new ItemsSource leaves every button unchecked
        /// until SelectedIndex changes again.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BindableRadioGroup), null, propertyChanged: (b, o, n) => ((BindableRadioGroup)b).Build());
        /// <summary>
        /// The default of -1 means nothing is selected, and Select(-1) unchecks all. The callback
        /// fires only when the value really changes.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(BindableRadioGroup), -1, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((BindableRadioGroup)b).Select((int)n));
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public event EventHandler<int> CheckedChanged;

        void Build()
        {
            // Clearing first drops the old buttons together with their handlers, so a rebuild
            // never doubles them.
            Children.Clear();
            if (ItemsSource == null) return;
            int i = 0;
            foreach (var item in ItemsSource)
            {
                // The running counter numbers three items 0, 1 and 2, which match their positions
                // in ItemsSource. Convert.ToString turns a null item into empty text.
                var rb = new CustomRadioButton { Id = i++, Content = Convert.ToString(item) };
                rb.CheckedChanged += (s, e) =>
                {
                    // Unchecking also raises CheckedChanged. Moving from option 0 to option 2
                    // fires false for 0, which is skipped here, and true for 2, which sets the
                    // index to 2.
                    if (!e.Value) return;
                    SelectedIndex = ((CustomRadioButton)s).Id;
                    // The event's argument is the new index, not a bool.
                    CheckedChanged?.Invoke(s, SelectedIndex);
                };
                Children.Add(rb);
            }
        }

        void Select(int index)
        {
            // An index with no matching Id leaves every button unchecked.
            foreach (var child in Children)
                if (child is CustomRadioButton rb) rb.IsChecked = rb.Id == index;
        }
    }

    /// <summary>Turns the poll's answer counts into the donut chart's model.</summary>
    public class DonutConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var model = new OxyPlot.PlotModel();
            var pie = new OxyPlot.Series.PieSeries { InnerDiameter = 0.5, StrokeThickness = 1 };
            if (value is IDictionary dict)
                foreach (DictionaryEntry e in dict)
                    pie.Slices.Add(new OxyPlot.Series.PieSlice(System.Convert.ToString(e.Key), System.Convert.ToDouble(e.Value)));
            model.Series.Add(pie);
            return model;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
