using Xamarin.Forms;
using FFImageLoading.Forms;

namespace HRMS.View.Leave {

    public partial class ApplicationApproval : ContentPage {

        private ViewCell CreateApplicationCell() {
            var cell = new ViewCell();

            var itemStack = new StackLayout { StyleId = "StkForListItems" };
            itemStack.SetBinding(Element.ClassIdProperty, "TapId");
            itemStack.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            itemTap.Tapped += OnItemTapped;
            itemStack.GestureRecognizers.Add(itemTap);

            var mainStack = new StackLayout { Padding = new Thickness(5, 0, 0, 0) };
            mainStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

            var colorStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            colorStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

            var grid = new Grid {
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            for (int row = 0; row < 7; row++) {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            // Selection image
            var imageStack = new StackLayout {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(imageStack, 0);
            Grid.SetColumn(imageStack, 0);
            Grid.SetRowSpan(imageStack, 6);
            var checkImage = new CachedImage {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            checkImage.SetBinding(CachedImage.SourceProperty, "CheckSelect");
            checkImage.SetBinding(Element.ClassIdProperty, "TapId");
            checkImage.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            imageTap.Tapped += img_Tapped;
            checkImage.GestureRecognizers.Add(imageTap);
            imageStack.Children.Add(checkImage);
            grid.Children.Add(imageStack);

            // Employee code and name
            var employeeStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(employeeStack, 0);
            Grid.SetColumn(employeeStack, 1);
            Grid.SetColumnSpan(employeeStack, 2);
            var employeeLabel = new Label {
                Style = FindStyle("FormSmallLabel"),
                FontAttributes = FontAttributes.Bold
            };
            var employeeText = new FormattedString();
            var codeSpan = new Span();
            codeSpan.SetBinding(Span.TextProperty, "EmpCd");
            employeeText.Spans.Add(codeSpan);
            employeeText.Spans.Add(new Span { Text = "  -  " });
            var nameSpan = new Span();
            nameSpan.SetBinding(Span.TextProperty, "EmpNm");
            employeeText.Spans.Add(nameSpan);
            employeeLabel.FormattedText = employeeText;
            employeeStack.Children.Add(employeeLabel);
            grid.Children.Add(employeeStack);

            // Application number
            var appNoStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(appNoStack, 1);
            Grid.SetColumn(appNoStack, 1);
            appNoStack.Children.Add(new Label { Text = "App. No.", Style = FindStyle("FormMicroLabel") });
            var appNoLabel = new Label {
                Style = FindStyle("FormSmallLabel"),
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromRgb(241, 90, 35)
            };
            appNoLabel.SetBinding(Label.TextProperty, "AppNo");
            appNoStack.Children.Add(appNoLabel);
            grid.Children.Add(appNoStack);

            // Leave days
            var daysStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(daysStack, 1);
            Grid.SetColumn(daysStack, 2);
            daysStack.Children.Add(new Label { Text = "Leave Days :", Style = FindStyle("FormMicroLabel") });
            var daysLabel = new Label { Style = FindStyle("FormSmallLabel") };
            daysLabel.SetBinding(Label.TextProperty, "NoOfLeave");
            daysStack.Children.Add(daysLabel);
            grid.Children.Add(daysStack);

            // From date
            var fromStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(fromStack, 2);
            Grid.SetColumn(fromStack, 1);
            fromStack.Children.Add(new Label { Text = "From :", Style = FindStyle("FormMicroLabel") });
            var fromLabel = new Label { Style = FindStyle("FormSmallLabel") };
            fromLabel.SetBinding(Label.TextProperty, "FromDate");
            fromStack.Children.Add(fromLabel);
            grid.Children.Add(fromStack);

            // To date
            var toStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(toStack, 2);
            Grid.SetColumn(toStack, 2);
            toStack.Children.Add(new Label { Text = "To :", Style = FindStyle("FormMicroLabel") });
            var toLabel = new Label { Style = FindStyle("FormSmallLabel") };
            toLabel.SetBinding(Label.TextProperty, "ToDate");
            toStack.Children.Add(toLabel);
            grid.Children.Add(toStack);

            // Leave type
            var typeStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(typeStack, 3);
            Grid.SetColumn(typeStack, 1);
            Grid.SetColumnSpan(typeStack, 2);
            typeStack.Children.Add(new Label { Text = "Leave Type :", Style = FindStyle("FormMicroLabel") });
            var typeLabel = new Label { Style = FindStyle("FormSmallLabel") };
            typeLabel.SetBinding(Label.TextProperty, "TypeName");
            typeStack.Children.Add(typeLabel);
            grid.Children.Add(typeStack);

            // Reason
            var reasonStack = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(reasonStack, 4);
            Grid.SetColumn(reasonStack, 1);
            Grid.SetColumnSpan(reasonStack, 2);
            var reasonLabel = new Label { Style = FindStyle("FormSmallLabel") };
            var reasonText = new FormattedString();
            reasonText.Spans.Add(new Span {
                Text = "Reason :",
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            });
            var reasonSpan = new Span();
            reasonSpan.SetBinding(Span.TextProperty, "Reason");
            reasonText.Spans.Add(reasonSpan);
            reasonLabel.FormattedText = reasonText;
            reasonStack.Children.Add(reasonLabel);
            grid.Children.Add(reasonStack);

            colorStack.Children.Add(grid);
            mainStack.Children.Add(colorStack);
            itemStack.Children.Add(mainStack);

            itemStack.Children.Add(new BoxView {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            });

            cell.View = itemStack;
            return cell;
        }

        private Style FindStyle(string key) {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value)) {
                return (Style)value;
            }
            return (Style)Application.Current.Resources[key];
        }
    }
}
