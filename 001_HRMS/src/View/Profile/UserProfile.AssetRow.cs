/*
 * Builds one asset row for a list: each call creates new, unshared controls in which three gray
 * labels show the Asset, AssetQty and IssueDate properties of the cell's binding context, side by
 * side in a one-row grid.
 */
using HRMS.AppResource;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// using HRMS.Services;
// using HRMS.Model;
using Rg.Plugins.Popup.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
// using HRMS.Rest;

namespace HRMS.View.Profile

{
    public partial class UserProfile : ContentPage
    {

        private object LoadDataTemplate()
        {
            var assetLabel = new Label { TextColor = Color.FromRgb(126, 126, 126), FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            // The path is a plain string, so renaming the item's property is not caught at compile
            // time and the label just shows nothing.
            assetLabel.SetBinding(Label.TextProperty, "Asset");
            var assetQtyLabel = new Label { TextColor = Color.FromRgb(126, 126, 126), FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            assetQtyLabel.SetBinding(Label.TextProperty, "AssetQty");
            var issueDateLabel = new Label { TextColor = Color.FromRgb(126, 126, 126), FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            issueDateLabel.SetBinding(Label.TextProperty, "IssueDate");

            // Star widths split the row 1.5 : 0.5 : 1 out of 3; at 300 units wide, before column
            // spacing, that is 150 for the asset, 50 for the quantity and 100 for the date.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                },
                Children =
                {
                    {
                        new StackLayout
                        {
                            // The number pair after each stack is column then row, so the three
                            // stacks land in columns 0, 1 and 2 of row 0.
                            Children=
                            {
                                new StackLayout
                                {
                                    // Only the left side gets 5 units of padding, and
                                    // CenterAndExpand centers the label vertically when the row is
                                    // taller than its text.
                                    Padding = new Thickness(5, 0, 0, 0),
                                    VerticalOptions=LayoutOptions.CenterAndExpand,
                                    Children=
                                    {
                                        assetLabel,
                                    }
                                }
                            }
                        }, 0, 0
                    },
                    {
                        new StackLayout
                        {
                            Children=
                            {
                                new StackLayout
                                {
                                    Padding = new Thickness(5, 0, 0, 0),
                                    VerticalOptions=LayoutOptions.CenterAndExpand,
                                    Children=
                                    {
                                        assetQtyLabel,
                                    }
                                }
                            }
                        }, 1, 0
                    },
                    {
                        new StackLayout
                        {
                            // The date is shown as whatever text the binding produces from
                            // IssueDate, since no format string is set.
                            Children=
                            {
                                new StackLayout
                                {
                                    Padding = new Thickness(5, 0, 0, 0),
                                    VerticalOptions=LayoutOptions.CenterAndExpand,
                                    Children=
                                    {
                                        issueDateLabel,
                                    }
                                }
                            }
                        }, 2, 0
                    },
                }
            };

            // The grid is wrapped in a ViewCell so the row can be returned as a list cell.
            return new ViewCell { View = grid };
        }

    }
}
