/*
 * Builds, in code, the list cell that shows one meal expense on the travel expense form, along
 * with two small helpers it relies on. CreateExpenseCell nests grids and stack layouts: a date row
 * with edit and delete icons, a summary with a thumbnail beside the city and amounts, a details
 * block, and a warning strip under the card. Every shown value comes from a binding by property
 * name, so the bound item must expose those exact names or the fields stay empty. Caption and
 * value pairs come from CreateCaptionValue, and label styles are resolved through GetStyle.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Each call builds a new, separate view tree; nothing is read from data here, only binding
        /// paths are recorded, so the cell shows nothing until a binding context is assigned.
        /// </summary>
        private ViewCell CreateExpenseCell()
        {
            var dateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#7E7E7E"),
                FontAttributes = FontAttributes.Bold
            };
            dateLabel.SetBinding(Label.TextProperty, "ExpenseDate");

            var dateLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            dateLayout.Children.Add(dateLabel);
            // Row 0 of contentGrid is its only Star row, while rows 1 and 2 are Auto, so any spare
            // height in the card goes to the date row.
            Grid.SetRow(dateLayout, 0);

            var noImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 70,
                WidthRequest = 70,
                Source = AppResources.ImgNoImgAvailable,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // noImage and attachmentImage are both placed in imageGrid with no row or column, so
            // they overlap; the two bound flags NoImageVisibity and ImageVisibity decide which one
            // is seen.
            noImage.SetBinding(VisualElement.IsVisibleProperty, "NoImageVisibity");

            // The loading and error placeholders reuse the no-image picture, so a slow or failed
            // load of AttachementLink looks the same as having no attachment; DownsampleToViewSize
            // decodes the picture at the 70-unit view size rather than full resolution.
            var attachmentImage = new CachedImage
            {
                DownsampleToViewSize = true,
                Aspect = Aspect.AspectFill,
                LoadingPlaceholder = AppResources.ImgNoImgAvailable,
                ErrorPlaceholder = AppResources.ImgNoImgAvailable
            };
            attachmentImage.SetBinding(VisualElement.IsVisibleProperty, "ImageVisibity");
            attachmentImage.SetBinding(CachedImage.SourceProperty, "AttachementLink");

            var imageGrid = new Grid
            {
                HeightRequest = 70,
                WidthRequest = 70,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            imageGrid.Children.Add(noImage);
            imageGrid.Children.Add(attachmentImage);

            var imageFrame = new Frame
            {
                ClassId = "NA",
                OutlineColor = Color.Black,
                Padding = new Thickness(2),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 70,
                WidthRequest = 70,
                Content = imageGrid
            };
            Grid.SetColumn(imageFrame, 0);

            // The on-screen order is set by Grid.SetRow, not by the order of Children.Add below:
            // city in row 0, amount in row 1, eligible amount in row 2, although eligible is added
            // before amount.
            var cityLayout = CreateCaptionValue(AppResources.LCity, "CityName");
            Grid.SetRow(cityLayout, 0);

            var eligibleLayout = CreateCaptionValue(AppResources.LEligibleAmt, "EligibleAmount");
            Grid.SetRow(eligibleLayout, 2);

            var amountLayout = CreateCaptionValue(AppResources.LAmount, "ExpenseAmount");
            Grid.SetRow(amountLayout, 1);

            var infoGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            infoGrid.Children.Add(cityLayout);
            infoGrid.Children.Add(eligibleLayout);
            infoGrid.Children.Add(amountLayout);
            Grid.SetColumn(infoGrid, 1);

            // Column 0 sizes itself to the 70-unit image frame and column 1 takes the rest of the
            // width for the caption and value lines.
            var headerGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            headerGrid.Children.Add(imageFrame);
            headerGrid.Children.Add(infoGrid);
            Grid.SetRow(headerGrid, 0);

            var claimLayout = CreateCaptionValue(AppResources.LExpenseClaim, "ClaimAmount");
            Grid.SetRow(claimLayout, 0);
            Grid.SetColumn(claimLayout, 1);

            // Approve amount goes in column 0 and claim amount in column 1, so approve is shown on
            // the left even though it is added second; the two Star columns split the width
            // evenly.
            var approveLayout = CreateCaptionValue(AppResources.LApproveAmt, "ApproveAmount");
            Grid.SetRow(approveLayout, 0);
            Grid.SetColumn(approveLayout, 0);

            var amountsGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            amountsGrid.Children.Add(claimLayout);
            amountsGrid.Children.Add(approveLayout);
            Grid.SetRow(amountsGrid, 1);

            var summaryGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            summaryGrid.Children.Add(headerGrid);
            summaryGrid.Children.Add(amountsGrid);
            Grid.SetRow(summaryGrid, 1);

            // Static caption text; only detailsLabel below is bound.
            var detailsCaption = new Label
            {
                Text = AppResources.LExpenseClaim,
                Style = GetStyle("FormMicroLabel")
            };

            var detailsLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#585858")
            };
            detailsLabel.SetBinding(Label.TextProperty, "Details");

            var detailsInner = new StackLayout();
            detailsInner.Children.Add(detailsCaption);
            detailsInner.Children.Add(detailsLabel);

            var detailsLayout = new StackLayout();
            detailsLayout.Children.Add(detailsInner);
            Grid.SetRow(detailsLayout, 2);

            // Each tap recognizer is created per cell, so handlers are attached once for every
            // cell built.
            var editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            editTap.Tapped += EditTapped;

            var editImage = new Image
            {
                Source = AppResources.ImgEdit,
                HeightRequest = 25,
                WidthRequest = 25
            };
            // Binding TravelMealExpenseID into ClassId lets the tapped image carry the id of its
            // own row; the Tapped event passes that image as the sender.
            editImage.SetBinding(Element.ClassIdProperty, "TravelMealExpenseID");
            editImage.GestureRecognizers.Add(editTap);
            Grid.SetColumn(editImage, 0);

            var deleteTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            deleteTap.Tapped += DeleteTapped;

            var deleteImage = new Image
            {
                Source = AppResources.ImgDelete,
                HeightRequest = 25,
                WidthRequest = 25
            };
            deleteImage.SetBinding(Element.ClassIdProperty, "TravelMealExpenseID");
            deleteImage.GestureRecognizers.Add(deleteTap);
            Grid.SetColumn(deleteImage, 1);

            // buttonGrid gets no Grid.SetRow, so it shares row 0 of contentGrid with dateLayout;
            // EndAndExpand pushes the icons to the right end of the date row, and BtnVisibility
            // hides both icons together.
            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 3, 3, 0),
                ColumnSpacing = 20,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            buttonGrid.SetBinding(VisualElement.IsVisibleProperty, "BtnVisibility");
            buttonGrid.Children.Add(editImage);
            buttonGrid.Children.Add(deleteImage);

            // Row 0 holds the date and buttons, row 1 the summary and row 2 the details, matching
            // the SetRow calls made above.
            var contentGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(5),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            contentGrid.Children.Add(dateLayout);
            contentGrid.Children.Add(summaryGrid);
            contentGrid.Children.Add(detailsLayout);
            contentGrid.Children.Add(buttonGrid);

            var warningImage = new Image
            {
                Source = AppResources.ImgWarning
            };

            var warningLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Red
            };
            warningLabel.SetBinding(Label.TextProperty, "Warning");

            var warningLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5)
            };
            // The warning strip sits outside contentGrid but inside the white card, so when the
            // bound Visibility flag is true it appears as a red-text line below the card's
            // content.
            warningLayout.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
            warningLayout.Children.Add(warningImage);
            warningLayout.Children.Add(warningLabel);

            var cardLayout = new StackLayout
            {
                BackgroundColor = Color.White
            };
            cardLayout.Children.Add(contentGrid);
            cardLayout.Children.Add(warningLayout);

            // Phones get 10 units of side padding and tablets 40; idioms not listed here resolve
            // to a default Thickness, which is zero on every side.
            var rootLayout = new StackLayout
            {
                Padding = new OnIdiom<Thickness>
                {
                    Phone = new Thickness(10, 0, 10, 5),
                    Tablet = new Thickness(40, 0, 40, 10)
                }
            };
            rootLayout.Children.Add(cardLayout);

            return new ViewCell { View = rootLayout };
        }

        /// <summary>
        /// Returns a horizontal pair of a fixed caption label and a value label bound to valuePath
        /// against the cell's binding context. The value's -3 left margin pulls it toward the
        /// caption, so with the StackLayout's default spacing of 6 the visible gap is about 3
        /// units.
        /// </summary>
        private StackLayout CreateCaptionValue(string caption, string valuePath)
        {
            var captionLabel = new Label
            {
                Text = caption,
                Style = GetStyle("FormMicroLabel")
            };

            var valueLabel = new Label
            {
                Margin = new Thickness(-3, 0, 0, 0),
                Style = GetStyle("FormSmallLabel")
            };
            valueLabel.SetBinding(Label.TextProperty, valuePath);

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            layout.Children.Add(captionLabel);
            layout.Children.Add(valueLabel);
            return layout;
        }

        /// <summary>
        /// Looks in the page's own resources first, so a page style overrides an application style
        /// with the same key; otherwise the application dictionary indexer is used, which throws if
        /// the key is missing there too, and either cast throws if the stored entry is not a Style.
        /// </summary>
        private Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
