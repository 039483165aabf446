// Stand-in for the OxyPlot.Xamarin.Forms package (PlotView, the Forms view of an OxyPlot.Core PlotModel), not served here.
// The view holds its model; nothing is drawn headless.
// XAML names it as clr-namespace:OxyPlot.Xamarin.Forms;assembly=OxyPlot.Xamarin.Forms: the XmlnsDefinition line maps that here.
using OxyPlot;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:OxyPlot.Xamarin.Forms;assembly=OxyPlot.Xamarin.Forms", "OxyPlot.Xamarin.Forms")]

namespace OxyPlot.Xamarin.Forms
{
    public class PlotView : View
    {
        public static readonly BindableProperty ModelProperty = BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView));

        public PlotModel Model { get => (PlotModel)GetValue(ModelProperty); set => SetValue(ModelProperty, value); }
    }
}
