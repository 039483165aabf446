/*
 * Builds the profile page and a code-defined list row template. Each row shows an item's title
 * with a colon in an accent color, its value in gray, and a thin accent line underneath. Each
 * row's visibility and height come from the bound item.
 */
using HRMS.APIServices;
using HRMS.AppFunctions;
using HRMS.AppResource;
using HRMS.Models;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Stormlion.ImageCropper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("View\\Profile\\UserProfile.xaml")]
    public partial class UserProfile : ContentPage
    {
        /// <summary>
        /// InitializeComponent loads the compiled XAML named in the XamlFilePath attribute, so
        /// named elements exist only after it returns.
        /// </summary>
        public UserProfile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The factory runs once for each cell created, so every row gets its own controls. The
        /// bound item must expose Visibility, Height, Title and Value.
        /// </summary>
        private DataTemplate CreateDetailRowTemplate()
        {
            return new DataTemplate(() =>
            {
                // Colors are RGB fractions from 0 to 1 at full opacity. The accent color is shared
                // by the title, the colon and the separator.
                var accentColor = new Color(0.9450980424880981, 0.3529411852359772, 0.13725490868091583, 1d);
                var valueColor = new Color(0.4941176474094391, 0.4941176474094391, 0.4941176474094391, 1d);
                var smallFont = Device.GetNamedSize(NamedSize.Small, typeof(Label));

                var rowGrid = new Grid
                {
                    Padding = new Thickness(0)
                };
                // IsVisible and HeightRequest bind to the item, so rows can be hidden or sized per
                // item.
                rowGrid.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
                rowGrid.SetBinding(VisualElement.HeightRequestProperty, "Height");
                // The star row takes whatever height the single-unit separator row leaves. For
                // example, a Height of 50 gives the content row 49.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) });

                var contentGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(3, 0),
                    Padding = new Thickness(0, 10, 0, 4)
                };
                Grid.SetRow(contentGrid, 0);
                // The 2:3 star split gives titles 40% of the width and values 60%. For example,
                // 300 units splits into 120 and 180.
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                var titleStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0)
                };
                Grid.SetColumn(titleStack, 0);

                var titleLabel = new Label
                {
                    FontSize = smallFont,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = accentColor
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                titleStack.Children.Add(titleLabel);

                // EndAndExpand pushes the colon to the right edge of the title column, so colons
                // line up across rows.
                var colonLabel = new Label
                {
                    Text = ":",
                    FontSize = smallFont,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    TextColor = accentColor
                };
                titleStack.Children.Add(colonLabel);

                contentGrid.Children.Add(titleStack);

                var valueLabel = new Label
                {
                    FontSize = smallFont,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = valueColor,
                    Margin = new Thickness(0)
                };
                valueLabel.SetBinding(Label.TextProperty, "Value");
                Grid.SetColumn(valueLabel, 1);
                contentGrid.Children.Add(valueLabel);

                rowGrid.Children.Add(contentGrid);

                // The separator is an empty StackLayout whose background color fills the one-unit
                // row, which draws the line.
                var seperator = new StackLayout
                {
                    StyleId = "seperator",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = accentColor,
                    Padding = new Thickness(0)
                };
                Grid.SetRow(seperator, 1);
                rowGrid.Children.Add(seperator);

                // Wrapping the grid in a ViewCell lets cell-based lists use the template.
                return new ViewCell { View = rowGrid };
            });
        }
    }
}
