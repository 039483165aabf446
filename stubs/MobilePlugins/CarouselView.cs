// Stand-in for the CarouselView.FormsPlugin package (a swiped row of pages with indicators), not served here.
// It shows the item at Position through ItemTemplate; indicator and animation settings are kept as values.
// XAML names it as clr-namespace:...;assembly=CarouselView.FormsPlugin.Abstractions: the XmlnsDefinition line maps that here.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:CarouselView.FormsPlugin.Abstractions;assembly=CarouselView.FormsPlugin.Abstractions", "CarouselView.FormsPlugin.Abstractions")]

namespace CarouselView.FormsPlugin.Abstractions
{
    public enum IndicatorsShape { Circle, Square }

    public enum CarouselViewOrientation { Horizontal, Vertical }

    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl),
            propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowCurrent());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl),
            propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowCurrent());
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0,
            propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowCurrent());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }

        public bool IsSwipeEnabled { get; set; } = true;
        public bool ShowIndicators { get; set; }
        public IndicatorsShape IndicatorsShape { get; set; }
        public bool AnimateTransition { get; set; } = true;
        public int InterPageSpacing { get; set; }
        public CarouselViewOrientation Orientation { get; set; }
        public Color IndicatorsTintColor { get; set; } = Color.Silver;
        public Color CurrentPageIndicatorTintColor { get; set; } = Color.Gray;

        /// <summary>
        /// Unlike the package, which lays out a swipeable page for each item, this stub builds only
        /// the item at Position. A Position past the end, or a null item, empties the control. A
        /// negative Position shows the first item, because Skip then passes over none.
        /// </summary>
        void ShowCurrent()
        {
            var item = ItemsSource?.Cast<object>().Skip(Position).FirstOrDefault();
            if (item == null || ItemTemplate == null) { Content = null; return; }
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = item;
            Content = view;
        }
    }
}
