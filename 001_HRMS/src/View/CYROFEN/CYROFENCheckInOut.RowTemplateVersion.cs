/*
 * Builds, in code, the list row for one check-in or check-out record: a ViewCell whose selfie
 * image, caption and value labels and coordinate block bind to properties of the row's item.
 * LoadCheckInOutTemplate assembles a seven-row, three-column content grid using three static
 * helpers. It then wraps that grid in nested padded layouts that draw an orange strip down the
 * left side of a white card. CreateDetailGrid places a caption/value pair in a cell of the parent
 * grid, CreateCaptionLabel makes a fixed-text label and CreateValueLabel makes a label bound to a
 * named path. Each binding resolves against the cell's BindingContext, so the row item must expose
 * every path used.
 */
using System;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Geolocator;
using Xamarin.Forms;
using FFImageLoading.Work;
using FFImageLoading.Forms;
using Xamarin.Forms.Xaml;
using HRMS.UtilityService;
using Xamarin.Forms.Maps;
using Rg.Plugins.Popup.Pages;
using HRMS.View.CYROFEN.CYROFENPopUp;

using HRMS.AppResource;
using Rg.Plugins.Popup.Services;
using HRMS.KPIEntryVelreNo.ModelAndViewModel;
using Command = Xamarin.Forms.Command;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("View\\CYROFEN\\CYROFENCheckInOut.xaml")]
    public partial class CYROFENCheckInOut : ContentPage
    {
        public CYROFENCheckInOut()
	{
		// Builds the elements declared in the page's XAML; it must run before any of those named
		// elements is used.
		InitializeComponent ();
	}

        /// <summary>
        /// Returns a new ViewCell on every call, so each row gets its own element tree. Rows 0 to 2
        /// hold the selfie in column 0, with date, status and site to its right. Row 3 holds the
        /// coordinates across all columns, and rows 4 and 5 hold place and remark.
        /// </summary>
        private ViewCell LoadCheckInOutTemplate()
        {
            // Selfie
            var imgSelfie = new CachedImage
            {
                StyleId = "ImgSelfie",
                Margin = new Thickness(0),
                Aspect = Aspect.AspectFill,
                HeightRequest = 70,
                WidthRequest = 70,
                LoadingPlaceholder = Xamarin.Forms.ImageSource.FromFile("no_img_ava.png"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                DownsampleToViewSize = true
            };
            Grid.SetRow(imgSelfie, 0);
            Grid.SetColumn(imgSelfie, 0);
            Grid.SetRowSpan(imgSelfie, 3);
            // Loads the image from the item's AttachementLink, showing the placeholder until the
            // load finishes; DownsampleToViewSize decodes it at roughly the 70x70 request rather
            // than full size.
            imgSelfie.SetBinding(CachedImage.SourceProperty, "AttachementLink");
            // The "." path makes the image's BindingContext the row item itself, so the image
            // passed as sender to the tap handler carries that item.
            imgSelfie.SetBinding(BindableObject.BindingContextProperty, new Binding("."));
            var selfieTap = new TapGestureRecognizer();
            selfieTap.Tapped += ImgSelfie_Tapped;
            imgSelfie.GestureRecognizers.Add(selfieTap);

            // A fixed 70x70 container matching the image size; it takes column 0 and spans rows 0
            // to 2, so the image sits beside the three detail rows.
            var selfieGrid = new Grid
            {
                HeightRequest = 70,
                WidthRequest = 70,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(selfieGrid, 0);
            Grid.SetColumn(selfieGrid, 0);
            Grid.SetRowSpan(selfieGrid, 3);
            selfieGrid.SetBinding(BindableObject.BindingContextProperty, new Binding("."));
            selfieGrid.Children.Add(imgSelfie);

            // Date
            var dateGrid = CreateDetailGrid(0, 1, 2);
            // In each detail grid the caption column is Auto and sizes to its text, while the
            // value column is Star and takes the remaining width.
            dateGrid.Children.Add(CreateCaptionLabel(AppResources.LChkInOutDate, 0, 0));
            var dateValue = CreateValueLabel("Track_DateTime", 0, 1);
            // Lets a long date and time string wrap onto more lines instead of being cut off.
            dateValue.LineBreakMode = LineBreakMode.WordWrap;
            dateGrid.Children.Add(dateValue);

            // Status
            var statusGrid = CreateDetailGrid(1, 1, 2);
            var statusCaption = CreateCaptionLabel(AppResources.LCapStatus, 0, 0);
            // Caption and value both bind to Visibility, so they are shown or hidden together; the
            // status grid itself stays in row 1.
            statusCaption.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
            statusGrid.Children.Add(statusCaption);
            var statusValue = CreateValueLabel("Type", 0, 1);
            statusValue.SetBinding(VisualElement.IsVisibleProperty, "Visibility");
            statusGrid.Children.Add(statusValue);

            // Site
            var siteGrid = CreateDetailGrid(2, 1, 2);
            siteGrid.Children.Add(CreateCaptionLabel(AppResources.LSite, 0, 0));
            siteGrid.Children.Add(CreateValueLabel("SiteDetail", 0, 1));

            // Coordinates
            var coordinateGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            // Spans all three columns of row 3, so the coordinates run under the selfie as well as
            // the detail rows.
            Grid.SetRow(coordinateGrid, 3);
            Grid.SetColumn(coordinateGrid, 0);
            Grid.SetColumnSpan(coordinateGrid, 3);
            // Captions go in row 0 and values in row 1, latitude in column 0 and longitude in
            // column 1; the two Star columns split the width in half.
            coordinateGrid.Children.Add(CreateCaptionLabel(AppResources.LLatitude, 0, 0));
            var latitudeValue = CreateValueLabel("Latitude", 1, 0);
            // The negative top margin pulls each value 5 units up toward its caption.
            latitudeValue.Margin = new Thickness(0, -5, 0, 0);
            coordinateGrid.Children.Add(latitudeValue);
            coordinateGrid.Children.Add(CreateCaptionLabel(AppResources.LLongitude, 0, 1));
            var longitudeValue = CreateValueLabel("Longitude", 1, 1);
            longitudeValue.Margin = new Thickness(0, -5, 0, 0);
            coordinateGrid.Children.Add(longitudeValue);

            // Place
            var placeGrid = CreateDetailGrid(4, 0, 2);
            // Hides the whole place block when PlaceNameVisible is false. Starting at column 0
            // with span 2, it covers columns 0 and 1 only.
            placeGrid.SetBinding(VisualElement.IsVisibleProperty, "PlaceNameVisible");
            placeGrid.Children.Add(CreateCaptionLabel(AppResources.LChkPlace, 0, 0));
            placeGrid.Children.Add(CreateValueLabel("PlaceName", 0, 1));

            // Remark
            var remarkGrid = CreateDetailGrid(5, 0, 2);
            // Same pattern as the place block, driven by RemarkVisible.
            remarkGrid.SetBinding(VisualElement.IsVisibleProperty, "RemarkVisible");
            remarkGrid.Children.Add(CreateCaptionLabel(AppResources.LRemark, 0, 0));
            remarkGrid.Children.Add(CreateValueLabel("Remarks", 0, 1));

            var contentGrid = new Grid
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(5),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            contentGrid.Children.Add(selfieGrid);
            contentGrid.Children.Add(dateGrid);
            contentGrid.Children.Add(statusGrid);
            contentGrid.Children.Add(siteGrid);
            contentGrid.Children.Add(coordinateGrid);
            contentGrid.Children.Add(placeGrid);
            contentGrid.Children.Add(remarkGrid);

            // Adds vertical padding inside the card: 5 units above and below on phones, 10 on
            // tablets.
            var paddingGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new OnIdiom<Thickness>
                {
                    Phone = new Thickness(0, 5, 0, 5),
                    Tablet = new Thickness(0, 10, 0, 10)
                }
            };
            paddingGrid.Children.Add(contentGrid);

            var cardGrid = new Grid { BackgroundColor = Color.White };
            cardGrid.Children.Add(paddingGrid);

            // Only the left padding is set, so 5 units of the orange background show as a strip
            // beside the white card.
            var accentLayout = new StackLayout
            {
                Padding = new Thickness(5, 0, 0, 0),
                BackgroundColor = Color.FromHex("#F15A23")
            };
            accentLayout.Children.Add(cardGrid);

            // The outer padding, chosen by idiom, spaces the cards apart from one another in the
            // list.
            var rootLayout = new StackLayout
            {
                Padding = new OnIdiom<Thickness>
                {
                    Phone = new Thickness(0, 5, 0, 5),
                    Tablet = new Thickness(0, 10, 0, 10)
                }
            };
            rootLayout.Children.Add(accentLayout);

            return new ViewCell { View = rootLayout };
        }

        /// <summary>
        /// Defines only two columns and no rows, so children placed in row 0 share one implicit
        /// row. For example, the call (0, 1, 2) puts the date grid in row 0 of the parent, covering
        /// columns 1 and 2.
        /// </summary>
        private static Grid CreateDetailGrid(int row, int column, int columnSpan)
        {
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(grid, row);
            Grid.SetColumn(grid, column);
            Grid.SetColumnSpan(grid, columnSpan);
            return grid;
        }

        /// <summary>
        /// Caption text is set once here and not bound; the Small named size is resolved for the
        /// current platform when the label is created.
        /// </summary>
        private static Label CreateCaptionLabel(string text, int row, int column)
        {
            var label = new Label
            {
                Text = text,
                TextColor = Color.FromHex("#B0B0B0"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            return label;
        }

        /// <summary>
        /// The path is resolved against the label's inherited BindingContext, the row item. A path
        /// the item lacks leaves the label empty rather than throwing.
        /// </summary>
        private static Label CreateValueLabel(string path, int row, int column)
        {
            var label = new Label
            {
                TextColor = Color.FromHex("#585858"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            label.SetBinding(Label.TextProperty, path);
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            return label;
        }

    //End Class
}
//End NameSpace
}
