/*
 * Builds the row template for a list of applications awaiting approval: a ViewCell whose layout
 * binds to item properties such as TapId, Enable, CheckSelect, Emp_Nm, AppDt, AttnDt, AppFor and
 * Reason. A tap on the whole row goes to OnItemTapped, and a tap on the check image goes to
 * img_Tapped. Captions and bound values sit on a five-row, four-column grid and are built by small
 * helpers. Styles are looked up by key, first on the page and then on the application.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace HRMS.View.Leave
{
	public partial class ApplicationApproval : ContentPage
	{
		#region Item Template
		/// <summary>
		/// Each call returns a new ViewCell. The bindings name no source, so they resolve against
		/// whatever BindingContext the cell receives.
		/// </summary>
		private object LoadApplicationCell()
		{
			var itemLayout = new StackLayout();
			// ClassId carries the item's TapId, so the tapped layout passed as the sender
			// identifies its item.
			itemLayout.SetBinding(Element.ClassIdProperty, "TapId");
			itemLayout.SetBinding(VisualElement.IsEnabledProperty, "Enable");
			var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			itemTap.Tapped += OnItemTapped;
			itemLayout.GestureRecognizers.Add(itemTap);

			var mainStack = new StackLayout { Padding = new Thickness(4, 0, 0, 0) };
			mainStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

			var innerStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
			innerStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

			var grid = new Grid
			{
				Padding = new Thickness(3, 3, 3, 3),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			// Auto-height rows size to their content: row 0 holds the name, rows 1 to 3 the
			// caption/value pairs, and row 4 the reason text.
			for (int row = 0; row < 5; row++)
			{
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			// Star widths split the grid 1:3:3:3. For example, a 300-unit grid gives 30 to the
			// check column and 90 to each of the others.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

			var imageStack = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
			Grid.SetRow(imageStack, 0);
			Grid.SetColumn(imageStack, 0);
			// Spanning all five rows keeps the check image vertically centred beside the whole
			// entry.
			Grid.SetRowSpan(imageStack, 5);
			var checkImage = new CachedImage
			{
				Aspect = Aspect.Fill,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			checkImage.SetBinding(CachedImage.SourceProperty, "CheckSelect");
			// The image carries TapId too, so img_Tapped can tell items apart separately from the
			// row tap.
			checkImage.SetBinding(Element.ClassIdProperty, "TapId");
			checkImage.SetBinding(VisualElement.IsEnabledProperty, "Enable");
			var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			imageTap.Tapped += img_Tapped;
			checkImage.GestureRecognizers.Add(imageTap);
			imageStack.Children.Add(checkImage);
			grid.Children.Add(imageStack);

			var nameStack = new StackLayout();
			Grid.SetRow(nameStack, 0);
			Grid.SetColumn(nameStack, 1);
			Grid.SetColumnSpan(nameStack, 3);
			var nameLabel = new Label { Style = FindStyle("FormMediumLabel") };
			nameLabel.SetBinding(Label.TextProperty, "Emp_Nm");
			nameStack.Children.Add(nameLabel);
			grid.Children.Add(nameStack);

			grid.Children.Add(CreateCaption("App Date :", 1, 1));
			grid.Children.Add(CreateCaption("Attn Date :", 1, 2));
			grid.Children.Add(CreateCaption("App For :", 1, 3));

			grid.Children.Add(CreateValue("AppDt", 2, 1));
			grid.Children.Add(CreateValue("AttnDt", 2, 2));
			grid.Children.Add(CreateValue("AppFor", 2, 3));

			var reasonCaptionStack = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.Start };
			Grid.SetRow(reasonCaptionStack, 3);
			Grid.SetColumn(reasonCaptionStack, 1);
			Grid.SetColumnSpan(reasonCaptionStack, 4);
			reasonCaptionStack.Children.Add(new Label { Text = "Reason :", Style = FindStyle("FormMicroLabel") });
			grid.Children.Add(reasonCaptionStack);

			var reasonStack = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand };
			Grid.SetRow(reasonStack, 4);
			Grid.SetColumn(reasonStack, 1);
			Grid.SetColumnSpan(reasonStack, 4);
			var reasonLabel = new Label { Style = FindStyle("FormSmallLabel") };
			reasonLabel.SetBinding(Label.TextProperty, "Reason");
			reasonStack.Children.Add(reasonLabel);
			grid.Children.Add(reasonStack);

			innerStack.Children.Add(grid);
			mainStack.Children.Add(innerStack);
			itemLayout.Children.Add(mainStack);

			// This 3-unit-high box adds a gap below each entry.
			itemLayout.Children.Add(new BoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 3
			});

			return new ViewCell { View = itemLayout };
		}

		/// <summary>
		/// Builds a fixed-text caption at the given grid cell. The caller must still add it to the
		/// grid.
		/// </summary>
		private Label CreateCaption(string text, int row, int column)
		{
			var label = new Label { Text = text, Style = FindStyle("FormMicroLabel") };
			Grid.SetRow(label, row);
			Grid.SetColumn(label, column);
			return label;
		}

		/// <summary>
		/// Works like CreateCaption, but the text comes from a binding to the given property path
		/// instead of a literal.
		/// </summary>
		private Label CreateValue(string path, int row, int column)
		{
			var label = new Label { Style = FindStyle("FormSmallLabel") };
			label.SetBinding(Label.TextProperty, path);
			Grid.SetRow(label, row);
			Grid.SetColumn(label, column);
			return label;
		}

		/// <summary>
		/// Page resources take precedence over application resources. The method returns null when
		/// neither has the key, or when the value found is not a Style.
		/// </summary>
		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value as Style;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}
			return null;
		}
		#endregion
	}
}
