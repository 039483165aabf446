using HRMS.AppResource;
using HRMS.Controls;
using Plugin.Geolocator;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
	// [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TravelApplicationForm : ContentPage
	{
		// public TravelApplicationForm()
		// {
			// // Runs first, because the control fields stay null until it returns.
			// InitializeComponent();
		// }

		/// <summary>
		/// Builds the whole page in code, assigning every control field that the event handlers
		/// use.
		/// </summary>
		private void InitializeComponent()
		{
			Color accent = Color.FromRgb(241, 90, 35);
			Color fieldText = Color.FromRgb(126, 126, 126);
			Color cancelBackground = Color.FromRgb(176, 176, 176);

			Style StyleOf(string key) => (Style)Application.Current.Resources[key];

			Thickness IdiomThickness(Thickness phone, Thickness tablet) =>
				new OnIdiom<Thickness> { Phone = phone, Tablet = tablet };

			Thickness PlatformMargin() =>
				new OnPlatform<Thickness> { iOS = new Thickness(5, 0, 0, 0), Android = new Thickness(8, 0, 0, 0) };

			Label FormLabel(string caption, string mark = "*")
			{
				var formatted = new FormattedString();
				formatted.Spans.Add(new Span { Text = mark, ForegroundColor = accent });
				formatted.Spans.Add(new Span { Text = caption });
				return new Label { Style = StyleOf("FormKeyLabel"), FormattedText = formatted };
			}

			Label LookupCaption(string placeholder) => new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				Text = placeholder,
				TextColor = fieldText,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = PlatformMargin()
			};

			Frame LookupFrame(string placeholder, Label caption)
			{
				var content = new Grid();
				content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				content.Children.Add(caption, 0, 0);
				content.Children.Add(new Image { Margin = new Thickness(0, 0, 10, 0), IsEnabled = true, Source = "ico_down_arrow2.png" }, 1, 0);

				var frame = new Frame { ClassId = placeholder, Padding = new Thickness(0), Style = StyleOf("FrameStyle"), Content = content };
				var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				tap.Tapped += AutoCompTap;
				frame.GestureRecognizers.Add(tap);
				return frame;
			}

			Thickness sectionMargin = IdiomThickness(new Thickness(0, 5, 0, 0), new Thickness(0, 15, 0, 0));
			GridLength labelColumn = new OnIdiom<GridLength> { Phone = GridLength.Star, Tablet = GridLength.Auto };
			GridLength fieldColumn = new OnIdiom<GridLength> { Phone = new GridLength(2, GridUnitType.Star), Tablet = GridLength.Star };

			BackgroundImage = AppResources.BackgroundImage;
			Title = AppResources.TitleTravelApplicationForm;

			var form = new StackLayout
			{
				Padding = IdiomThickness(new Thickness(10, 10, 10, 10), new Thickness(40, 20, 40, 20))
			};

			// Travel type and purpose
			var travelGrid = new Grid();
			travelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			travelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			travelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			travelGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			travelGrid.Children.Add(FormLabel(AppResources.LTravelType), 0, 0);
			PckrTravelType = new MyPicker
			{
				Title = "Travel Type",
				HeightRequest = 35,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = fieldText
			};
			travelGrid.Children.Add(PckrTravelType, 0, 1);

			travelGrid.Children.Add(FormLabel(AppResources.LTravelPurpose), 1, 0);
			lblTravelPurpose = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				Text = "Select Purpose",
				LineBreakMode = LineBreakMode.CharacterWrap,
				TextColor = fieldText,
				IsEnabled = false,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Margin = PlatformMargin()
			};
			var purposeContent = new Grid();
			purposeContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			purposeContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			purposeContent.Children.Add(lblTravelPurpose, 0, 0);
			purposeContent.Children.Add(new Image { Margin = new Thickness(0, 0, 10, 0), Source = "ico_down_arrow2.png", IsEnabled = false }, 1, 0);

			FrmPurpose = new Frame
			{
				ClassId = "Select Purpose",
				HeightRequest = 35,
				Padding = new Thickness(0),
				Style = StyleOf("FrameStyle"),
				Content = purposeContent
			};
			var purposeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			purposeTap.Tapped += DropDownTap;
			FrmPurpose.GestureRecognizers.Add(purposeTap);
			travelGrid.Children.Add(FrmPurpose, 1, 1);
			form.Children.Add(travelGrid);

			// Travel dates
			var dateGrid = new Grid();
			dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var fromLabel = FormLabel(AppResources.LFromDate);
			fromLabel.Margin = sectionMargin;
			dateGrid.Children.Add(fromLabel, 0, 0);

			var toLabel = FormLabel(AppResources.LToDate);
			toLabel.Margin = sectionMargin;
			dateGrid.Children.Add(toLabel, 1, 0);

			DatePickerFrom = new DPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = fieldText };
			var fromStack = new StackLayout { Orientation = StackOrientation.Horizontal };
			fromStack.Children.Add(DatePickerFrom);
			dateGrid.Children.Add(fromStack, 0, 1);

			DatePickerTo = new DPPicker { HeightRequest = 35, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = fieldText };
			var toStack = new StackLayout { Orientation = StackOrientation.Horizontal };
			toStack.Children.Add(DatePickerTo);
			dateGrid.Children.Add(toStack, 1, 1);
			form.Children.Add(dateGrid);

			// Destination
			var locationGrid = new Grid
			{
				Margin = sectionMargin,
				RowSpacing = new OnIdiom<double> { Phone = 7, Tablet = 15 }
			};
			locationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			locationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			locationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			locationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = labelColumn });
			locationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = fieldColumn });

			var countryLabel = FormLabel(AppResources.LCountry);
			countryLabel.Margin = IdiomThickness(new Thickness(0, 7, 0, 0), new Thickness(0, 15, 0, 0));
			locationGrid.Children.Add(countryLabel, 0, 0);
			lblCountry = LookupCaption("Select Country");
			FrmCountry = LookupFrame("Select Country", lblCountry);
			locationGrid.Children.Add(FrmCountry, 1, 0);

			locationGrid.Children.Add(FormLabel(AppResources.LState), 0, 1);
			lblState = LookupCaption("Select State");
			FrmState = LookupFrame("Select State", lblState);
			locationGrid.Children.Add(FrmState, 1, 1);

			locationGrid.Children.Add(FormLabel(AppResources.LCity), 0, 2);
			lblCity = LookupCaption("Select City");
			FrmCity = LookupFrame("Select City", lblCity);
			locationGrid.Children.Add(FrmCity, 1, 2);
			form.Children.Add(locationGrid);

			// Address
			var addressLabel = FormLabel(AppResources.LAddress);
			addressLabel.Margin = sectionMargin;
			form.Children.Add(addressLabel);
			EditorAddress = new MyEditor { Style = StyleOf("myeditor") };
			form.Children.Add(EditorAddress);

			// Currency
			var currencyGrid = new Grid { Margin = sectionMargin };
			currencyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = labelColumn });
			currencyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = fieldColumn });
			currencyGrid.Children.Add(FormLabel(AppResources.LCurrency), 0, 0);
			PickerCurrency = new MyPicker
			{
				Title = " Select Currency",
				HeightRequest = 35,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = fieldText
			};
			currencyGrid.Children.Add(PickerCurrency, 1, 0);
			form.Children.Add(currencyGrid);

			// Remarks
			var remarkLabel = FormLabel(AppResources.LRemark, "");
			remarkLabel.Margin = sectionMargin;
			form.Children.Add(remarkLabel);
			EditorRemarks = new MyEditor { Style = StyleOf("myeditor") };
			form.Children.Add(EditorRemarks);

			// Actions
			var buttonGrid = new Grid { Margin = sectionMargin };
			buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			btnODsave = new Button { BackgroundColor = accent, TextColor = Color.White, Text = AppResources.BSave };
			btnODsave.Clicked += Save;
			buttonGrid.Children.Add(btnODsave, 0, 0);

			btnODcancel = new Button { BackgroundColor = cancelBackground, TextColor = Color.White, Text = AppResources.BCancel };
			btnODcancel.Clicked += Cancel;
			buttonGrid.Children.Add(btnODcancel, 1, 0);
			form.Children.Add(buttonGrid);

			var scroll = new ScrollView { Content = form };
			AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, 0, 1, 1));

			Indicatior = new ActivityIndicator { Style = StyleOf("ActivityIndicator") };
			AbsoluteLayout.SetLayoutFlags(Indicatior, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(Indicatior, new Rectangle(0, 0, 1, 1));

			var root = new AbsoluteLayout();
			root.Children.Add(scroll);
			root.Children.Add(Indicatior);
			Content = root;
		}
	}
}
