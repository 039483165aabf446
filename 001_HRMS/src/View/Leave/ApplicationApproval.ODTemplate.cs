/*
 * Builds, in code, the list cell that shows one OD application awaiting approval, with every
 * displayed value bound by property name to the cell's binding context. LoadDataTemplate nests an
 * outer tappable stack, a padded stack and a coloured stack around a seven-row, three-column grid,
 * then adds a separator below. CreateField and CreateDetail produce caption-and-value stacks
 * placed in grid cells. GetStyle resolves named styles from root's resources before falling back
 * to the application's resources. Taps on the whole item and on the check image go to root's
 * handlers, and each tapped element carries the bound TapId as its ClassId.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace HRMS.View.Leave
{
    public partial class ApplicationApproval : ContentPage
    {
        private sealed partial class ODApplicationTemplate
        {
            /// <summary>
            /// Creates a new, independent cell tree on each call; only root's handlers and the
            /// looked-up styles are shared between cells.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var itemStack = new StackLayout();
                // The tapped stack arrives as the handler's sender, and its ClassId holds the
                // item's TapId; binding IsEnabled to Enable lets an item switch its own taps off.
                itemStack.SetBinding(Element.ClassIdProperty, "TapId");
                itemStack.SetBinding(VisualElement.IsEnabledProperty, "Enable");
                var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                itemTap.Tapped += root.OnItemTapped;
                itemStack.GestureRecognizers.Add(itemTap);

                // The 5-unit left padding leaves a strip where this stack's BgMainStackColor shows
                // beside colorStack, which draws its own BgColor.
                var paddedStack = new StackLayout { Padding = new Thickness(5d, 0d, 0d, 0d) };
                paddedStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

                var colorStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
                colorStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

                var grid = new Grid
                {
                    Padding = new Thickness(3d),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    RowSpacing = 0d,
                    ColumnSpacing = 0d
                };
                // Every row sizes to its content; only rows 0 to 4 receive children below.
                for (int row = 0; row < 7; row++)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
                // Star widths split the row 1:3:3, so 70 units of width gives columns of 10, 30
                // and 30. The check image sits in column 0 and the text fields in columns 1 and 2.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });

                var checkStack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(checkStack, 0);
                Grid.SetColumn(checkStack, 0);
                // Spanning rows 0 to 4 covers every filled row, so the check image is centred
                // against the whole text block.
                Grid.SetRowSpan(checkStack, 5);
                var checkImage = new CachedImage
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                checkImage.SetBinding(CachedImage.SourceProperty, "CheckSelect");
                // Binds the same TapId and Enable as the outer stack, so img_Tapped sees the same
                // ClassId and a disabled item also ignores taps on its image.
                checkImage.SetBinding(Element.ClassIdProperty, "TapId");
                checkImage.SetBinding(VisualElement.IsEnabledProperty, "Enable");
                var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                imageTap.Tapped += root.img_Tapped;
                checkImage.GestureRecognizers.Add(imageTap);
                checkStack.Children.Add(checkImage);
                grid.Children.Add(checkStack);

                var nameStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(nameStack, 0);
                Grid.SetColumn(nameStack, 1);
                Grid.SetColumnSpan(nameStack, 2);
                var nameLabel = new Label
                {
                    Style = GetStyle("FormSmallLabel"),
                    FontAttributes = FontAttributes.Bold
                };
                // Renders as the code, a spaced dash, then the employee name, for example "E01  -
                // Name".
                var nameText = new FormattedString();
                var codeSpan = new Span();
                codeSpan.SetBinding(Span.TextProperty, "AppEmpCd");
                nameText.Spans.Add(codeSpan);
                nameText.Spans.Add(new Span { Text = "  -  " });
                var employeeSpan = new Span();
                employeeSpan.SetBinding(Span.TextProperty, "EmpNm");
                nameText.Spans.Add(employeeSpan);
                nameLabel.FormattedText = nameText;
                nameStack.Children.Add(nameLabel);
                grid.Children.Add(nameStack);

                Label appNoLabel;
                // The out parameter hands back the value label so the application number alone can
                // be shown in bold orange.
                grid.Children.Add(CreateField(1, 1, "App. No.", "AppNo", out appNoLabel));
                appNoLabel.FontAttributes = FontAttributes.Bold;
                appNoLabel.TextColor = Color.FromHex("#F15A23");

                Label daysLabel;
                grid.Children.Add(CreateField(1, 2, "OD Days :", "NoOfDays", out daysLabel));

                Label fromLabel;
                grid.Children.Add(CreateField(2, 1, "From :", "AppFromDt", out fromLabel));

                Label toLabel;
                grid.Children.Add(CreateField(2, 2, "To :", "AppTodt", out toLabel));

                // Detail rows span columns 1 and 2, giving place and reason the full text width.
                grid.Children.Add(CreateDetail(3, "Place Name : ", "PlaceNm"));
                grid.Children.Add(CreateDetail(4, "Reason :", "Reason"));

                colorStack.Children.Add(grid);
                paddedStack.Children.Add(colorStack);
                itemStack.Children.Add(paddedStack);

                var separator = new BoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 3d
                };
                itemStack.Children.Add(separator);

                cell.View = itemStack;
                return cell;
            }

            /// <summary>
            /// Puts a micro-styled caption and a bound value label side by side in one grid cell;
            /// the out label lets callers restyle the value afterwards.
            /// </summary>
            private StackLayout CreateField(int row, int column, string caption, string path, out Label valueLabel)
            {
                var stack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(stack, row);
                Grid.SetColumn(stack, column);
                stack.Children.Add(new Label { Text = caption, Style = GetStyle("FormMicroLabel") });
                valueLabel = new Label { Style = GetStyle("FormSmallLabel") };
                valueLabel.SetBinding(Label.TextProperty, path);
                stack.Children.Add(valueLabel);
                return stack;
            }

            /// <summary>
            /// Combines the micro-sized caption and the bound value as spans of one label, so both
            /// flow as a single piece of text across columns 1 and 2.
            /// </summary>
            private StackLayout CreateDetail(int row, string caption, string path)
            {
                var stack = new StackLayout { Orientation = StackOrientation.Vertical };
                Grid.SetRow(stack, row);
                Grid.SetColumn(stack, 1);
                Grid.SetColumnSpan(stack, 2);
                var label = new Label { Style = GetStyle("FormSmallLabel") };
                var text = new FormattedString();
                text.Spans.Add(new Span
                {
                    Text = caption,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
                });
                var valueSpan = new Span();
                valueSpan.SetBinding(Span.TextProperty, path);
                text.Spans.Add(valueSpan);
                label.FormattedText = text;
                stack.Children.Add(label);
                return stack;
            }

            /// <summary>
            /// Looks in root's resources first, and only when that dictionary exists and holds the
            /// key; otherwise it reads the application-wide dictionary. The cast assumes the entry
            /// is a Style.
            /// </summary>
            private Style GetStyle(string key)
            {
                object value;
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return (Style)value;
                }
                // If neither dictionary holds the key, this indexer lookup throws instead of
                // returning null.
                return (Style)Application.Current.Resources[key];
            }
        }
    }
}
