/*
 * Builds, in code, the view for one row of a leave-status list: a ViewCell whose white
 * three-column grid shows the day and month, the reason with a from/to period, and a bold status.
 * Everything is created inside one method, so each call yields a new, independent cell. Every
 * changing value comes from bindings on the row's binding context (DateLabel, MonthLabel, Reason,
 * FromDate, ToDate, Status, BgColour). The "From" and "To" captions are the only text taken from
 * app resources.
 */
using Xamarin.Forms;

namespace HRMS.View.Home
{
	public partial class Dashboard : ContentPage
	{
		private sealed partial class LeaveStatusRowTemplate
		{
			/// <summary>
			/// Returns the ViewCell typed as object. Each call builds new controls, so no view
			/// instance is shared between rows.
			/// </summary>
			internal object LoadDataTemplate()
			{
				Color accentColor = Color.FromHex("#F15A23");
				Color captionColor = Color.FromHex("#B7B7B7");
				// Computed once and reused by the six small labels: month, reason, both captions
				// and both dates.
				double microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

				var cell = new ViewCell();

				// The accent-coloured stack has 5 units of left padding. The white row grid inside
				// covers everything except that strip, leaving a coloured left edge. The 5-unit
				// bottom margin spaces consecutive rows apart.
				var outerStack = new StackLayout
				{
					BackgroundColor = accentColor,
					Padding = new Thickness(5, 0, 0, 0),
					IsEnabled = false,
					Margin = new Thickness(0, 0, 0, 5)
				};

				var frameGrid = new Grid
				{
					BackgroundColor = Color.Transparent
				};

				var rowGrid = new Grid
				{
					VerticalOptions = LayoutOptions.Center,
					BackgroundColor = Color.White,
					Padding = new Thickness(5, 0, 0, 0)
				};
				// Star widths split the row width in the ratio 1.5 : 7 : 3 (total 11.5). For
				// example, a 230-unit row gives 30 for the date, 140 for the details and 60 for
				// the status.
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
				rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

				var dateStack = new StackLayout
				{
					Orientation = StackOrientation.Vertical
				};
				Grid.SetColumn(dateStack, 0);

				var dayLabel = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					TextColor = accentColor,
					HorizontalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.Center
				};
				dayLabel.SetBinding(Label.TextProperty, "DateLabel");
				dateStack.Children.Add(dayLabel);

				// The −5 top margin pulls the month up under the day number, so the two read as
				// one date block.
				var monthLabel = new Label
				{
					FontSize = microSize,
					TextColor = Color.Black,
					Margin = new Thickness(0, -5, 0, 0),
					HorizontalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.Center
				};
				monthLabel.SetBinding(Label.TextProperty, "MonthLabel");
				dateStack.Children.Add(monthLabel);

				rowGrid.Children.Add(dateStack);

				var detailGrid = new Grid
				{
					RowSpacing = 1
				};
				Grid.SetColumn(detailGrid, 1);
				// Two auto-height rows: the reason goes in row 0 and the period grid in row 1.
				detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				// Tail truncation keeps a long reason on one line ending in an ellipsis instead of
				// pushing the period grid down.
				var reasonLabel = new Label
				{
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalTextAlignment = TextAlignment.Start,
					FontSize = microSize
				};
				reasonLabel.SetBinding(Label.TextProperty, "Reason");
				Grid.SetRow(reasonLabel, 0);
				detailGrid.Children.Add(reasonLabel);

				var periodGrid = new Grid
				{
					RowSpacing = 0
				};
				Grid.SetRow(periodGrid, 1);
				// A 2×2 layout: captions in row 0 and bound dates in row 1. The two equal star
				// columns give From and To half the width each.
				periodGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				periodGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				periodGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				periodGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				// The caption text is fixed from resources rather than bound, so it is the same on
				// every row.
				var fromCaptionLabel = new Label
				{
					Text = HRMS.AppResource.AppResources.NewHomeFrom,
					TextColor = captionColor,
					FontSize = microSize,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetRow(fromCaptionLabel, 0);
				Grid.SetColumn(fromCaptionLabel, 0);
				periodGrid.Children.Add(fromCaptionLabel);

				var toCaptionLabel = new Label
				{
					Text = HRMS.AppResource.AppResources.NewHomeTo,
					TextColor = captionColor,
					FontSize = microSize,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetRow(toCaptionLabel, 0);
				Grid.SetColumn(toCaptionLabel, 1);
				periodGrid.Children.Add(toCaptionLabel);

				var fromDateLabel = new Label
				{
					TextColor = Color.Black,
					FontSize = microSize,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Center
				};
				fromDateLabel.SetBinding(Label.TextProperty, "FromDate");
				Grid.SetRow(fromDateLabel, 1);
				Grid.SetColumn(fromDateLabel, 0);
				periodGrid.Children.Add(fromDateLabel);

				var toDateLabel = new Label
				{
					TextColor = Color.Black,
					FontSize = microSize,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Center,
					VerticalTextAlignment = TextAlignment.Center
				};
				toDateLabel.SetBinding(Label.TextProperty, "ToDate");
				Grid.SetRow(toDateLabel, 1);
				Grid.SetColumn(toDateLabel, 1);
				periodGrid.Children.Add(toDateLabel);

				detailGrid.Children.Add(periodGrid);
				rowGrid.Children.Add(detailGrid);

				// Requests a fixed 75×25 area for the status, centred within the 3-star column.
				var statusStack = new StackLayout
				{
					BackgroundColor = Color.Transparent,
					HeightRequest = 25,
					WidthRequest = 75,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(statusStack, 2);

				var statusLabel = new Label
				{
					LineBreakMode = LineBreakMode.TailTruncation,
					Margin = new Thickness(5),
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					FontAttributes = FontAttributes.Bold
				};
				statusLabel.SetBinding(Label.TextProperty, "Status");
				// The status text colour comes from the bound BgColour value, which must convert
				// to a Color for the binding to apply.
				statusLabel.SetBinding(Label.TextColorProperty, "BgColour");
				statusStack.Children.Add(statusLabel);

				rowGrid.Children.Add(statusStack);
				// Assembles the tree from the inside out: row grid into frame grid, into the
				// accent stack, which becomes the cell's View.
				frameGrid.Children.Add(rowGrid);
				outerStack.Children.Add(frameGrid);
				cell.View = outerStack;
				return cell;
			}
		}
	}
}
