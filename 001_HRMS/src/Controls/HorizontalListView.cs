using System;
using System.Collections;
using Xamarin.Forms;

namespace HRMS.Controls
{
    /// <summary>A horizontal strip of the items of ItemsSource (the dashboard's leave balances); Render rebuilds it.</summary>
    public class HorizontalListView : ScrollView
    {
        readonly StackLayout strip = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 10 };

        public IEnumerable ItemsSource { get; set; }

        public HorizontalListView()
        {
            Orientation = ScrollOrientation.Horizontal;
            Content = strip;
        }

        public void Render()
        {
            strip.Children.Clear();
            if (ItemsSource == null) return;
            foreach (var item in ItemsSource)
            {
                var type = item.GetType();   // the dashboard's pairs are Tuples (offline) or { LeaveType, LeaveBalance } (online)
                var text = item is Tuple<string, string> pair ? pair.Item1 + "\n" + pair.Item2 : type.GetProperty("LeaveType").GetValue(item) + "\n" + type.GetProperty("LeaveBalance").GetValue(item);
                strip.Children.Add(new Label { Text = text, HorizontalTextAlignment = TextAlignment.Center });
            }
        }
    }
}
