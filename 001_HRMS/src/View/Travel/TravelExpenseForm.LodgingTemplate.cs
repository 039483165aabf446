/*
 * Builds in code the row template for a list of lodging expense entries on the travel expense
 * page. Each row is a ViewCell whose labels, images and visibility flags are bound by string path
 * to properties of the row's item. CreateExpenseItemTemplate nests grids and stacks into a card
 * and calls CreateFieldStack for each caption and value pair. CreateFieldStack and the template
 * itself use FindStyle, which looks for a named style in the page's resources and then in the
 * application's. Edit and delete icons carry the item's ID in ClassId and send taps to the page's
 * EditTapped and DeleteTapped handlers.
 */
using Xamarin.Forms;
using HRMS.AppResource;
using HRMS.Model;
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using HRMS.Controls;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration;
using HRMS.CustomControl;
using Rg.Plugins.Popup.Extensions;
using HRMS.Utils;
using OxyPlot;
using System.Net.Http;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Geolocator;
using OxyPlot.Series;
using Newtonsoft.Json;




namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        public TravelExpenseForm()
        {
            {
                // Loads the XAML-declared content and resources, so page-level styles are in
                // Resources before FindStyle looks them up.
                InitializeComponent();
            }


        }

        private DataTemplate CreateExpenseItemTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own
            // control tree and its own tap recognizers. All bindings resolve against that row's
            // BindingContext, which is the expense item.
            return new DataTemplate(() =>
            {
                var dateLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.FromHex("#7E7E7E"),
                    FontAttributes = FontAttributes.Bold
                };
                dateLabel.SetBinding(Label.TextProperty, "ExpenseDate");
                var dateStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { dateLabel }
                };

                // The placeholder and the attachment image share one grid cell, and two separate
                // flags decide which one shows. If both flags are true, the attachment is drawn on
                // top because it is added to the grid later.
                var noImage = new Image
                {
                    Aspect = Xamarin.Forms.Aspect.AspectFill,
                    HeightRequest = 70,
                    WidthRequest = 70,
                    Source = AppResources.ImgNoImgAvailable,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                noImage.SetBinding(VisualElement.IsVisibleProperty, "NoImageVisibity");

                // Decodes the image at the view's size rather than its full resolution. The
                // no-image picture is shown while the image loads and when the load fails.
                var attachmentImage = new CachedImage
                {
                    DownsampleToViewSize = true,
                    Aspect = Xamarin.Forms.Aspect.AspectFill,
                    LoadingPlaceholder = AppResources.ImgNoImgAvailable,
                    ErrorPlaceholder = AppResources.ImgNoImgAvailable
                };
                attachmentImage.SetBinding(VisualElement.IsVisibleProperty, "ImageVisibity");
                attachmentImage.SetBinding(CachedImage.SourceProperty, "AttachmentLink");

                var imageGrid = new Grid
                {
                    HeightRequest = 70,
                    WidthRequest = 70,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                imageGrid.Children.Add(noImage);
                imageGrid.Children.Add(attachmentImage);

                var imageFrame = new Frame
                {
                    ClassId = "NA",
                    OutlineColor = Color.Black,
                    Padding = new Thickness(2),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 70,
                    WidthRequest = 70,
                    Content = imageGrid
                };

                // A single column with three auto-height rows stacks the from date, the to date
                // and the city.
                var datesGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                datesGrid.Children.Add(CreateFieldStack(AppResources.LFromDate, "ExpenseFromDate"), 0, 0);
                datesGrid.Children.Add(CreateFieldStack(AppResources.LToDate, "ExpenseToDate"), 0, 1);
                datesGrid.Children.Add(CreateFieldStack(AppResources.LCity, "CityName"), 0, 2);

                // The Auto column sizes itself to the 70-unit image frame, and the star column
                // gives the rest of the width to the dates.
                var topGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                topGrid.Children.Add(imageFrame, 0, 0);
                topGrid.Children.Add(datesGrid, 1, 0);

                var amountsGrid = new Grid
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
                // Grid.Children.Add takes the column before the row, so the order in which the
                // fields are added is not the on-screen order. Approved amount lands at top left
                // (0,0), expense amount at top right (1,0), eligible amount at bottom left (0,1)
                // and claim amount at bottom right (1,1).
                amountsGrid.Children.Add(CreateFieldStack(AppResources.LEligibleAmt, "EligibleAmount"), 0, 1);
                amountsGrid.Children.Add(CreateFieldStack(AppResources.LAmount, "ExpenseAmount"), 1, 0);
                amountsGrid.Children.Add(CreateFieldStack(AppResources.LApproveAmt, "ApproveAmount"), 0, 0);
                amountsGrid.Children.Add(CreateFieldStack(AppResources.LExpenseClaim, "ClaimAmount"), 1, 1);

                var detailGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                detailGrid.Children.Add(topGrid, 0, 0);
                detailGrid.Children.Add(amountsGrid, 0, 1);

                // The description caption and its text are stacked vertically, and the card's Auto
                // row grows with the text's height.
                var descriptionCaption = new Label { Text = AppResources.LDescription, Style = FindStyle("FormMicroLabel") };
                var descriptionLabel = new Label { Style = FindStyle("FormSmallLabel") };
                descriptionLabel.SetBinding(Label.TextProperty, "Details");
                var descriptionStack = new StackLayout
                {
                    Children =
                    {
                        new StackLayout { Children = { descriptionCaption, descriptionLabel } }
                    }
                };

                var editImage = new Image { Source = AppResources.ImgEdit, HeightRequest = 25, WidthRequest = 25 };
                // Binding the expense ID into ClassId means the tapped image, passed as the
                // sender, carries the ID of the row it belongs to.
                editImage.SetBinding(Xamarin.Forms.Element.ClassIdProperty, "TravelLoadgingExpenseID");
                var editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                editTap.Tapped += EditTapped;
                editImage.GestureRecognizers.Add(editTap);

                var deleteImage = new Image { Source = AppResources.ImgDelete, HeightRequest = 25, WidthRequest = 25 };
                deleteImage.SetBinding(Xamarin.Forms.Element.ClassIdProperty, "TravelLoadgingExpenseID");
                var deleteTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                deleteTap.Tapped += DeleteTapped;
                deleteImage.GestureRecognizers.Add(deleteTap);

                var actionsGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Margin = new Thickness(0, 3, 3, 0),
                    ColumnSpacing = 20,
                    VerticalOptions = LayoutOptions.Center,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                // When BtnVisibility is false, both the edit and delete icons are hidden together.
                actionsGrid.SetBinding(VisualElement.IsVisibleProperty, "BtnVisibility");
                actionsGrid.Children.Add(editImage, 0, 0);
                actionsGrid.Children.Add(deleteImage, 1, 0);

                var mainGrid = new Grid
                {
                    BackgroundColor = Color.White,
                    Padding = new Thickness(5),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                mainGrid.Children.Add(dateStack, 0, 0);
                mainGrid.Children.Add(detailGrid, 0, 1);
                mainGrid.Children.Add(descriptionStack, 0, 2);
                // When a view is added without a position, it goes to column 0, row 0. The action
                // icons therefore share the first row with the date, and EndAndExpand pushes them
                // to the right edge.
                mainGrid.Children.Add(actionsGrid);

                var warningImage = new Image { Source = AppResources.ImgWarning };
                var warningLabel = new Label { Style = FindStyle("FormSmallLabel"), TextColor = Color.Red };
                warningLabel.SetBinding(Label.TextProperty, "Warning");
                var warningStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5),
                    Children = { warningImage, warningLabel }
                };
                // The warning strip sits below the main grid and shows only when the item's
                // Visibility flag is true.
                warningStack.SetBinding(VisualElement.IsVisibleProperty, "Visibility");

                var card = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Children = { mainGrid, warningStack }
                };

                // Side padding depends on the device: 10 units on a phone and 40 on a tablet. The
                // bottom gap between cards is 5 and 10 units respectively.
                var container = new StackLayout
                {
                    Padding = new OnIdiom<Thickness>
                    {
                        Phone = new Thickness(10, 0, 10, 5),
                        Tablet = new Thickness(40, 0, 40, 10)
                    },
                    Children = { card }
                };

                return new ViewCell { View = container };
            });
        }

        /// <summary>
        /// Builds a caption and value pair laid out on one line. The caption is fixed text, and the
        /// value is bound to the given property path on the row's item.
        /// </summary>
        private StackLayout CreateFieldStack(string caption, string bindingPath)
        {
            var captionLabel = new Label { Text = caption, Style = FindStyle("FormMicroLabel") };
            // The negative left margin moves the value 3 units back toward its caption.
            var valueLabel = new Label { Margin = new Thickness(-3, 0, 0, 0), Style = FindStyle("FormSmallLabel") };
            valueLabel.SetBinding(Label.TextProperty, bindingPath);
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { captionLabel, valueLabel }
            };
        }

        /// <summary>
        /// Resolves a style by key, used for each label that is created. If nothing is found it
        /// returns null, and the label then keeps its default appearance.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            // The page's own resources are checked first, so a page-level key hides an
            // application-level key with the same name. If the page holds the key with a value
            // that is not a Style, the method returns null and does not fall back to the
            // application's resources.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            // Both Application.Current and its Resources are checked for null before the lookup.
            if (Xamarin.Forms.Application.Current != null && Xamarin.Forms.Application.Current.Resources != null
                && Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }

    }
}
