/*
 * Builds the row template for a list of title/value details on the user profile page. Each row is
 * a two-column grid with an accent-colored title and colon on the left, the bound value on the
 * right, and a thin accent line underneath both. The template factory runs for every row it
 * creates, so each row gets its own views. The value label's style is looked up first in the page
 * resources and then in the application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

using HRMS.Classes;
using HRMS.Services;
using HRMS.AppResource;

namespace HRMS.View.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : ContentPage
    {
        /// <summary>
        /// The title, colon and separator all use this one value, so they always match.
        /// </summary>
        private static readonly Color AccentColor = Color.FromHex("#F15A23");

        private DataTemplate CreateDetailItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    BackgroundColor = Color.Transparent
                };
                // The star widths split the row 2:3. For example, a 300-unit-wide row gives 120
                // units to the title and 180 to the value.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The second row is fixed at 1 unit high, so the separator placed there draws as a
                // thin line.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                var titleLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(titleLayout, 0);
                Grid.SetRow(titleLayout, 0);

                var titleLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = AccentColor
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                titleLayout.Children.Add(titleLabel);

                // StartAndExpand on the title and EndAndExpand here push the title to the left
                // edge of column 0 and the colon to its right edge.
                var colonLabel = new Label
                {
                    Text = ":",
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    TextColor = AccentColor
                };
                titleLayout.Children.Add(colonLabel);

                grid.Children.Add(titleLayout);

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, "Value");
                Grid.SetColumn(valueLabel, 1);
                Grid.SetRow(valueLabel, 0);
                // If the key is found in neither dictionary, FindStyle returns null and the label
                // keeps its default look.
                valueLabel.Style = FindStyle("FormSmallLabel");
                grid.Children.Add(valueLabel);

                var seperator = new StackLayout
                {
                    StyleId = "seperator",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = AccentColor,
                    Padding = new Thickness(0)
                };
                Grid.SetColumn(seperator, 0);
                Grid.SetRow(seperator, 1);
                // Spanning both columns makes the line run the full width of the row.
                Grid.SetColumnSpan(seperator, 2);
                grid.Children.Add(seperator);

                return new ViewCell
                {
                    View = grid
                };
            });
        }

        private Style FindStyle(string key)
        {
            // Page-level keys win. If a value is found here but is not a Style, the method returns
            // null and does not check the application resources.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value as Style;
            }
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            return null;
        }
    }
}
