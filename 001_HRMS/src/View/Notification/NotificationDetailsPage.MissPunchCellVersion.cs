/*
 * Builds, in code, the list cell for miss-punch notifications: a five-row, three-column grid shows
 * the employee name, caption and value pairs for attendance date, punch time and application type,
 * and a reason. The grid sits in a white card with an orange left edge, followed by a spacer.
 * Values come from bindings on the cell's binding context, so each property path must exist on the
 * bound item. Helpers place views in the grid and look up styles, preferring page resources over
 * application resources.
 */
using FFImageLoading.Work;
using HRMS.Model;
using HRMS.Model.Attendance;
using HRMS.Model.CommonModel;
using HRMS.Model.Profile;
using HRMS.Services.Api;
using HRMS.Services.Settings;
using HRMS.ViewModel;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
        public NotificationDetailsPage()
        {
            InitializeComponent();
        }

        // Item cell for the notification list.
        private ViewCell CreateNotificationCell()
        {
            var grid = new Grid
            {
                Padding = new Thickness(10, 3, 3, 3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ColumnSpacing = 0
            };
            // Auto rows take the height of their content: row 0 holds the name, 1 the captions, 2
            // the values, 3 the reason caption and 4 the reason text.
            for (int row = 0; row < 5; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            for (int column = 0; column < 3; column++)
            {
                // Three equal star weights, so each column gets 3/9, one third of the width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            }

            var nameLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };
            nameLabel.SetBinding(Label.TextProperty, "Emp_Nm");
            var nameLayout = new StackLayout();
            nameLayout.Children.Add(nameLabel);
            // The name spans all three columns so a long name is not held to one third of the
            // width.
            AddToGrid(grid, nameLayout, 0, 0, 3);

            AddToGrid(grid, new Label { Text = "Attn Date", Style = FindStyle("FormMicroLabel") }, 1, 0, 1);
            AddToGrid(grid, new Label { Text = "Punch Time", Style = FindStyle("FormMicroLabel") }, 1, 1, 1);
            AddToGrid(grid, new Label { Text = "App For", Style = FindStyle("FormMicroLabel") }, 1, 2, 1);

            AddToGrid(grid, CreateBoundLabel("AttnDt"), 2, 0, 1);
            AddToGrid(grid, CreateBoundLabel("InOutTime"), 2, 1, 1);
            AddToGrid(grid, CreateBoundLabel("AppType"), 2, 2, 1);

            var reasonCaptionLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            reasonCaptionLayout.Children.Add(new Label { Text = "Reason", Style = FindStyle("FormMicroLabel") });
            AddToGrid(grid, reasonCaptionLayout, 3, 0, 3);

            var reasonLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            reasonLayout.Children.Add(CreateBoundLabel("Reason"));
            AddToGrid(grid, reasonLayout, 4, 0, 3);

            var cardLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Start
            };
            cardLayout.Children.Add(grid);

            // The 5-unit left padding lets the orange background show only as a strip beside the
            // white card.
            var edgeLayout = new StackLayout
            {
                Padding = new Thickness(5, 0, 0, 0),
                BackgroundColor = Color.FromHex("#F15A23")
            };
            edgeLayout.Children.Add(cardLayout);

            // With no color set, this box only adds a 3-unit gap below each card.
            var separator = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            };

            var rootLayout = new StackLayout();
            rootLayout.Children.Add(edgeLayout);
            rootLayout.Children.Add(separator);

            // The bindings resolve once the list assigns an item as this cell's binding context.
            return new ViewCell { View = rootLayout };
        }

        private Label CreateBoundLabel(string path)
        {
            // The label's text follows the given property path on the binding context.
            var label = new Label { Style = FindStyle("FormSmallLabel") };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private static void AddToGrid(Grid grid, Xamarin.Forms.View view, int row, int column, int columnSpan)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // A span of 1 is the grid default, so only wider spans are set.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            grid.Children.Add(view);
        }

        private Style FindStyle(string key)
        {
            object value;
            // The page's own resources are checked first. Otherwise the application indexer is
            // used, which throws if neither dictionary has the key. The cast throws if the value
            // found is not a Style.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return (Style)value;
            }
            return (Style)Application.Current.Resources[key];
        }
    }
}
