/*
 * Builds the row layout for a list of leave balances, one cell per bound item. The constructor
 * only loads the page's XAML. The template shows each item's LeaveType and a colon in the left
 * column and its LeaveBalance in the right. A one-unit accent-coloured line spans both columns
 * underneath.
 */
using HRMS.AppResources;
using HRMS.Helpers;
using HRMS.Model;
using HRMS.View.Parent;
using HRMS.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : ContentPage
    {
        /// <summary>
        /// Shared by the type label, colon and separator so they match. As a static field it is
        /// built once for the class rather than once per row.
        /// </summary>
        private static readonly Color AccentColor = Color.FromRgb(241, 90, 35);

        public UserProfile ()
		{
			InitializeComponent ();
		}

        private DataTemplate CreateLeaveBalanceTemplate()
        {
            // The factory lambda runs for every cell created, so each row gets its own grid. Its
            // bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    BackgroundColor = Color.Transparent
                };
                // Star widths split the width 2:3; a 500-unit row gives 200 to the type and 300 to
                // the balance.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // This fixed one-unit row holds the separator line.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                var typeLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(typeLayout, 0);
                Grid.SetRow(typeLayout, 0);

                var typeLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextColor = AccentColor
                };
                typeLabel.SetBinding(Label.TextProperty, "LeaveType");
                typeLayout.Children.Add(typeLabel);

                // With the type label on StartAndExpand and this on EndAndExpand, the colon sits
                // at the right edge of column 0.
                var colonLabel = new Label
                {
                    Text = ":",
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    TextColor = AccentColor
                };
                typeLayout.Children.Add(colonLabel);

                grid.Children.Add(typeLayout);

                var balanceLabel = new Label();
                balanceLabel.SetBinding(Label.TextProperty, "LeaveBalance");
                Grid.SetColumn(balanceLabel, 1);
                Grid.SetRow(balanceLabel, 0);
                // Set as a dynamic resource, so the style is looked up by key at runtime and
                // follows later changes to it.
                balanceLabel.SetDynamicResource(VisualElement.StyleProperty, "FormSmallLabel");
                grid.Children.Add(balanceLabel);

                var seperator = new StackLayout
                {
                    StyleId = "seperator",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = AccentColor,
                    Padding = new Thickness(0)
                };
                Grid.SetColumn(seperator, 0);
                Grid.SetRow(seperator, 1);
                // Spanning both columns makes the line run the full row width.
                Grid.SetColumnSpan(seperator, 2);
                grid.Children.Add(seperator);

                return new ViewCell { View = grid };
            });
        }
	}
}
