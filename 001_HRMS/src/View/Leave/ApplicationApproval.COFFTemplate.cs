/*
 * Builds the visual tree for one row of a list of compensatory-off applications awaiting approval,
 * and returns it wrapped in a ViewCell. Each row is a tappable stack holding a checkbox-style
 * image and a grid of bound labels: employee name, from date, total overtime hours, number of
 * comp-offs and reason. Both tap recognizers route to handlers on root, so the row and the image
 * each forward taps there. FindStyle resolves the named label styles, looking first in root's
 * resources and then in the application's resources.
 */
namespace HRMS.View.Leave
{
	using System;
	using HRMS.AppResource;
	using HRMS.Controls;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using FFImageLoading.Forms;

	public partial class ApplicationApproval : global::Xamarin.Forms.ContentPage
	{
		private sealed partial class COFFApplicationTemplate
		{
			/// <summary>
			/// Creates a new control tree on every call, so each list item gets its own controls
			/// rather than sharing instances. The result is typed as object but is always a
			/// ViewCell whose View is the outer item stack.
			/// </summary>
			internal object LoadDataTemplate()
			{
				global::Xamarin.Forms.StackLayout itemStack = new global::Xamarin.Forms.StackLayout();
				// Binding TapId into ClassId lets a tap handler read the tapped row's TapId from
				// the sender. The same binding is repeated on the check image so its separate
				// handler gets the same value.
				itemStack.SetBinding(global::Xamarin.Forms.Element.ClassIdProperty, "TapId");
				// While the bound Enable value is false, the whole row is disabled.
				itemStack.SetBinding(global::Xamarin.Forms.VisualElement.IsEnabledProperty, "Enable");
				global::Xamarin.Forms.TapGestureRecognizer itemTap = new global::Xamarin.Forms.TapGestureRecognizer();
				itemTap.Tapped += new global::System.EventHandler(root.OnItemTapped);
				itemTap.NumberOfTapsRequired = 1;
				itemStack.GestureRecognizers.Add(itemTap);

				// The 4-unit left padding lets BgMainStackColor show as a strip beside the
				// content, which is drawn over it with BgColor.
				global::Xamarin.Forms.StackLayout borderStack = new global::Xamarin.Forms.StackLayout();
				borderStack.Padding = new global::Xamarin.Forms.Thickness(4.0, 0.0, 0.0, 0.0);
				borderStack.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, "BgMainStackColor");

				global::Xamarin.Forms.StackLayout contentStack = new global::Xamarin.Forms.StackLayout();
				contentStack.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, "BgColor");
				contentStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;

				global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
				grid.Padding = new global::Xamarin.Forms.Thickness(3.0, 3.0, 3.0, 3.0);
				grid.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
				grid.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				grid.RowSpacing = 0.0;
				grid.ColumnSpacing = 0.0;
				grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
				grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
				grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
				grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
				grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
				// Star widths 1:3:3:3 give the check column one tenth of the grid width and each
				// data column three tenths. For example, a 306-wide grid minus 6 of padding leaves
				// 300, split as 30, 90, 90 and 90.
				grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(1.0, global::Xamarin.Forms.GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(3.0, global::Xamarin.Forms.GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(3.0, global::Xamarin.Forms.GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(3.0, global::Xamarin.Forms.GridUnitType.Star) });

				// Spanning all five rows and centering both ways keeps the check image vertically
				// centred against the whole text block, however tall the reason text grows.
				global::Xamarin.Forms.StackLayout checkStack = new global::Xamarin.Forms.StackLayout();
				global::Xamarin.Forms.Grid.SetRow(checkStack, 0);
				global::Xamarin.Forms.Grid.SetColumn(checkStack, 0);
				global::Xamarin.Forms.Grid.SetRowSpan(checkStack, 5);
				checkStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				checkStack.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				global::FFImageLoading.Forms.CachedImage checkImage = new global::FFImageLoading.Forms.CachedImage();
				// The image source comes from the item's CheckSelect value, so a selection change
				// is shown only after the bound item updates that value.
				checkImage.SetBinding(global::FFImageLoading.Forms.CachedImage.SourceProperty, "CheckSelect");
				checkImage.Aspect = global::Xamarin.Forms.Aspect.Fill;
				checkImage.SetBinding(global::Xamarin.Forms.Element.ClassIdProperty, "TapId");
				checkImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				checkImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				checkImage.SetBinding(global::Xamarin.Forms.VisualElement.IsEnabledProperty, "Enable");
				global::Xamarin.Forms.TapGestureRecognizer imageTap = new global::Xamarin.Forms.TapGestureRecognizer();
				// This recognizer is attached to the image, while the one on itemStack covers the
				// rest of the row, so image taps go to img_Tapped rather than only to
				// OnItemTapped.
				imageTap.Tapped += new global::System.EventHandler(root.img_Tapped);
				imageTap.NumberOfTapsRequired = 1;
				checkImage.GestureRecognizers.Add(imageTap);
				checkStack.Children.Add(checkImage);
				grid.Children.Add(checkStack);

				global::Xamarin.Forms.StackLayout nameStack = new global::Xamarin.Forms.StackLayout();
				global::Xamarin.Forms.Grid.SetRow(nameStack, 0);
				global::Xamarin.Forms.Grid.SetColumn(nameStack, 1);
				// Spanning the three data columns gives a long employee name the full text width
				// instead of one tenth-sized slice.
				global::Xamarin.Forms.Grid.SetColumnSpan(nameStack, 3);
				global::Xamarin.Forms.Label nameLabel = new global::Xamarin.Forms.Label();
				nameLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "Emp_Nm");
				nameLabel.Style = FindStyle("FormMediumLabel");
				nameStack.Children.Add(nameLabel);
				grid.Children.Add(nameStack);

				// Row 1 holds the fixed captions and row 2 holds the bound values beneath them,
				// matched column by column (1, 2, 3).
				global::Xamarin.Forms.Label fromCaption = new global::Xamarin.Forms.Label();
				fromCaption.Text = "From :";
				global::Xamarin.Forms.Grid.SetRow(fromCaption, 1);
				global::Xamarin.Forms.Grid.SetColumn(fromCaption, 1);
				fromCaption.Style = FindStyle("FormMicroLabel");
				grid.Children.Add(fromCaption);

				global::Xamarin.Forms.Label hoursCaption = new global::Xamarin.Forms.Label();
				hoursCaption.Text = "Total OT Hours :";
				global::Xamarin.Forms.Grid.SetRow(hoursCaption, 1);
				global::Xamarin.Forms.Grid.SetColumn(hoursCaption, 2);
				hoursCaption.Style = FindStyle("FormMicroLabel");
				grid.Children.Add(hoursCaption);

				global::Xamarin.Forms.Label compOffCaption = new global::Xamarin.Forms.Label();
				compOffCaption.Text = "No of C-Off :";
				global::Xamarin.Forms.Grid.SetRow(compOffCaption, 1);
				global::Xamarin.Forms.Grid.SetColumn(compOffCaption, 3);
				compOffCaption.Style = FindStyle("FormMicroLabel");
				grid.Children.Add(compOffCaption);

				global::Xamarin.Forms.Label fromLabel = new global::Xamarin.Forms.Label();
				fromLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "AppFromDt");
				global::Xamarin.Forms.Grid.SetRow(fromLabel, 2);
				global::Xamarin.Forms.Grid.SetColumn(fromLabel, 1);
				fromLabel.Style = FindStyle("FormSmallLabel");
				grid.Children.Add(fromLabel);

				global::Xamarin.Forms.Label hoursLabel = new global::Xamarin.Forms.Label();
				hoursLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "TotlOTHrs");
				global::Xamarin.Forms.Grid.SetRow(hoursLabel, 2);
				global::Xamarin.Forms.Grid.SetColumn(hoursLabel, 2);
				hoursLabel.Style = FindStyle("FormSmallLabel");
				grid.Children.Add(hoursLabel);

				global::Xamarin.Forms.Label compOffLabel = new global::Xamarin.Forms.Label();
				compOffLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "NoofCoff");
				global::Xamarin.Forms.Grid.SetRow(compOffLabel, 2);
				global::Xamarin.Forms.Grid.SetColumn(compOffLabel, 3);
				compOffLabel.Style = FindStyle("FormSmallLabel");
				grid.Children.Add(compOffLabel);

				// The reason caption and the reason text start in column 1 and are spread across
				// the columns after it. This keeps free-length reason text out of the three narrow
				// data columns.
				global::Xamarin.Forms.StackLayout reasonCaptionStack = new global::Xamarin.Forms.StackLayout();
				global::Xamarin.Forms.Grid.SetRow(reasonCaptionStack, 3);
				global::Xamarin.Forms.Grid.SetColumn(reasonCaptionStack, 1);
				global::Xamarin.Forms.Grid.SetColumnSpan(reasonCaptionStack, 4);
				reasonCaptionStack.VerticalOptions = global::Xamarin.Forms.LayoutOptions.EndAndExpand;
				reasonCaptionStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
				global::Xamarin.Forms.Label reasonCaption = new global::Xamarin.Forms.Label();
				reasonCaption.Text = "Reason :";
				reasonCaption.Style = FindStyle("FormMicroLabel");
				reasonCaptionStack.Children.Add(reasonCaption);
				grid.Children.Add(reasonCaptionStack);

				global::Xamarin.Forms.StackLayout reasonStack = new global::Xamarin.Forms.StackLayout();
				global::Xamarin.Forms.Grid.SetRow(reasonStack, 4);
				global::Xamarin.Forms.Grid.SetColumn(reasonStack, 1);
				global::Xamarin.Forms.Grid.SetColumnSpan(reasonStack, 4);
				reasonStack.VerticalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
				reasonStack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
				global::Xamarin.Forms.Label reasonLabel = new global::Xamarin.Forms.Label();
				reasonLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "Reason");
				reasonLabel.Style = FindStyle("FormSmallLabel");
				reasonStack.Children.Add(reasonLabel);
				grid.Children.Add(reasonStack);

				contentStack.Children.Add(grid);
				borderStack.Children.Add(contentStack);
				itemStack.Children.Add(borderStack);

				// The separator gets a 3-unit height below the bordered content, but no colour is
				// set here, so it adds spacing between rows.
				global::Xamarin.Forms.BoxView separator = new global::Xamarin.Forms.BoxView();
				separator.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				separator.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				separator.HeightRequest = 3.0;
				itemStack.Children.Add(separator);

				global::Xamarin.Forms.ViewCell viewCell = new global::Xamarin.Forms.ViewCell();
				viewCell.View = itemStack;
				return viewCell;
			}

			/// <summary>
			/// Returns the Style stored under key, with a key in root's resources taking precedence
			/// over the same key in the application's resources. If root's entry exists but is not
			/// a Style, the `as` cast gives null and the application resources are not checked.
			/// With no match anywhere it returns null, and the label gets no explicit style.
			/// </summary>
			private global::Xamarin.Forms.Style FindStyle(string key)
			{
				object value;
				if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
				{
					return value as global::Xamarin.Forms.Style;
				}
				// Application.Current is checked for null, so a missing application object gives
				// null here rather than an exception.
				if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value))
				{
					return value as global::Xamarin.Forms.Style;
				}
				return null;
			}
		}
	}
}
