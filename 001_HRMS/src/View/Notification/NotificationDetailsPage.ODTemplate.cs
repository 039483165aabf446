/*
 * Builds, in code, the list cell that shows one OD notification: a ViewCell holding a white card
 * with a strip of accent colour on its left edge, followed by a thin spacer. LoadDataTemplate
 * creates a six-row, three-column grid and fills it through small static helpers. The helpers
 * create labels whose style is looked up by resource key and whose text is bound to properties of
 * the cell's binding context. AddToGrid places each child by setting the grid's attached
 * properties before adding it. Each call builds a new cell, so cells share no views.
 */
namespace HRMS.View.Notification {
    using System;
    using Xamarin.Forms;
    
    
    public partial class NotificationDetailsPage : global::Xamarin.Forms.ContentPage {
        
        sealed partial class ODNotificationTemplate {
            /// <summary>
            /// Creates a new cell on every call. The bindings expect the binding context to expose
            /// Emp_Nm, AppNo, FromDt, ToDt, NoofDays, IsVisiblePlaceNm, PlaceNm and Reason.
            /// </summary>
            internal object LoadDataTemplate() {
                var accentColor = new Color(0.9450980424880981, 0.3529411852359772, 0.13725490868091583, 1);

                var grid = new Grid {
                    Padding = new Thickness(10, 3, 3, 3),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    ColumnSpacing = 0
                };
                // Rows in order: employee name, application number, captions, values, place and
                // reason. Each row is Auto, so it sizes to its content.
                for (int row = 0; row < 6; row++)
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Three columns of equal 3-star width, so each takes a third of the grid's width.
                for (int column = 0; column < 3; column++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                var employeeLabel = new Label {
                    TextColor = Color.Black,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    FontAttributes = FontAttributes.Bold
                };
                employeeLabel.SetBinding(Label.TextProperty, "Emp_Nm");
                var employeeLayout = new StackLayout();
                employeeLayout.Children.Add(employeeLabel);
                // The name spans all three columns of row 0.
                AddToGrid(grid, employeeLayout, 0, 0, 3);

                var appNoCaption = CreateStyledLabel("FormMicroLabel");
                appNoCaption.Text = "App. No.";
                var appNoLabel = CreateStyledLabel("FormSmallLabel");
                appNoLabel.SetBinding(Label.TextProperty, "AppNo");
                appNoLabel.FontAttributes = FontAttributes.Bold;
                appNoLabel.TextColor = accentColor;
                var appNoLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                appNoLayout.Children.Add(appNoCaption);
                appNoLayout.Children.Add(appNoLabel);
                // Row 1, starting at the third column, keeps the application number to the right
                // under the name.
                AddToGrid(grid, appNoLayout, 1, 2, 2);

                AddToGrid(grid, CreateCaptionLabel("From"), 2, 0);
                AddToGrid(grid, CreateCaptionLabel("To"), 2, 1);
                AddToGrid(grid, CreateCaptionLabel("OD Days"), 2, 2);

                // Each value sits directly under its caption from row 2 in the same column.
                AddToGrid(grid, CreateBoundLabel("FromDt"), 3, 0);
                AddToGrid(grid, CreateBoundLabel("ToDt"), 3, 1);
                AddToGrid(grid, CreateBoundLabel("NoofDays"), 3, 2);

                var placeLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                // The place row is shown or hidden by the bound IsVisiblePlaceNm flag. The reason
                // row has no such binding and is always shown.
                placeLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisiblePlaceNm");
                placeLayout.Children.Add(CreateFormattedLabel("Place Name : ", "PlaceNm"));
                AddToGrid(grid, placeLayout, 4, 0, 3);

                var reasonLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                reasonLayout.Children.Add(CreateFormattedLabel("Reason :", "Reason"));
                AddToGrid(grid, reasonLayout, 5, 0, 3);

                var cardLayout = new StackLayout {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.Start
                };
                cardLayout.Children.Add(grid);

                // The 5-unit left padding lets the accent background show as a strip beside the
                // white card.
                var accentLayout = new StackLayout {
                    Padding = new Thickness(5, 0, 0, 0),
                    BackgroundColor = accentColor
                };
                accentLayout.Children.Add(cardLayout);

                // No colour is set here. It only adds 3 units of height below each card.
                var separator = new BoxView {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 3
                };

                var rootLayout = new StackLayout();
                rootLayout.Children.Add(accentLayout);
                rootLayout.Children.Add(separator);

                return new ViewCell { View = rootLayout };
            }

            /// <summary>
            /// SetDynamicResource looks the style up by key in the resource dictionaries. The style
            /// follows the resource if it changes later.
            /// </summary>
            static Label CreateStyledLabel(string styleKey) {
                var label = new Label();
                label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                return label;
            }

            static Label CreateCaptionLabel(string text) {
                var label = CreateStyledLabel("FormMicroLabel");
                label.Text = text;
                return label;
            }

            static Label CreateBoundLabel(string path) {
                var label = CreateStyledLabel("FormSmallLabel");
                label.SetBinding(Label.TextProperty, path);
                return label;
            }

            /// <summary>
            /// Produces text such as "Reason :" followed by the bound value. Both spans sit in one
            /// label; only the caption span gets the fixed micro size.
            /// </summary>
            static Label CreateFormattedLabel(string caption, string path) {
                var captionSpan = new Span {
                    Text = caption,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Span))
                };
                var valueSpan = new Span();
                valueSpan.SetBinding(Span.TextProperty, path);
                var formattedText = new FormattedString();
                formattedText.Spans.Add(captionSpan);
                formattedText.Spans.Add(valueSpan);
                var label = CreateStyledLabel("FormSmallLabel");
                label.FormattedText = formattedText;
                return label;
            }

            /// <summary>
            /// Row, column and span are attached properties read by the grid. A columnSpan of 1 by
            /// default keeps the view in a single column.
            /// </summary>
            static void AddToGrid(Grid grid, global::Xamarin.Forms.View view, int row, int column, int columnSpan = 1) {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                Grid.SetColumnSpan(view, columnSpan);
                grid.Children.Add(view);
            }
        }
    }
}
