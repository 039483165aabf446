/*
 * Builds the dashboard page in code: date and site pickers, a search button, a pull-to-refresh
 * list, and overlays.
 */
using System;

using Xamarin.Forms;
using Rg.Plugins.Popup.Services;

using HRMS.AppResource;
// using HRMS.Model.CYROFEN;
// using HRMS.Common;
// using HRMS.Services;
// using HRMS.Model;

namespace HRMS.View.CYROFEN
{
    public partial class CYROFENCheckInOutDashboard : ContentPage
    {
        /// <summary>
        /// The no-record frame shares grid row 2 with the list, and the activity indicator is added
        /// later so it sits above both.
        /// </summary>
        private void InitializeComponent()
        {
            var formTextColor = Color.FromHex("#585858");

            Title = AppResources.TitleCyrofenCheckInOutDash;
            BackgroundImage = AppResources.BackgroundImage;

            var rootGrid = new Grid();

            MainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 10,
                Padding = new OnIdiom<Thickness> { Phone = new Thickness(10), Tablet = new Thickness(20) }
            };
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Date
            var dateLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(dateLayout, 0);
            Grid.SetColumn(dateLayout, 0);
            var dateLabel = new Label
            {
                Style = (Style)Application.Current.Resources["FormKeyLabel"],
                VerticalOptions = LayoutOptions.End
            };
            var dateText = new FormattedString();
            dateText.Spans.Add(new Span
            {
                Text = AppResources.LDate,
                ForegroundColor = formTextColor,
                FontAttributes = FontAttributes.Bold
            });
            dateLabel.FormattedText = dateText;
            dateLayout.Children.Add(dateLabel);
            ChckDate = new HRMS.Controls.DPPicker
            {
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Format = "dd/MM/yyyy"
            };
            dateLayout.Children.Add(ChckDate);
            MainGrid.Children.Add(dateLayout);

            // Site name
            var siteLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(siteLayout, 0);
            Grid.SetColumn(siteLayout, 1);
            var siteLabel = new Label
            {
                Style = (Style)Application.Current.Resources["FormKeyLabel"],
                VerticalOptions = LayoutOptions.End
            };
            var siteText = new FormattedString();
            siteText.Spans.Add(new Span
            {
                Text = AppResources.LSiteName,
                ForegroundColor = formTextColor,
                FontAttributes = FontAttributes.Bold
            });
            siteLabel.FormattedText = siteText;
            siteLayout.Children.Add(siteLabel);
            PlacePicker = new HRMS.Controls.MyPicker
            {
                Title = "Select Site Name",
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsEnabled = false
            };
            siteLayout.Children.Add(PlacePicker);
            MainGrid.Children.Add(siteLayout);

            // Result and search
            RowTypePicker = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(RowTypePicker, 1);
            Grid.SetColumn(RowTypePicker, 0);
            Grid.SetColumnSpan(RowTypePicker, 2);
            lblResult = new Label
            {
                IsVisible = false,
                Style = (Style)Application.Current.Resources["FormKeyLabel"],
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic,
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            };
            RowTypePicker.Children.Add(lblResult);
            btnSearch = new Button
            {
                Style = (Style)Application.Current.Resources["ButtonNormal"],
                Text = AppResources.LSearch
            };
            btnSearch.Clicked += btnSearch_Clicked;
            RowTypePicker.Children.Add(btnSearch);
            MainGrid.Children.Add(RowTypePicker);

            // Check-in/out list
            AbsMain = new AbsoluteLayout();
            Grid.SetRow(AbsMain, 2);
            Grid.SetColumn(AbsMain, 0);
            Grid.SetColumnSpan(AbsMain, 2);
            lstGetEmpChkData = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true
            };
            AbsoluteLayout.SetLayoutFlags(lstGetEmpChkData, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstGetEmpChkData, new Rectangle(0, 0, 1, 1));
            lstGetEmpChkData.ItemSelected += lstGetEmpChkData_ItemSelected;
            lstGetEmpChkData.SetBinding(BindableObject.BindingContextProperty, new Binding("."));
            lstGetEmpChkData.Refreshing += lstGetEmpChkData_Refreshing;
            lstGetEmpChkData.ItemAppearing += Loadmorelist;
            var rowTemplate = new CheckDataRowTemplate();
            rowTemplate.root = this;
            lstGetEmpChkData.ItemTemplate = new DataTemplate(rowTemplate.LoadDataTemplate);
            AbsMain.Children.Add(lstGetEmpChkData);
            MainGrid.Children.Add(AbsMain);

            // No record notice
            NoRecordFound = new Frame
            {
                Style = (Style)Application.Current.Resources["NoRecordFrameStyle"]
            };
            Grid.SetRow(NoRecordFound, 2);
            Grid.SetColumn(NoRecordFound, 0);
            Grid.SetColumnSpan(NoRecordFound, 2);
            NoRecordFound.Content = new Label
            {
                TextColor = formTextColor,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center,
                Text = AppResources.NewHomeNoRecord
            };
            MainGrid.Children.Add(NoRecordFound);

            rootGrid.Children.Add(MainGrid);

            Indicatior = new ActivityIndicator
            {
                Style = (Style)Application.Current.Resources["ActivityIndicator"]
            };
            AbsoluteLayout.SetLayoutFlags(Indicatior, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(Indicatior, new Rectangle(0, 0, 1, 1));
            rootGrid.Children.Add(Indicatior);

            Content = rootGrid;
        }
    }
}
