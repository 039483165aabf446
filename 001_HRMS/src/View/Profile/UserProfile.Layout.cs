/*
 * The profile page is built entirely in code: an AbsoluteLayout root holds MainGrid and an
 * activity indicator drawn over it. MainGrid's header shows a circular cached photo with an edit
 * tap, then the name, designation and code, above a body of three tabs. ListPersonal, ListLeave,
 * ListLeaveNew and GridAsset all share one body cell, so IsVisible alone decides which one shows.
 * Only ListPersonal starts visible, inside a MainGrid that itself starts hidden. Each row loader's
 * parentValues array is filled after its DataTemplate exists, because that template is the array's
 * first item.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// using HRMS.Model.Profile;
// using HRMS.DataService;
// using HRMS.Model;
// using HRMS.CustomRenders;
// using HRMS.Helpers;

using Plugin.Media;
using Plugin.Media.Abstractions;
using HRMS.AppResource;

using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace HRMS.View.Profile
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : ContentPage
	{
		// public UserProfile ()
		// {
			// InitializeComponent ();			
		// }

        /// <summary>
        /// Returns a new page on every call, not a shared instance.
        /// </summary>
        public static UserProfile RetUser()
        {
            UserProfile RetUse = new HRMS.View.Profile.UserProfile();
            return RetUse;
        }

        /// <summary>
        /// Builds the whole page in code; the constructor relies on it to set Content. MainGrid
        /// starts hidden, and the list, asset and tab views are kept in fields so they can be
        /// switched later.
        /// </summary>
        private void InitializeComponent()
        {
            var accentColor = Color.FromHex("#F15A23");

            BackgroundImage = AppResources.BackgroundImage;
            Title = AppResources.TitleProfile;
            Padding = new OnIdiom<Thickness> { Phone = new Thickness(10, 5, 10, 5), Tablet = new Thickness(40, 20, 40, 20) };

            MainLayout = new AbsoluteLayout();

            MainGrid = new Grid
            {
                IsVisible = false,
                RowDefinitions =
                {
                    new RowDefinition { Height = new OnIdiom<GridLength> { Phone = new GridLength(2, GridUnitType.Star), Tablet = new GridLength(1, GridUnitType.Star) } },
                    new RowDefinition { Height = new OnIdiom<GridLength> { Phone = new GridLength(3, GridUnitType.Star), Tablet = new GridLength(2.5, GridUnitType.Star) } }
                }
            };
            FillAbsolute(MainGrid);

            var bodyGrid = new Grid
            {
                RowSpacing = -5,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            // Profile header
            ImgUserProfile = new CachedImage
            {
                Source = "user_profile.png",
                DownsampleToViewSize = true,
                LoadingPlaceholder = "user_profile.png",
                ErrorPlaceholder = "user_profile.png",
                WidthRequest = new OnIdiom<double> { Phone = 130, Tablet = 230 },
                HeightRequest = new OnIdiom<double> { Phone = 130, Tablet = 230 },
                Transformations = { new CircleTransformation { BorderSize = 1, BorderHexColor = "#FFFFFF" } }
            };

            imgEdit = new Image
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 40,
                WidthRequest = 40,
                Source = "photo.png",
                Margin = new Thickness(0, 0, 10, 5)
            };
            var editTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            editTap.Tapped += imgEdit_Tapped;
            imgEdit.GestureRecognizers.Add(editTap);

            actIndicator = new ActivityIndicator
            {
                Style = GetStyle("ActivityIndicator"),
                Scale = new OnPlatform<double> { Android = 1.5, iOS = 2 }
            };
            FillAbsolute(actIndicator);

            var imageGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            FillAbsolute(imageGrid);
            imageGrid.Children.Add(ImgUserProfile);
            imageGrid.Children.Add(imgEdit);
            imageGrid.Children.Add(actIndicator);

            lblImg = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#7E7E7E"),
                Text = "(Max Photo upload size 2 MB)",
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 8, 0, 0),
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 }
            };

            var photoStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Children = { imageGrid, lblImg }
            };
            FillAbsolute(photoStack);

            var photoHolder = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            photoHolder.Children.Add(photoStack);

            LblEmployeeName = new Label
            {
                ClassId = "NoRender",
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = accentColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = new OnIdiom<double> { Phone = 16, Tablet = 20 }
            };

            LblEmployeeDesignation = new Label
            {
                ClassId = "NoRender",
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = accentColor,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 }
            };

            var separator = new Image { Source = "saperator.png" };

            LblEmployeeCode = new Label
            {
                ClassId = "NoRender",
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = accentColor,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 }
            };

            var headerGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1.5, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            headerGrid.Children.Add(photoHolder, 0, 0);
            headerGrid.Children.Add(LblEmployeeName, 0, 1);
            headerGrid.Children.Add(LblEmployeeDesignation, 0, 2);
            headerGrid.Children.Add(separator, 0, 3);
            headerGrid.Children.Add(LblEmployeeCode, 0, 4);

            // Tabs
            ImgPersonal = CreateTabIcon("tab1_sel.png");
            LblPersonal = CreateTabLabel(AppResources.LPersonal, accentColor);
            stckTab1 = CreateTab("Tab1", Color.White, ImgPersonal, LblPersonal);

            ImgLeave = CreateTabIcon("tab2_nor.png");
            LblLeave = CreateTabLabel(AppResources.LLeave, Color.White);
            stckTab2 = CreateTab("Tab2", accentColor, ImgLeave, LblLeave);

            ImgAsset = CreateTabIcon("tab3_nor.png");
            LblAsset = CreateTabLabel(AppResources.LAsset, Color.White);
            stckTab3 = CreateTab("Tab3", accentColor, ImgAsset, LblAsset);

            var tabsGrid = new Grid { ColumnSpacing = 1 };
            tabsGrid.Children.Add(stckTab1, 0, 0);
            tabsGrid.Children.Add(stckTab2, 1, 0);
            tabsGrid.Children.Add(stckTab3, 2, 0);

            // Lists
            ListPersonal = new ListView
            {
                Margin = new Thickness(10, 10, 10, 0),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            var personalLoader = new PersonalRowTemplate { root = this };
            var personalTemplate = new DataTemplate(personalLoader.LoadDataTemplate);
            personalLoader.parentValues = new object[] { personalTemplate, ListPersonal, bodyGrid, MainGrid, MainLayout, this };
            ListPersonal.ItemTemplate = personalTemplate;

            ListLeave = new ListView
            {
                Margin = new Thickness(10, 15, 10, 0),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                IsVisible = false,
                RowHeight = new OnIdiom<int> { Phone = 40, Tablet = 60 }
            };
            var leaveLoader = new LeaveRowTemplate { root = this };
            var leaveTemplate = new DataTemplate(leaveLoader.LoadDataTemplate);
            leaveLoader.parentValues = new object[] { leaveTemplate, ListLeave, bodyGrid, MainGrid, MainLayout, this };
            ListLeave.ItemTemplate = leaveTemplate;

            ListLeaveNew = new ListView
            {
                Margin = new Thickness(10, 15, 10, 0),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                IsVisible = false,
                RowHeight = new OnIdiom<int> { Phone = 40, Tablet = 60 }
            };
            var leaveNewLoader = new LeaveNewRowTemplate { root = this };
            var leaveNewTemplate = new DataTemplate(leaveNewLoader.LoadDataTemplate);
            leaveNewLoader.parentValues = new object[] { leaveNewTemplate, ListLeaveNew, bodyGrid, MainGrid, MainLayout, this };
            ListLeaveNew.ItemTemplate = leaveNewTemplate;

            // Assets
            GridAsset = new Grid
            {
                Margin = new Thickness(10, 5, 10, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            LstTitle = new Grid
            {
                ColumnSpacing = 2,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                HeightRequest = new OnIdiom<double> { Phone = 40, Tablet = 60 },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            LstTitle.Children.Add(CreateTitleCell(AppResources.LAssetName, accentColor), 0, 0);
            LstTitle.Children.Add(CreateTitleCell(AppResources.LQty, accentColor), 1, 0);
            LstTitle.Children.Add(CreateTitleCell(AppResources.LIssueDate, accentColor), 2, 0);

            NoRecordFound = new Frame
            {
                Style = GetStyle("NoRecordFrameStyle"),
                Content = new Label
                {
                    TextColor = Color.FromHex("#585858"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "'No Assets are found for \n this user.'"
                }
            };

            ListAsset = new ListView
            {
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                RowHeight = new OnIdiom<int> { Phone = 40, Tablet = 60 }
            };
            var assetLoader = new AssetRowTemplate { root = this };
            var assetTemplate = new DataTemplate(assetLoader.LoadDataTemplate);
            assetLoader.parentValues = new object[] { assetTemplate, ListAsset, GridAsset, bodyGrid, MainGrid, MainLayout, this };
            ListAsset.ItemTemplate = assetTemplate;

            GridAsset.Children.Add(LstTitle, 0, 0);
            GridAsset.Children.Add(NoRecordFound);
            GridAsset.Children.Add(ListAsset, 0, 1);

            bodyGrid.Children.Add(tabsGrid, 0, 3, 0, 1);
            bodyGrid.Children.Add(ListPersonal, 0, 3, 1, 2);
            bodyGrid.Children.Add(ListLeave, 0, 3, 1, 2);
            bodyGrid.Children.Add(ListLeaveNew, 0, 3, 1, 2);
            bodyGrid.Children.Add(GridAsset, 0, 3, 1, 2);

            MainGrid.Children.Add(headerGrid, 0, 0);
            MainGrid.Children.Add(bodyGrid, 0, 1);

            actIndicator2 = new ActivityIndicator { Style = GetStyle("ActivityIndicator") };
            FillAbsolute(actIndicator2);

            MainLayout.Children.Add(MainGrid);
            MainLayout.Children.Add(actIndicator2);

            Content = MainLayout;
        }

        /// <summary>
        /// The cast also throws if the resource stored under the key is not a Style.
        /// </summary>
        private static Style GetStyle(string key)
        {
            // Throws if the key is missing from the application resources, so every style named
            // here must be defined there before the page is built.
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Of the views passed here, MainGrid, actIndicator2 and photoStack sit in AbsoluteLayouts.
        /// imageGrid sits in a StackLayout and actIndicator sits in a Grid.
        /// </summary>
        private static void FillAbsolute(BindableObject view)
        {
            // With All flags, the bounds below are proportions of the parent, so (0, 0, 1, 1)
            // covers the whole parent. This only has an effect on children of an AbsoluteLayout;
            // in a Grid the flags are ignored.
            AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(view, new Rectangle(0, 0, 1, 1));
        }

        /// <summary>
        /// The icon is fixed at 20 by 20. EndAndExpand here and StartAndExpand on the caption split
        /// the free width between them, so icon and caption meet near the middle of the tab.
        /// </summary>
        private static Image CreateTabIcon(string source)
        {
            return new Image
            {
                Source = source,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 20,
                WidthRequest = 20
            };
        }

        /// <summary>
        /// The caller chooses the colour: accent for the Personal caption and white for the Leave
        /// and Asset captions.
        /// </summary>
        private static Label CreateTabLabel(string text, Color textColor)
        {
            return new Label
            {
                ClassId = "NoRender",
                TextColor = textColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = text,
                FontSize = new OnIdiom<double> { Phone = 17, Tablet = 21 }
            };
        }

        /// <summary>
        /// classId ("Tab1".."Tab3") is the only value that tells the tabs apart. Background and
        /// caption colour mark the selected tab: white for the selected one, accent for the others.
        /// </summary>
        private static Frame CreateTab(string classId, Color background, Image icon, Label caption)
        {
            // The icon and caption sit side by side 2 units apart. CenterAndExpand centres them
            // vertically in the 40-unit frame.
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 2,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { icon, caption }
            };

            // The height is fixed at 40 on both phone and tablet, unlike the idiom-dependent sizes
            // used elsewhere.
            return new Frame
            {
                BackgroundColor = background,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                ClassId = classId,
                HeightRequest = 40,
                Padding = new Thickness(0),
                OutlineColor = Color.Transparent,
                Margin = new Thickness(0),
                CornerRadius = 3,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Children = { row }
                }
            };
        }

        /// <summary>
        /// The grey outer stack fills its column height, and the inner stack centres the label
        /// vertically. LstTitle uses three of these in columns sized 1.5, 0.5 and 1 stars. With 296
        /// units left after the two 2-unit gaps, the columns get 148, about 49.3 and about 98.7.
        /// </summary>
        private static StackLayout CreateTitleCell(string text, Color textColor)
        {
            return new StackLayout
            {
                BackgroundColor = Color.FromHex("#DDDDDD"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new StackLayout
                    {
                        // The left padding keeps the title text off the grey cell edge.
                        Padding = new Thickness(5, 0, 0, 0),
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children =
                        {
                            new Label
                            {
                                // The caption comes from AppResources: asset name, quantity or
                                // issue date.
                                Text = text,
                                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                                TextColor = textColor
                            }
                        }
                    }
                }
            };
        }
    }
}
