/*
 * Builds in code the list cell for one travel expense entry. The cell is a white card with a date,
 * a 70×70 attachment thumbnail beside travel class, amount and approved amount, then eligible and
 * claim amounts side by side, a description, edit and delete icons, and a red warning row. Every
 * shown value comes from a binding by property name on the cell's binding context, so one template
 * serves every item. Labels come from two helpers whose styles FindCellStyle looks up, first in
 * the page's resources and then in the application's. Taps on the icons go to EditTapped and
 * DeleteTapped, and the tapped icon's ClassId carries the item's bound TravelModeExpenseID.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
using Xamarin.Forms;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Returns a fresh ViewCell each call, so it can serve as the factory of a DataTemplate.
        /// Nothing in it holds per-item data until the binding context is set.
        /// </summary>
        private ViewCell CreateExpenseCell()
        {
            var dateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromRgb(126, 126, 126),
                FontAttributes = FontAttributes.Bold
            };
            dateLabel.SetBinding(Label.TextProperty, "ExpenseDate");

            var dateRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            dateRow.Children.Add(dateLabel);

            // Fallback picture shown when the item has no attachment. It shares a grid cell with
            // the cached image below, and the two visibility bindings decide which one the user
            // sees.
            var noImage = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 70d,
                WidthRequest = 70d,
                Source = AppResources.ImgNoImgAvailable,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            noImage.SetBinding(VisualElement.IsVisibleProperty, "NoImageVisibity");

            // While the attachment loads, or if it fails, the cached image shows the same no-image
            // resource, so the slot is never blank. Downsampling to view size keeps the decoded
            // bitmap near 70×70 instead of full resolution.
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
                HeightRequest = 70d,
                WidthRequest = 70d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // Both images are added without a row or column, so they land in cell 0,0 and overlap.
            // The one added later draws on top when both are visible.
            imageGrid.Children.Add(noImage);
            imageGrid.Children.Add(attachmentImage);

            // The frame fixes the thumbnail at 70×70 with a 2-unit inner padding around the image
            // grid.
            var imageFrame = new Frame
            {
                ClassId = "NA",
                OutlineColor = Color.Black,
                Padding = new Thickness(2d),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 70d,
                WidthRequest = 70d,
                Content = imageGrid
            };

            var travelClassValue = CreateSmallLabel("TravelClass");
            // The negative left margin pulls the value 3 units toward its caption, tightening the
            // caption-value pair. The same offset is repeated on each value label below.
            travelClassValue.Margin = new Thickness(-3d, 0d, 0d, 0d);
            var travelClassRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            travelClassRow.Children.Add(CreateMicroLabel("Travel Class:"));
            travelClassRow.Children.Add(travelClassValue);

            var amountValue = CreateSmallLabel("Amount");
            amountValue.Margin = new Thickness(-3d, 0d, 0d, 0d);
            var amountRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            amountRow.Children.Add(CreateMicroLabel(AppResources.LAmount));
            amountRow.Children.Add(amountValue);

            var approveAmountValue = CreateSmallLabel("ApproveAmount");
            approveAmountValue.Margin = new Thickness(-3d, 0d, 0d, 0d);
            var approveAmountRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            approveAmountRow.Children.Add(CreateMicroLabel(AppResources.LApproveAmt));
            approveAmountRow.Children.Add(approveAmountValue);

            var detailGrid = new Grid { VerticalOptions = LayoutOptions.Center };
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The order of adding does not matter here, because the row index places each child:
            // travel class in row 0, amount in row 1, approved amount in row 2.
            detailGrid.Children.Add(approveAmountRow, 0, 2);
            detailGrid.Children.Add(travelClassRow, 0, 0);
            detailGrid.Children.Add(amountRow, 0, 1);

            var imageDetailGrid = new Grid();
            // The Auto column sizes to the 70-wide frame, and the Star column gives all remaining
            // width to the detail rows.
            imageDetailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            imageDetailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            imageDetailGrid.Children.Add(imageFrame, 0, 0);
            imageDetailGrid.Children.Add(detailGrid, 1, 0);

            var eligibleAmountValue = CreateSmallLabel("EligibleAmount");
            eligibleAmountValue.Margin = new Thickness(-3d, 0d, 0d, 0d);
            var eligibleAmountRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            eligibleAmountRow.Children.Add(CreateMicroLabel(AppResources.LEligibleAmt));
            eligibleAmountRow.Children.Add(eligibleAmountValue);

            var claimAmountValue = CreateSmallLabel("ClaimAmount");
            claimAmountValue.Margin = new Thickness(-3d, 0d, 0d, 0d);
            var claimAmountRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            claimAmountRow.Children.Add(CreateMicroLabel(AppResources.LExpenseClaim));
            claimAmountRow.Children.Add(claimAmountValue);

            var amountGrid = new Grid();
            // Two equal Star columns split the width 50/50, so eligible and claim amounts each get
            // half the card.
            amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            amountGrid.Children.Add(eligibleAmountRow, 0, 0);
            amountGrid.Children.Add(claimAmountRow, 1, 0);

            var descriptionStack = new StackLayout();
            descriptionStack.Children.Add(CreateMicroLabel(AppResources.LDescription));
            descriptionStack.Children.Add(CreateSmallLabel("Details"));
            var descriptionRow = new StackLayout();
            descriptionRow.Children.Add(descriptionStack);

            var editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            editTap.Tapped += EditTapped;
            var editImage = new Image
            {
                Source = AppResources.ImgEdit,
                HeightRequest = 25d,
                WidthRequest = 25d
            };
            // Binding ClassId to the entry's ID lets the shared tap handler tell which item was
            // tapped, since one handler serves every cell.
            editImage.SetBinding(Element.ClassIdProperty, "TravelModeExpenseID");
            editImage.GestureRecognizers.Add(editTap);

            var deleteTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            deleteTap.Tapped += DeleteTapped;
            var deleteImage = new Image
            {
                Source = AppResources.ImgDelete,
                HeightRequest = 25d,
                WidthRequest = 25d
            };
            deleteImage.SetBinding(Element.ClassIdProperty, "TravelModeExpenseID");
            deleteImage.GestureRecognizers.Add(deleteTap);

            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0d, 3d, 3d, 0d),
                ColumnSpacing = 20d,
                VerticalOptions = LayoutOptions.Center
            };
            // A single binding shows or hides both icons together.
            buttonGrid.SetBinding(VisualElement.IsVisibleProperty, "BtnVisibility");
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.Children.Add(editImage, 0, 0);
            buttonGrid.Children.Add(deleteImage, 1, 0);

            var cardGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(5d)
            };
            // Row 0 is Star and the rest are Auto, so the date row takes whatever height is left
            // after the three content rows are measured.
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.Children.Add(dateRow, 0, 0);
            cardGrid.Children.Add(imageDetailGrid, 0, 1);
            cardGrid.Children.Add(amountGrid, 0, 2);
            cardGrid.Children.Add(descriptionRow, 0, 3);
            // Added without a position, the button grid goes to row 0, column 0 and overlaps the
            // date row. EndAndExpand pushes it to the right end of that row.
            cardGrid.Children.Add(buttonGrid);

            var warningLabel = CreateSmallLabel("Warning");
            warningLabel.TextColor = Color.Red;
            var warningRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5d)
            };
            // The warning row sits outside the padded grid, below it, and is hidden or shown by
            // the item's Visibility property.
            warningRow.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
            warningRow.Children.Add(new Image { Source = AppResources.ImgWarning });
            warningRow.Children.Add(warningLabel);

            var card = new StackLayout { BackgroundColor = Color.White };
            card.Children.Add(cardGrid);
            card.Children.Add(warningRow);

            // OnIdiom picks the padding by device type: 10 units on each side on phones, and 40 on
            // tablets with a larger bottom gap of 10.
            var container = new StackLayout
            {
                Padding = new OnIdiom<Thickness>
                {
                    Phone = new Thickness(10d, 0d, 10d, 5d),
                    Tablet = new Thickness(40d, 0d, 40d, 10d)
                }
            };
            container.Children.Add(card);

            return new ViewCell { View = container };
        }

        /// <summary>
        /// Makes a caption with fixed text. Unlike CreateSmallLabel, it has no binding.
        /// </summary>
        private Label CreateMicroLabel(string text)
        {
            return new Label
            {
                Text = text,
                Style = FindCellStyle("FormMicroLabel")
            };
        }

        /// <summary>
        /// Makes a value label whose text is bound to the given property path on the cell's binding
        /// context.
        /// </summary>
        private Label CreateSmallLabel(string bindingPath)
        {
            var label = new Label { Style = FindCellStyle("FormSmallLabel") };
            label.SetBinding(Label.TextProperty, bindingPath);
            return label;
        }

        /// <summary>
        /// Resolves a named Style, preferring the page's own dictionary so a page-level style
        /// overrides the app-wide one with the same key.
        /// </summary>
        private Style FindCellStyle(string key)
        {
            object style;
            // The null check guards pages whose Resources were never set. TryGetValue avoids an
            // exception when the key is absent on the page.
            if (Resources != null && Resources.TryGetValue(key, out style))
                return (Style)style;
            // The application dictionary is the last resort. Its indexer throws when the key is
            // missing there too, and the cast throws if the stored value is not a Style.
            return (Style)Application.Current.Resources[key];
        }
    }
}
