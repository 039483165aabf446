/*
 * Builds the visual for one notification row in code: a five-row, three-column grid of captions
 * and data-bound values, wrapped in an orange-edged white panel with a spacer below, returned as a
 * ViewCell. LoadDataTemplate creates a new tree on each call, and the two static helpers produce
 * the labels. The bound values come from the cell's BindingContext, so the properties Emp_Nm,
 * FromDt, TotalOTHrs, NoOfCOff and Reason must exist on the bound item for text to show.
 */
using Xamarin.Forms;

namespace HRMS.View.Notification
{
    public partial class NotificationDetailsPage : ContentPage
    {
        private sealed partial class COFFNotificationTemplate
        {
            internal object LoadDataTemplate()
            {
                // All five rows are Auto, so each is as tall as its content. The three columns are
                // equal Star weights (3:3:3), so each gets a third of the grid's width.
                var grid = new Grid
                {
                    Padding = new Thickness(10, 3, 3, 3),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    ColumnSpacing = 0,

                    RowDefinitions = {
                        new RowDefinition { Height = new GridLength (1, GridUnitType.Auto)},
                        new RowDefinition { Height = new GridLength (1, GridUnitType.Auto)},
                        new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) },
                        new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) },
                        new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) }
                    },

                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) }
                    }
                };

                var nameLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = Device.GetNamedSize (NamedSize.Medium, typeof(Label)),
                    FontAttributes = FontAttributes.Bold
                };
                // The name is bound directly rather than styled by key; its size and weight are
                // set inline.
                nameLabel.SetBinding(Label.TextProperty, "Emp_Nm");

                // The span arguments (0, 3, 0, 1) mean columns 0 to 3 exclusive and rows 0 to 1
                // exclusive, so the name fills all of row 0.
                grid.Children.Add(new StackLayout
                {
                    Children =
                    {
                        nameLabel
                    }
                }, 0, 3, 0, 1);

                // Captions sit in row 1 and their values in row 2 under the same column index.
                // From, Total OT Hours and No of C-Off therefore line up vertically with FromDt,
                // TotalOTHrs and NoOfCOff.
                grid.Children.Add(CreateLabel("FormMicroLabel", "From"), 0, 1);
                grid.Children.Add(CreateLabel("FormMicroLabel", "Total OT Hours"), 1, 1);
                grid.Children.Add(CreateLabel("FormMicroLabel", "No of C-Off"), 2, 1);
                grid.Children.Add(CreateBoundLabel("FormSmallLabel", "FromDt"), 0, 2);
                grid.Children.Add(CreateBoundLabel("FormSmallLabel", "TotalOTHrs"), 1, 2);
                grid.Children.Add(CreateBoundLabel("FormSmallLabel", "NoOfCOff"), 2, 2);

                // The Reason caption spans all three columns of row 3, since a reason may be
                // longer than a third of the width.
                grid.Children.Add(new StackLayout
                {
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HorizontalOptions = LayoutOptions.Start,
                    Children =
                    {
                        CreateLabel("FormMicroLabel", "Reason")
                    }
                }, 0, 3, 3, 4);

                // The bound reason text fills row 4 across the full width.
                grid.Children.Add(new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Children =
                    {
                        CreateBoundLabel("FormSmallLabel", "Reason")
                    }
                }, 0, 3, 4, 5);

                // The outer orange stack has 5 units of left padding. Its background shows only as
                // a 5-unit stripe to the left of the white inner stack that holds the grid.
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Children =
                        {
                            new StackLayout
                            {
                                BackgroundColor = Color.FromRgba (241,90,35,255),
                                Padding= new Thickness(5,0,0,0),
                                Children =
                                {
                                    new StackLayout
                                    {
                                        BackgroundColor = Color.FromRgba (255,255,255,255),
                                        HorizontalOptions = LayoutOptions.Start,
                                        Children =
                                        {
                                            grid
                                        }
                                    }
                                }
                            },

                            // Divider
                            new BoxView
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HeightRequest = 3
                            }
                        }
                    }
                };
            }

            /// <summary>
            /// Makes a label with fixed caption text, styled by resource key.
            /// </summary>
            private static Label CreateLabel(string styleKey, string text)
            {
                var label = new Label { Text = text };
                // A dynamic resource looks the style up by key at runtime and reapplies it if that
                // resource later changes, unlike a one-time static assignment.
                label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                return label;
            }

            /// <summary>
            /// Makes a label whose text follows the named property of the inherited BindingContext,
            /// styled by resource key.
            /// </summary>
            private static Label CreateBoundLabel(string styleKey, string path)
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, path);
                label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                return label;
            }
        }
    }
}
