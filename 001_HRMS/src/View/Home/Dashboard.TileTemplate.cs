/*
 * Builds the list-row template for the dashboard, in which each row shows two tiles side by side.
 * Each tile is bound to the Left* or Right* properties of the row's data item.
 * CreateTileRowTemplate lays out a two-column grid and calls CreateTile once per column. It wraps
 * the grid in a white layer over an orange layer to show an accent stripe, then adds a spacer.
 * Every tile routes single taps to favImg_Tapped and carries its title in ClassId.
 */
using HRMS.AppResource;
// using HRMS.DataStore;
// using HRMS.Helpers;
// using HRMS.Model;
// using HRMS.Model.IM;
// using HRMS.Service;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace HRMS.View.Home
{
    public partial class Dashboard : ContentPage
    {
        private DataTemplate CreateTileRowTemplate()
        {
            // The factory lambda runs once per realized cell, so each row gets its own view tree
            // and tap recognizers rather than sharing one instance.
            return new DataTemplate(() =>
            {
                var tileGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 2,
                    RowSpacing = 1
                };
                // Two star columns split the width equally; for example, 300 units minus
                // ColumnSpacing 2 leaves 149 per tile.
                tileGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                tileGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                tileGrid.Children.Add(CreateTile(0, "LeftTitle", "LeftGridHeight", "LeftImageName"));
                tileGrid.Children.Add(CreateTile(1, "RightTitle", "RightGridHeight", "RightImageName"));

                var whiteLayout = new StackLayout
                {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                whiteLayout.Children.Add(tileGrid);

                // The 3-unit left padding lets this orange background show as a thin stripe beside
                // the white layer it contains.
                var accentLayout = new StackLayout
                {
                    Padding = new Thickness(3, 0, 0, 0),
                    BackgroundColor = Color.FromHex("#F15A23"),
                    VerticalOptions = LayoutOptions.Center
                };
                accentLayout.Children.Add(whiteLayout);

                var rootLayout = new StackLayout();
                rootLayout.Children.Add(accentLayout);
                // This 3-unit-high BoxView separates consecutive rows.
                rootLayout.Children.Add(new BoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 3
                });

                return new ViewCell { View = rootLayout };
            });
        }

        private StackLayout CreateTile(int column, string titlePath, string heightPath, string imagePath)
        {
            var tile = new StackLayout
            {
                Padding = new Thickness(2),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(tile, column);
            // The title goes into ClassId on both the tile and its image, so either element
            // carries the tile's title.
            tile.SetBinding(Element.ClassIdProperty, new Binding(titlePath));
            // With TwoWay, any HeightRequest assigned to the view is written back to the item's
            // height property.
            tile.SetBinding(VisualElement.HeightRequestProperty, new Binding(heightPath, BindingMode.TwoWay));

            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // Both tiles in every row share this one handler.
            tap.Tapped += favImg_Tapped;
            tile.GestureRecognizers.Add(tap);

            var image = new Image
            {
                Aspect = Aspect.AspectFit,
                WidthRequest = 40,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            image.SetBinding(Image.SourceProperty, new Binding(imagePath, BindingMode.TwoWay));
            image.SetBinding(Element.ClassIdProperty, new Binding(titlePath, BindingMode.TwoWay));
            tile.Children.Add(image);

            var titleLayout = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            var titleLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.End
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(titlePath, BindingMode.TwoWay));
            titleLayout.Children.Add(titleLabel);
            tile.Children.Add(titleLayout);

            return tile;
        }
    }
}
