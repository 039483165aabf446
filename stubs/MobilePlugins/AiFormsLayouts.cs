// Stand-in for the AiForms.Layouts package (RepeatableWrapLayout: a wrap layout that repeats ItemTemplate per item), not served here.
// Items are laid one under the other; a tap on an item runs ItemTapCommand with the item.
// XAML names it as clr-namespace:AiForms.Layouts;assembly=AiForms.Layouts: the XmlnsDefinition line maps that here.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:AiForms.Layouts;assembly=AiForms.Layouts", "AiForms.Layouts")]

namespace AiForms.Layouts
{
    public class RepeatableWrapLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeatableWrapLayout),
            propertyChanged: (b, o, n) => ((RepeatableWrapLayout)b).ItemsSourceChanged(o as IEnumerable, n as IEnumerable));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeatableWrapLayout),
            propertyChanged: (b, o, n) => ((RepeatableWrapLayout)b).Rebuild());
        public static readonly BindableProperty ItemTapCommandProperty = BindableProperty.Create(nameof(ItemTapCommand), typeof(ICommand), typeof(RepeatableWrapLayout));
        /// <summary>
        /// This stub stores UniformColumns and IsSquare but never reads them, so they change no
        /// layout, unlike AiForms.Layouts, where they set equal-width columns and square cells.
        /// </summary>
        public static readonly BindableProperty UniformColumnsProperty = BindableProperty.Create(nameof(UniformColumns), typeof(int), typeof(RepeatableWrapLayout), 0);
        public static readonly BindableProperty IsSquareProperty = BindableProperty.Create(nameof(IsSquare), typeof(bool), typeof(RepeatableWrapLayout), false);

        public RepeatableWrapLayout() { Spacing = 0; }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public ICommand ItemTapCommand { get => (ICommand)GetValue(ItemTapCommandProperty); set => SetValue(ItemTapCommandProperty, value); }
        public int UniformColumns { get => (int)GetValue(UniformColumnsProperty); set => SetValue(UniformColumnsProperty, value); }
        public bool IsSquare { get => (bool)GetValue(IsSquareProperty); set => SetValue(IsSquareProperty, value); }

        void ItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged o) o.CollectionChanged -= OnCollectionChanged;
            if (newItems is INotifyCollectionChanged n) n.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null) return;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var view = template.CreateContent() as View ?? (template.CreateContent() as ViewCell)?.View;
                if (view == null) continue;
                view.BindingContext = item;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => { if (ItemTapCommand?.CanExecute(item) == true) ItemTapCommand.Execute(item); };
                view.GestureRecognizers.Add(tap);
                Children.Add(view);
            }
        }
    }
}
