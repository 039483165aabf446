/*
 * Builds, in code, the list-cell template for a miss-punch notification. Each cell shows the
 * employee name in bold across the top, then three captioned columns for attendance date, punch
 * time and application type, then a full-width reason caption and value. LoadDataTemplate returns
 * a DataTemplate whose factory builds new labels every time a cell is created, and binds them to
 * the Emp_Nm, AttnDt, InOutTime, AppType and Reason properties of that cell's item. FindStyle
 * resolves the shared label styles by key, so each label's look depends on what the page or the
 * application has registered.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
            /// <summary>
            /// Looks in the page's own resources first and then in the application-wide ones, so a
            /// page-level style overrides an application style with the same key. It returns null
            /// when neither dictionary has the key, or when the value found is not a Style, because
            /// of the "as" cast.
            /// </summary>
            Style FindStyle(string key)
            {
                object value;
                // Resources can be null when the page defines no resource dictionary, so it is
                // checked before the lookup.
                if (Resources != null && Resources.TryGetValue(key, out value))
                    return value as Style;
                // Application.Current is checked for null before its Resources are read.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as Style;
                return null;
            }

            DataTemplate LoadDataTemplate()
            {
                // The lambda runs once for each cell the list creates, so no two cells share label
                // instances. FindStyle is also called again for every cell.
                return new DataTemplate(() =>
                {
                    var empNameLabel = new Label
                    {
                        TextColor = Color.Black,
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                        FontAttributes = FontAttributes.Bold
                    };
                    // Binding paths are resolved against the cell's binding context. A path that
                    // does not match a property name on the item leaves the label empty instead of
                    // raising an error.
                    empNameLabel.SetBinding(Label.TextProperty, "Emp_Nm");

                    var attnDateLabel = new Label { Style = FindStyle("FormSmallLabel") };
                    attnDateLabel.SetBinding(Label.TextProperty, "AttnDt");

                    var punchTimeLabel = new Label { Style = FindStyle("FormSmallLabel") };
                    punchTimeLabel.SetBinding(Label.TextProperty, "InOutTime");

                    var appForLabel = new Label { Style = FindStyle("FormSmallLabel") };
                    appForLabel.SetBinding(Label.TextProperty, "AppType");

                    var reasonLabel = new Label { Style = FindStyle("FormSmallLabel") };
                    reasonLabel.SetBinding(Label.TextProperty, "Reason");

                    // The outer stack has an orange background and 5 units of left padding, while
                    // the inner stack is white. Only that 5-unit strip of orange shows, as a
                    // colored bar along the left edge of the card.
                    var _GridDetails = new StackLayout
                    {
                        Padding = new Thickness(5, 0, 0, 0),
                        BackgroundColor = Color.FromHex("#F15A23"),
                        Children =
                        {
                            new StackLayout
                            {
                                BackgroundColor = Color.White,
                                HorizontalOptions = LayoutOptions.Start,
                                Children =
                                {
                                    new Grid
                                    {
                                        // There are five auto-height rows and three equal star
                                        // columns, each 3* of 9*, or one third of the width. In
                                        // the child entries, (view, col, row) places a view in a
                                        // single cell. (view, left, right, top, bottom) spans a
                                        // range: 0, 3, 0, 1 puts the name across all three columns
                                        // of row 0.
                                        Padding = new Thickness(10, 3, 3, 3),
                                        HorizontalOptions = LayoutOptions.StartAndExpand,
                                        VerticalOptions = LayoutOptions.Center,
                                        ColumnSpacing = 0,
                                        RowDefinitions =
                                        {
                                            new RowDefinition { Height = GridLength.Auto },
                                            new RowDefinition { Height = GridLength.Auto },
                                            new RowDefinition { Height = GridLength.Auto },
                                            new RowDefinition { Height = GridLength.Auto },
                                            new RowDefinition { Height = GridLength.Auto },
                                        },
                                        ColumnDefinitions =
                                        {
                                            new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                                            new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                                            new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                                        },
                                        Children =
                                        {
                                            { new StackLayout { Children = { empNameLabel } }, 0, 3, 0, 1 },

                                            { new Label { Text = "Attn Date", Style = FindStyle("FormMicroLabel") }, 0, 1 },
                                            { new Label { Text = "Punch Time", Style = FindStyle("FormMicroLabel") }, 1, 1 },
                                            { new Label { Text = "App For", Style = FindStyle("FormMicroLabel") }, 2, 1 },

                                            { attnDateLabel, 0, 2 },
                                            { punchTimeLabel, 1, 2 },
                                            { appForLabel, 2, 2 },

                                            {
                                                new StackLayout
                                                {
                                                    // The Reason caption spans columns 0 to 3 in row 3.
                                                    // Its value sits below it in row 4, so a long reason
                                                    // gets the full card width instead of one third.
                                                    VerticalOptions = LayoutOptions.EndAndExpand,
                                                    HorizontalOptions = LayoutOptions.Start,
                                                    Children =
                                                    {
                                                        new Label { Text = "Reason", Style = FindStyle("FormMicroLabel") }
                                                    }
                                                }, 0, 3, 3, 4
                                            },

                                            {
                                                new StackLayout
                                                {
                                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                                    Children = { reasonLabel }
                                                }, 0, 3, 4, 5
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    };// Grid _GridDetails

                    // Under the card, the ViewCell stacks a BoxView with a 3-unit height request,
                    // which puts a gap between one notification and the next.
                    var vc = new ViewCell
                    {
                        View = new StackLayout
                        {
                            Children =
                            {
                                _GridDetails,
                                new BoxView
                                {
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    HeightRequest = 3
                                }
                            }
                        }
                    };

                    // The returned ViewCell is the visual for a single list item. Its bindings
                    // take their values from whatever binding context the list gives that cell.
                    return vc;
                });
            }
        }
}
