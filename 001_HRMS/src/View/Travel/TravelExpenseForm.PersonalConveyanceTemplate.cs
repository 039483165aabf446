/*
 * Builds, in code, the list-row card that shows one personal conveyance expense, with every
 * visible value taken from the row's binding context by property name. LoadDataTemplate assembles
 * nested layouts from the top down (date, thumbnail beside vehicle, distance and approved amount,
 * then the other amounts, description, edit and delete icons and a warning strip) and wraps them
 * in a ViewCell. CreateFieldRow makes each caption and value pair, and FindStyle resolves named
 * label styles by searching parentValues first and then application resources. The edit and delete
 * taps are sent to handlers on root.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
using Xamarin.Forms;

namespace HRMS.View.Travel {
    public partial class TravelExpenseForm : ContentPage {
        private sealed partial class PersonalConveyanceTemplate {
            /// <summary>
            /// Builds a new control tree on every call, so each returned ViewCell owns its own
            /// views and bindings. No view is created in advance or shared between rows.
            /// </summary>
            internal object LoadDataTemplate() {
                Label expenseDateLabel = new Label {
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.FromRgb(126, 126, 126),
                    FontAttributes = FontAttributes.Bold
                };
                // Binds the raw ExpenseDate value with no converter or format string, so the label
                // shows the bound value's default string form.
                expenseDateLabel.SetBinding(Label.TextProperty, "ExpenseDate");

                StackLayout dateLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center
                };
                // Row 0 of cardGrid holds this date strip and also buttonGrid, which sets no row
                // or column and so defaults to row 0, column 0.
                Grid.SetRow(dateLayout, 0);
                dateLayout.Children.Add(expenseDateLabel);

                Image noImage = new Image {
                    Aspect = Aspect.AspectFill,
                    HeightRequest = 70,
                    WidthRequest = 70,
                    Source = AppResources.ImgNoImgAvailable,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                // The placeholder and the CachedImage sit in the same cell of imageGrid.
                // NoImageVisibity and ImageVisibity decide which one shows, or whether both
                // overlap.
                noImage.SetBinding(VisualElement.IsVisibleProperty, "NoImageVisibity");

                // DownsampleToViewSize decodes the image at about the 70x70 frame size instead of
                // full resolution. The same no-image resource is shown while the image loads and
                // when loading fails, so a bad AttachementLink still shows a placeholder.
                CachedImage attachmentImage = new CachedImage {
                    DownsampleToViewSize = true,
                    Aspect = Aspect.AspectFill,
                    LoadingPlaceholder = AppResources.ImgNoImgAvailable,
                    ErrorPlaceholder = AppResources.ImgNoImgAvailable
                };
                attachmentImage.SetBinding(VisualElement.IsVisibleProperty, "ImageVisibity");
                attachmentImage.SetBinding(CachedImage.SourceProperty, "AttachementLink");

                Grid imageGrid = new Grid {
                    HeightRequest = 70,
                    WidthRequest = 70,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                imageGrid.Children.Add(noImage);
                imageGrid.Children.Add(attachmentImage);

                Frame imageFrame = new Frame {
                    ClassId = "NA",
                    OutlineColor = Color.Black,
                    Padding = new Thickness(2),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 70,
                    WidthRequest = 70,
                    Content = imageGrid
                };
                // Column 0 of headerGrid is Auto width, so the column sizes to this 70-wide frame
                // plus its 2-unit padding. The detail grid gets the rest of the width.
                Grid.SetColumn(imageFrame, 0);

                StackLayout vehicleRow = CreateFieldRow(AppResources.LVehicleType, "VehicleTypeID");
                Grid.SetRow(vehicleRow, 0);
                StackLayout distanceRow = CreateFieldRow(AppResources.LDistnce, "Distance");
                Grid.SetRow(distanceRow, 1);
                StackLayout approvedRow = CreateFieldRow(AppResources.LApproveAmt, "ApprovedAmount");
                Grid.SetRow(approvedRow, 2);
                // Setting the column to 0 only repeats the default. All three rows sit in the
                // single implicit column of travelDetailGrid.
                Grid.SetColumn(approvedRow, 0);

                Grid travelDetailGrid = new Grid { VerticalOptions = LayoutOptions.Center };
                travelDetailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                travelDetailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                travelDetailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                Grid.SetColumn(travelDetailGrid, 1);
                travelDetailGrid.Children.Add(vehicleRow);
                travelDetailGrid.Children.Add(distanceRow);
                travelDetailGrid.Children.Add(approvedRow);

                Grid headerGrid = new Grid();
                Grid.SetRow(headerGrid, 0);
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The thumbnail column is Auto and the details column is one star, so the vehicle,
                // distance and approved lines stretch to fill the width left by the image.
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                headerGrid.Children.Add(imageFrame);
                headerGrid.Children.Add(travelDetailGrid);

                StackLayout eligibleRow = CreateFieldRow(AppResources.LEligibleAmt, "EligibleAmount");
                Grid.SetRow(eligibleRow, 0);
                Grid.SetColumn(eligibleRow, 1);
                StackLayout expenseRow = CreateFieldRow(AppResources.LExpenseAmt, "ExpenseAmount");
                Grid.SetRow(expenseRow, 0);
                // Eligible goes to row 0, column 1 and expense to row 0, column 0, so expense
                // reads first from left to right even though eligible is created first. Claim sits
                // in row 1, column 0, which leaves row 1, column 1 empty.
                Grid.SetColumn(expenseRow, 0);
                StackLayout claimRow = CreateFieldRow(AppResources.LExpenseClaim, "ClaimAmount");
                Grid.SetRow(claimRow, 1);
                Grid.SetColumn(claimRow, 0);

                Grid amountGrid = new Grid();
                Grid.SetRow(amountGrid, 1);
                amountGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                amountGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Two equal star columns split the card width in half, so each amount takes 50%
                // whatever its text length.
                amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                amountGrid.Children.Add(eligibleRow);
                amountGrid.Children.Add(expenseRow);
                amountGrid.Children.Add(claimRow);

                Grid contentGrid = new Grid();
                // Row 1 of cardGrid. Inside contentGrid, headerGrid is row 0 and amountGrid is row
                // 1.
                Grid.SetRow(contentGrid, 1);
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.Children.Add(headerGrid);
                contentGrid.Children.Add(amountGrid);

                Label descriptionCaption = new Label {
                    Text = AppResources.LDescription,
                    Style = FindStyle("FormMicroLabel")
                };
                Label descriptionLabel = new Label { Style = FindStyle("FormSmallLabel") };
                descriptionLabel.SetBinding(Label.TextProperty, "Details");

                StackLayout descriptionInner = new StackLayout();
                descriptionInner.Children.Add(descriptionCaption);
                descriptionInner.Children.Add(descriptionLabel);

                StackLayout descriptionLayout = new StackLayout();
                // This is the last of the three card rows. It shows the bound Details text under
                // the translated description caption.
                Grid.SetRow(descriptionLayout, 2);
                descriptionLayout.Children.Add(descriptionInner);

                Image editImage = new Image {
                    Source = AppResources.ImgEdit,
                    WidthRequest = 25,
                    HeightRequest = 25
                };
                Grid.SetColumn(editImage, 0);
                // The image's ClassId is bound to TravelOtherlExpenseID, so the tap's sender
                // carries the id of the row that was tapped. root.EditTapped receives that image
                // as the sender.
                editImage.SetBinding(Element.ClassIdProperty, "TravelOtherlExpenseID");
                TapGestureRecognizer editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                editTap.Tapped += root.EditTapped;
                editImage.GestureRecognizers.Add(editTap);

                Image deleteImage = new Image {
                    Source = AppResources.ImgDelete,
                    WidthRequest = 25,
                    HeightRequest = 25
                };
                Grid.SetColumn(deleteImage, 1);
                // Uses the same id binding as the edit icon, so root.DeleteTapped can also find
                // its row from the sender's ClassId.
                deleteImage.SetBinding(Element.ClassIdProperty, "TravelOtherlExpenseID");
                TapGestureRecognizer deleteTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                deleteTap.Tapped += root.DeleteTapped;
                deleteImage.GestureRecognizers.Add(deleteTap);

                // EndAndExpand pushes the icons to the right edge of row 0 while the date label
                // stays at the start. ColumnSpacing of 20 keeps the two 25x25 tap targets apart.
                Grid buttonGrid = new Grid {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    ColumnSpacing = 20,
                    Margin = new Thickness(0, 3, 3, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                // When BtnVisibility is false, the edit and delete icons are hidden together, so a
                // row can be made read-only without touching the rest of the card.
                buttonGrid.SetBinding(VisualElement.IsVisibleProperty, "BtnVisibility");
                buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                buttonGrid.Children.Add(editImage);
                buttonGrid.Children.Add(deleteImage);

                Grid cardGrid = new Grid {
                    BackgroundColor = Color.White,
                    Padding = new Thickness(5)
                };
                // Row 0 is one star high and the other two rows are Auto, so any extra height goes
                // to the date and button row.
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.Children.Add(dateLayout);
                cardGrid.Children.Add(contentGrid);
                cardGrid.Children.Add(descriptionLayout);
                // Children are added with no explicit row or column here. Their places come from
                // the Grid.SetRow and Grid.SetColumn calls made earlier, so removing those calls
                // would stack everything in row 0.
                cardGrid.Children.Add(buttonGrid);

                Image warningImage = new Image { Source = AppResources.ImgWarning };
                Label warningLabel = new Label {
                    Style = FindStyle("FormSmallLabel"),
                    TextColor = Color.Red
                };
                warningLabel.SetBinding(Label.TextProperty, "Warning");

                StackLayout warningLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5)
                };
                // The warning strip sits outside cardGrid, directly under it, and shows only when
                // the bound Visibility is true.
                warningLayout.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
                warningLayout.Children.Add(warningImage);
                warningLayout.Children.Add(warningLabel);

                StackLayout cardLayout = new StackLayout { BackgroundColor = Color.White };
                cardLayout.Children.Add(cardGrid);
                cardLayout.Children.Add(warningLayout);

                StackLayout outerLayout = new StackLayout {
                    Padding = (Thickness)new OnIdiom<Thickness> {
                        // The cast to Thickness picks the value for the current device idiom:
                        // sides of 10 and bottom of 5 on a phone, sides of 40 and bottom of 10 on
                        // a tablet.
                        Phone = new Thickness(10, 0, 10, 5),
                        Tablet = new Thickness(40, 0, 40, 10)
                    }
                };
                outerLayout.Children.Add(cardLayout);

                ViewCell cell = new ViewCell();
                cell.View = outerLayout;
                return cell;
            }

            /// <summary>
            /// Produces a horizontal pair of a fixed caption (FormMicroLabel style) and a value
            /// label bound to valuePath (FormSmallLabel style). The -3 left margin pulls the value
            /// slightly toward its caption.
            /// </summary>
            private StackLayout CreateFieldRow(string caption, string valuePath) {
                Label captionLabel = new Label {
                    Text = caption,
                    Style = FindStyle("FormMicroLabel")
                };
                Label valueLabel = new Label {
                    Margin = new Thickness(-3, 0, 0, 0),
                    Style = FindStyle("FormSmallLabel")
                };
                valueLabel.SetBinding(Label.TextProperty, valuePath);

                StackLayout row = new StackLayout { Orientation = StackOrientation.Horizontal };
                row.Children.Add(captionLabel);
                row.Children.Add(valueLabel);
                return row;
            }

            /// <summary>
            /// Looks up a Style by key. The first VisualElement in parentValues whose Resources
            /// contains the key wins, and elements that are not VisualElements or have no Resources
            /// are skipped. If no element has the key, application resources are searched.
            /// </summary>
            private Style FindStyle(string key) {
                foreach (object parent in parentValues) {
                    VisualElement element = parent as VisualElement;
                    object value;
                    // A matching key whose value is not a Style gives null here through "as". The
                    // search stops at that point and does not go on to later parents or
                    // application resources.
                    if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                        return value as Style;
                }
                object applicationValue;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out applicationValue))
                    return applicationValue as Style;
                // A null result leaves the label on its default style, not an error, so a missing
                // FormMicroLabel or FormSmallLabel resource only changes how the label looks.
                return null;
            }
        }
    }
}
