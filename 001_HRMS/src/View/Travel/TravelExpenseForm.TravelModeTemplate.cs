/*
 * Builds the list cell for one travel-mode expense item as a white card in code. The card shows
 * the expense date, an attachment thumbnail, mode, class and amount, eligible and claimed amounts,
 * the approved amount and description, edit and delete icons, and a red warning line below the
 * card. Every value comes from a string-path binding against the cell's BindingContext, so each
 * path must match the item's property name exactly. The card reads styles and tap handlers from
 * the root reference, so root must be set before LoadDataTemplate runs.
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
		public TravelExpenseForm ()
		{
			// Loads the page's XAML and must run before any named XAML element or page resource is
			// read.
			InitializeComponent ();
		}

		private sealed partial class ExpenseItemTemplate
		{
			/// <summary>
			/// Builds a new control tree on each call, so no control is shared between rows. The
			/// object return type matches the factory delegate that DataTemplate accepts.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new ViewCell();

				// Phone rows get 10 units of side padding and tablets get 40. This inset sits
				// outside the white card, so the page background shows around it.
				var outerLayout = new StackLayout
				{
					Padding = new OnIdiom<Thickness>
					{
						Phone = new Thickness(10, 0, 10, 5),
						Tablet = new Thickness(40, 0, 40, 10)
					}
				};

				var cardLayout = new StackLayout { BackgroundColor = Color.White };

				var cardGrid = new Grid { BackgroundColor = Color.White, Padding = new Thickness(5) };
				// Row 0 is star-sized and takes leftover height, while rows 1 to 3 size to their
				// content.
				cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
				cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				// Expense date
				var dateLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetRow(dateLayout, 0);
				var dateLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					VerticalTextAlignment = TextAlignment.Center,
					TextColor = Color.FromHex("#7E7E7E"),
					FontAttributes = FontAttributes.Bold
				};
				dateLabel.SetBinding(Label.TextProperty, "ExpenseDate");
				dateLayout.Children.Add(dateLabel);
				cardGrid.Children.Add(dateLayout);

				// Attachment and travel details
				var detailGrid = new Grid { BackgroundColor = Color.White };
				Grid.SetRow(detailGrid, 1);
				detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				// The Auto column fits the 70-unit thumbnail frame, and the star column gives the
				// rest of the width to the travel details.
				detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var imageFrame = new Frame
				{
					ClassId = "NA",
					OutlineColor = Color.Black,
					Padding = new Thickness(2),
					HeightRequest = 70,
					WidthRequest = 70,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(imageFrame, 0);

				var imageGrid = new Grid
				{
					HeightRequest = 70,
					WidthRequest = 70,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};

				// This image and the CachedImage below sit in the same grid cell, one on top of
				// the other. Their two bound visibility flags decide which one shows.
				var noImage = new Image
				{
					Aspect = Aspect.AspectFill,
					HeightRequest = 70,
					WidthRequest = 70,
					Source = AppResources.ImgNoImgAvailable,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				noImage.SetBinding(VisualElement.IsVisibleProperty, "NoImageVisibity");
				imageGrid.Children.Add(noImage);

				// DownsampleToViewSize makes FFImageLoading decode the picture at view size rather
				// than full resolution. Both placeholders reuse the no-image asset, so loading and
				// failed downloads look the same as having no attachment.
				var attachmentImage = new CachedImage
				{
					DownsampleToViewSize = true,
					Aspect = Aspect.AspectFill,
					LoadingPlaceholder = AppResources.ImgNoImgAvailable,
					ErrorPlaceholder = AppResources.ImgNoImgAvailable
				};
				attachmentImage.SetBinding(VisualElement.IsVisibleProperty, "ImageVisibity");
				// Binding failures in Xamarin.Forms are silent. If this path does not match the
				// item's property name exactly, the attachment simply never appears.
				attachmentImage.SetBinding(CachedImage.SourceProperty, "AttachementLink");
				imageGrid.Children.Add(attachmentImage);

				imageFrame.Content = imageGrid;
				detailGrid.Children.Add(imageFrame);

				var travelGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
				Grid.SetColumn(travelGrid, 1);
				travelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				travelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				travelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var travelModeLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetRow(travelModeLayout, 0);
				travelModeLayout.Children.Add(new Label { Text = AppResources.LTravelMode, Style = FindStyle("FormMicroLabel") });
				// StackLayout's default spacing is 6. The -3 left margin cuts the gap between
				// caption and value to 3.
				var travelModeLabel = new Label { Margin = new Thickness(-3, 0, 0, 0), Style = FindStyle("FormSmallLabel") };
				travelModeLabel.SetBinding(Label.TextProperty, "TravelMode");
				travelModeLayout.Children.Add(travelModeLabel);
				travelGrid.Children.Add(travelModeLayout);

				var travelClassLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetRow(travelClassLayout, 1);
				travelClassLayout.Children.Add(new Label { Text = AppResources.LTravelClass, Style = FindStyle("FormMicroLabel") });
				var travelClassLabel = new Label { Margin = new Thickness(-3, 0, 0, 0), Style = FindStyle("FormSmallLabel") };
				travelClassLabel.SetBinding(Label.TextProperty, "TravelClass");
				travelClassLayout.Children.Add(travelClassLabel);
				travelGrid.Children.Add(travelClassLayout);

				var amountLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetRow(amountLayout, 2);
				amountLayout.Children.Add(new Label { Text = AppResources.LAmount, Style = FindStyle("FormMicroLabel") });
				var amountLabel = new Label { Margin = new Thickness(-3, 0, 0, 0), Style = FindStyle("FormSmallLabel") };
				amountLabel.SetBinding(Label.TextProperty, "Amount");
				amountLayout.Children.Add(amountLabel);
				travelGrid.Children.Add(amountLayout);

				detailGrid.Children.Add(travelGrid);
				cardGrid.Children.Add(detailGrid);

				// Eligible and claimed amounts
				var amountGrid = new Grid();
				Grid.SetRow(amountGrid, 2);
				// Two equal star columns split the width 50/50. On a 300-unit row, the eligible
				// and claimed groups get 150 each.
				amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var eligibleLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetColumn(eligibleLayout, 0);
				eligibleLayout.Children.Add(new Label { Text = AppResources.LEligibleAmt, Style = FindStyle("FormMicroLabel") });
				var eligibleLabel = new Label { Margin = new Thickness(-3, 0, 0, 0), Style = FindStyle("FormSmallLabel") };
				eligibleLabel.SetBinding(Label.TextProperty, "EligibleAmount");
				eligibleLayout.Children.Add(eligibleLabel);
				amountGrid.Children.Add(eligibleLayout);

				var claimLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetColumn(claimLayout, 1);
				claimLayout.Children.Add(new Label { Text = AppResources.LExpenseClaim, Style = FindStyle("FormMicroLabel") });
				var claimLabel = new Label { Margin = new Thickness(-3, 0, 0, 0), Style = FindStyle("FormSmallLabel") };
				claimLabel.SetBinding(Label.TextProperty, "ClaimAmount");
				claimLayout.Children.Add(claimLabel);
				amountGrid.Children.Add(claimLayout);

				cardGrid.Children.Add(amountGrid);

				// Approved amount and description
				var remarksLayout = new StackLayout();
				// Row 3 holds approved amount and description stacked vertically, in the order
				// they are added.
				Grid.SetRow(remarksLayout, 3);

				var approveLayout = new StackLayout
				{
					HorizontalOptions = LayoutOptions.Start,
					Orientation = StackOrientation.Horizontal
				};
				Grid.SetRow(approveLayout, 3);
				approveLayout.Children.Add(new Label { Text = AppResources.LApproveAmt, Style = FindStyle("FormMicroLabel") });
				var approveLabel = new Label { Style = FindStyle("FormSmallLabel") };
				approveLabel.SetBinding(Label.TextProperty, "ApproveAmount");
				approveLayout.Children.Add(approveLabel);
				remarksLayout.Children.Add(approveLayout);

				var descriptionLayout = new StackLayout();
				descriptionLayout.Children.Add(new Label { Text = AppResources.LDescription, Style = FindStyle("FormMicroLabel") });
				var descriptionLabel = new Label { Style = FindStyle("FormSmallLabel") };
				descriptionLabel.SetBinding(Label.TextProperty, "Details");
				descriptionLayout.Children.Add(descriptionLabel);
				remarksLayout.Children.Add(descriptionLayout);

				cardGrid.Children.Add(remarksLayout);

				// Edit and delete buttons
				var buttonGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					ColumnSpacing = 20,
					Margin = new Thickness(0, 3, 3, 0),
					VerticalOptions = LayoutOptions.Center
				};
				// A single bound flag hides or shows the edit and delete icons together.
				buttonGrid.SetBinding(VisualElement.IsVisibleProperty, "BtnVisibility");
				buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var editImage = new Image
				{
					Source = AppResources.ImgEdit,
					HeightRequest = 25,
					WidthRequest = 25
				};
				Grid.SetColumn(editImage, 0);
				// The expense ID is put on the tapped image, which the recognizer passes as the
				// sender. The shared page handler can then tell which row was tapped.
				editImage.SetBinding(Element.ClassIdProperty, "TravelModeExpenseID");
				var editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				// Each cell adds its own recognizer pointing at the same root method. Every row's
				// taps therefore reach one handler.
				editTap.Tapped += root.EditTapped;
				editImage.GestureRecognizers.Add(editTap);
				buttonGrid.Children.Add(editImage);

				var deleteImage = new Image
				{
					Source = AppResources.ImgDelete,
					HeightRequest = 25,
					WidthRequest = 25
				};
				Grid.SetColumn(deleteImage, 1);
				deleteImage.SetBinding(Element.ClassIdProperty, "TravelModeExpenseID");
				var deleteTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				deleteTap.Tapped += root.DeleteTapped;
				deleteImage.GestureRecognizers.Add(deleteTap);
				buttonGrid.Children.Add(deleteImage);

				// No row is set on buttonGrid, so it defaults to row 0. With EndAndExpand it sits
				// right-aligned on the same line as the date.
				cardGrid.Children.Add(buttonGrid);
				cardLayout.Children.Add(cardGrid);

				// Warning line
				var warningLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Padding = new Thickness(5)
				};
				// The warning row is added to cardLayout, not cardGrid, so it shows under the
				// card's grid only when the bound flag is true.
				warningLayout.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
				warningLayout.Children.Add(new Image { Source = AppResources.ImgWarning });
				var warningLabel = new Label { Style = FindStyle("FormSmallLabel"), TextColor = Color.Red };
				warningLabel.SetBinding(Label.TextProperty, "Warning");
				warningLayout.Children.Add(warningLabel);
				cardLayout.Children.Add(warningLayout);

				outerLayout.Children.Add(cardLayout);
				cell.View = outerLayout;
				return cell;
			}

			private Style FindStyle(string key)
			{
				// The page dictionary is checked first, so a page-level style overrides an
				// application style with the same key. The cast throws if the stored value is not
				// a Style.
				if (root.Resources != null && root.Resources.TryGetValue(key, out object value))
					return (Style)value;
				// The fallback indexer throws when the key is missing here too. A mistyped style
				// key therefore fails while the cell is being built.
				return (Style)Application.Current.Resources[key];
			}
		}
	}
}
