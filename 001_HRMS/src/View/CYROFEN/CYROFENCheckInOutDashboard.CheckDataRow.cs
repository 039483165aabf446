/*
 * Builds in code the DataTemplate for a list of check-in/out records. Each cell is a card showing
 * a selfie image, the employee name, a type, a tappable coordinate line, and optional rows for
 * site, date-time, place and remarks. All text and images come from bindings to property names on
 * the item bound to the cell. The site, place and remark rows are shown or hidden by properties on
 * that same item. Taps on the image and on the coordinates go to the page's ImgSelfie_Tapped and
 * TapGestureRecognizer_Tapped handlers.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace HRMS.View.CYROFEN
{
	public partial class CYROFENCheckInOutDashboard : ContentPage
	{
		/// <summary>
		/// The returned template's factory runs once for each cell the list creates. Every cell
		/// therefore gets its own controls and gesture recognizers, while the tap handlers stay
		/// shared instance methods of the page.
		/// </summary>
		private DataTemplate LoadDataTemplate()
		{
			return new DataTemplate(() =>
			{
				// The 70 by 70 request with AspectFill crops the selfie to fill a square.
				// DownsampleToViewSize decodes the image at that size instead of full resolution,
				// and the placeholder image shows until loading finishes.
				var ImgSelfie = new CachedImage
				{
					Margin = 0,
					Aspect = Aspect.AspectFill,
					HeightRequest = 70,
					WidthRequest = 70,
					LoadingPlaceholder = "no_img_ava.png",
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					DownsampleToViewSize = true,
					StyleId = "ImgSelfie"
				};
				ImgSelfie.SetBinding(CachedImage.SourceProperty, "AttachementLink");
				// Binding the context to "." ties the image's BindingContext to the row's item, so
				// a tap handler can read the record from the sender.
				ImgSelfie.SetBinding(BindableObject.BindingContextProperty, ".");

				var ImgSelfieTap = new TapGestureRecognizer();
				ImgSelfieTap.Tapped += ImgSelfie_Tapped;
				ImgSelfie.GestureRecognizers.Add(ImgSelfieTap);

				// The image is added with column range 0 to 1 and row range 0 to 3, so it spans
				// three rows of this grid. It also sits beside the name, type and site rows of the
				// card grid.
				var SelfieGrid = new Grid
				{
					HeightRequest = 70,
					WidthRequest = 70,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Start,
					Children =
					{
						{ ImgSelfie, 0, 1, 0, 3 }
					}
				};
				SelfieGrid.SetBinding(BindableObject.BindingContextProperty, ".");

				var EmployeeName = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
					FontAttributes = FontAttributes.Bold,
					TextColor = Color.FromRgba(88, 88, 88, 255)
				};
				EmployeeName.SetBinding(Label.TextProperty, "Emp_Nm");

				var NameGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Children =
					{
						EmployeeName
					}
				};

				var LoggingType = new Label
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					TextColor = Color.FromHex("F15A23")
				};
				LoggingType.SetBinding(Label.TextProperty, "Type");

				var TypeGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.Start,
					Children =
					{
						LoggingType
					}
				};

				// Explicit property values set here take precedence over the setters of the
				// FormKeyLabel style. The style key must exist in the application resources by the
				// time a cell is created. The -1 horizontal margin draws the bracket closer to its
				// neighbours.
				var lblBracketS = new Label
				{
					Text = "(",
					Style = (Style)Application.Current.Resources["FormKeyLabel"],
					VerticalTextAlignment = TextAlignment.Center,
					Margin = new Thickness(-1, 0),
					HorizontalOptions = LayoutOptions.Start,
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("F15A23"),
					FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
					StyleId = "lblBracketS"
				};

				var imgPosition = new Image
				{
					Aspect = Aspect.AspectFit,
					HeightRequest = 18,
					WidthRequest = 12,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					StyleId = "imgPosition"
				};
				// OneWay only carries changes from the item to the image; the control never writes
				// back.
				imgPosition.SetBinding(Image.SourceProperty, "PositionImage", BindingMode.OneWay);

				var lblSiteLat = new Label
				{
					Style = (Style)Application.Current.Resources["FormKeyLabel"],
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("F15A23"),
					FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
					StyleId = "lblSiteLat"
				};
				lblSiteLat.SetBinding(Label.TextProperty, "Latitude");

				var lblSeperator = new Label
				{
					Text = ",",
					Style = (Style)Application.Current.Resources["FormKeyLabel"],
					VerticalTextAlignment = TextAlignment.Center,
					Margin = new Thickness(-1, 0),
					HorizontalOptions = LayoutOptions.Start,
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("F15A23"),
					FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
					StyleId = "lblSeperator"
				};

				var lblSiteLong = new Label
				{
					Style = (Style)Application.Current.Resources["FormKeyLabel"],
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("F15A23"),
					FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
					StyleId = "lblSiteLong"
				};
				lblSiteLong.SetBinding(Label.TextProperty, "Longitude");

				var lblBracketE = new Label
				{
					Text = ")",
					Style = (Style)Application.Current.Resources["FormKeyLabel"],
					VerticalTextAlignment = TextAlignment.Center,
					Margin = new Thickness(-1, 0),
					HorizontalOptions = LayoutOptions.Start,
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("F15A23"),
					FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
					StyleId = "lblBracketE"
				};

				// The recognizer is attached to the whole coordinate grid, so a tap on the
				// brackets, icon or either number raises the same handler.
				var PositionTap = new TapGestureRecognizer();
				PositionTap.Tapped += TapGestureRecognizer_Tapped;

				// There are six Auto columns, one per piece, so the text reads as "(" icon
				// latitude "," longitude ")". Each column is only as wide as its content. The -3
				// top margin pulls the line up toward the type label.
				var PositionGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.Start,
					Margin = new Thickness(0, -3, 0, 0),
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto }
					},
					Children =
					{
						{ lblBracketS, 0, 0 },
						{ imgPosition, 1, 0 },
						{ lblSiteLat, 2, 0 },
						{ lblSeperator, 3, 0 },
						{ lblSiteLong, 4, 0 },
						{ lblBracketE, 5, 0 }
					}
				};
				// As with the selfie, the grid's BindingContext is kept as the row item, so the
				// tap handler's sender carries the record.
				PositionGrid.SetBinding(BindableObject.BindingContextProperty, ".");
				PositionGrid.GestureRecognizers.Add(PositionTap);

				var SiteDetails = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					TextColor = Color.FromRgba(88, 88, 88, 255)
				};
				SiteDetails.SetBinding(Label.TextProperty, "SiteDetails");

				// The Auto column fits the caption from the localized resources, and the star
				// column takes the remaining width for the bound site text.
				var SiteGrid = new Grid
				{
					Padding = new Thickness(0),
					Margin = new Thickness(0),
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
					},
					Children =
					{
						{
							new Label
							{
								Text = AppResource.AppResources.LSite,
								FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
								TextColor = Color.FromRgba(176, 176, 176, 255)
							}, 0, 0
						},
						{ SiteDetails, 1, 0 }
					}
				};
				// Hiding the grid hides both the caption and the value. In the card's Auto-height
				// row, the row then takes no height.
				SiteGrid.SetBinding(VisualElement.IsVisibleProperty, "SiteNameVisible");

				var TrackDateTimeLabel = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					TextColor = Color.FromRgba(176, 176, 176, 255)
				};
				TrackDateTimeLabel.SetBinding(Label.TextProperty, "Track_DateTime_Label");

				var TrackDateTime = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					TextColor = Color.FromRgba(88, 88, 88, 255)
				};
				TrackDateTime.SetBinding(Label.TextProperty, "Track_DateTime");

				var DateTimeGrid = new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
					},
					Children =
					{
						{ TrackDateTimeLabel, 0, 0 },
						{ TrackDateTime, 1, 0 }
					}
				};

				var PlaceName = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					TextColor = Color.FromRgba(88, 88, 88, 255)
				};
				PlaceName.SetBinding(Label.TextProperty, "PlaceName");

				// Unlike the site and remark grids, this one stacks the caption above the value in
				// two rows. This gives the place text the full card width.
				var PlaceGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
					},
					Children =
					{
						{
							new Label
							{
								Text = AppResource.AppResources.LPlace,
								FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
								TextColor = Color.FromRgba(176, 176, 176, 255)
							}, 0, 0
						},
						{ PlaceName, 0, 1 }
					}
				};
				PlaceGrid.SetBinding(VisualElement.IsVisibleProperty, "PlaceNameVisible");

				var Remarks = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					TextColor = Color.FromRgba(88, 88, 88, 255)
				};
				Remarks.SetBinding(Label.TextProperty, "Remarks");

				var RemarkGrid = new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
					},
					Children =
					{
						{
							new Label
							{
								Text = AppResource.AppResources.LRemark,
								FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
								TextColor = Color.FromRgba(176, 176, 176, 255)
							}, 0, 0
						},
						{ Remarks, 1, 0 }
					}
				};
				RemarkGrid.SetBinding(VisualElement.IsVisibleProperty, "RemarkVisible");

				// The card is layered as follows. The outer stack holds per-idiom vertical spacing
				// between cells: 5 on phones, 10 on tablets.
				return new ViewCell
				{
					View = new StackLayout
					{
						Padding = new OnIdiom<Thickness> { Phone = new Thickness(0, 5, 0, 5), Tablet = new Thickness(0, 10, 0, 10) },
						Children =
						{
							new StackLayout {
								// The 5-unit left padding on an orange background lets the orange
								// show only as a strip down the card's left edge. The white inner
								// stack covers the rest.
								Padding = new Thickness(5,0,0,0),
								BackgroundColor = Color.FromHex("F15A23"),
								Children =
								{
									new StackLayout
									{
										BackgroundColor = Color.White,
										Children =
										{
											new Grid
											{
												// The card grid has six Auto-height rows and three
												// columns (Auto, star, Auto). Each entry is either
												// view, left, right, top, bottom with exclusive
												// ends, or view, column, row. For example, {
												// NameGrid, 1, 3, 0, 1 } covers columns 1 and 2 of
												// row 0. { PositionGrid, 2, 1 } puts the coordinates
												// in column 2, row 1. The last three entries span
												// all three columns, so they run under the selfie.
												HorizontalOptions = LayoutOptions.FillAndExpand,
												Padding = new OnIdiom<Thickness> { Phone = new Thickness(5), Tablet = new Thickness(10) },
												RowDefinitions =
												{
													new RowDefinition { Height = GridLength.Auto },
													new RowDefinition { Height = GridLength.Auto },
													new RowDefinition { Height = GridLength.Auto },
													new RowDefinition { Height = GridLength.Auto },
													new RowDefinition { Height = GridLength.Auto },
													new RowDefinition { Height = GridLength.Auto }
												},
												ColumnDefinitions =
												{
													new ColumnDefinition { Width = GridLength.Auto},
													new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
													new ColumnDefinition { Width = GridLength.Auto}
												},
												Children =
												{
													{ SelfieGrid, 0, 1, 0, 3 },
													{ NameGrid, 1, 3, 0, 1 },
													{ TypeGrid, 1, 3, 1, 2 },
													{ PositionGrid, 2, 1 },
													{ SiteGrid, 1, 3, 2, 3 },
													{ DateTimeGrid, 0, 3, 3, 4 },
													{ PlaceGrid, 0, 3, 4, 5 },
													{ RemarkGrid, 0, 3, 5, 6 }
												}
											}
										}
									}
								}
							}
						}
					}
				};
			});
		}
	}
}
