/*
 * Shows the current employee's favorites as a side panel, two per row, that slides in from the
 * right. The constructor builds a RelativeLayout holding a StackLayout with an empty-state Frame
 * and a ListView inside a ScrollView. BindItemTemplate takes a DataTemplate from a page's
 * resources and then calls GetFavRecords. GetFavRecords reads favorites from
 * MenuMaster.repoFavorite, pairs them into ApplicationData rows using ImageName, and switches
 * between the list and the empty frame. AnimatePanel flips PanelShowing and animates the panel's
 * bounds. The panel's x constraint also reads PanelShowing together with the cached _panelWidth.
 */
using HRMS.AppResource;
using HRMS.TableAttributes;

using HRMS.View.MenuMaster;

using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;

namespace HRMS.CustomControl
{
    public class FavoritePanel : ContentView
    {
        Grid grid = new Grid();
        /// <summary>
        /// Root layout sized from the device, e.g. a device width of 400 gives a requested width of
        /// 400 / 1.6 = 250.
        /// </summary>
        public RelativeLayout _layout = new RelativeLayout { HeightRequest = App.DeviceHeight, WidthRequest = App.DeviceWidth / 1.6, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, };
        public StackLayout _panel;
        /// <summary>
        /// Backing field for PanelShowing; it starts false, so the x constraint gives p.Width - 0
        /// and the panel first sits just past the right edge.
        /// </summary>
        public bool _PanelShowing;
        /// <summary>
        /// Both this initializer and the one for frame are replaced in CreatePanel; these fields
        /// then point at the instances placed in the layout, which GetFavRecords updates.
        /// </summary>
        ListView lstFavorite = new ListView();
        Frame frame = new Frame();

        /// <summary>
        /// -1 marks "not measured yet"; the width constraint in CreatePanel swaps it for the
        /// parent's width on the first layout pass.
        /// </summary>
        double _panelWidth = -1; // if width is never updated then need to initialize.
        public FavoritePanel()
        {
            // CreatePanel has to run before Content is assigned so that _layout already holds the
            // panel.
            CreatePanel();
            Content = _layout;
        }

        public void BindItemTemplate(string ItemtemplateKey, Page name)
        {
            // The cast throws if the resource under this key is not a DataTemplate; the
            // caught-nowhere exception reaches the caller.
            var template = (DataTemplate)name.Resources[ItemtemplateKey];
            lstFavorite.ItemTemplate = template;
            // The template is set before loading, so the rows added next are rendered with it.
            GetFavRecords();
        }

        /// <summary>
        /// Contains no await, so it runs synchronously; any exception, including one from ImageName
        /// on a null favorite name, is only written to the console.
        /// </summary>
        public async void GetFavRecords()
        {
            try
            {
                var appDataList = new ObservableCollection<ApplicationData>();
                var FavRecord = MenuMaster.repoFavorite.GetAllMyFavorite(App.MyEmployeeId);
                if (FavRecord != null)
                {
                    if (FavRecord.Count > 0)
                    {
                        var FavoriteRecords = new ObservableCollection<MyFavoriteTable>(FavRecord);
                        // Each pass consumes two records, once via the i = i + 1 below and once in
                        // the header. Example: 5 favorites give rows (0,1), (2,3) and (4, none),
                        // so 3 rows in total.
                        for (int i = 0; i < FavoriteRecords.Count; i++)
                        {
                            ApplicationData applicationData = new ApplicationData();
                            // Each cell is a quarter of the device width tall, e.g. 400 * 0.25 =
                            // 100.
                            var gridPermission = 0.25;

                            applicationData.LeftTitle = FavoriteRecords[i].FavoriteName;
                            applicationData.LeftImageName = ImageName(FavoriteRecords[i].FavoriteName);
                            applicationData.LeftGridHeight = App.DeviceWidth * gridPermission;


                            i = i + 1;
                            if (i < FavoriteRecords.Count)
                            {
                                applicationData.RightTitle = FavoriteRecords[i].FavoriteName;
                                applicationData.RightImageName = ImageName(FavoriteRecords[i].FavoriteName);
                                applicationData.RightGridHeight = App.DeviceWidth * gridPermission;
                            }
                            else
                            {
                                // With an odd count, the last row has no right item, and a height
                                // of 0 collapses that cell.
                                applicationData.RightGridHeight = 0;
                            }
                            lstFavorite.BeginRefresh();
                            appDataList.Add(applicationData);

                            lstFavorite.EndRefresh();
                        }

                        // Clearing ItemsSource first makes the ListView rebind even when called
                        // again.
                        lstFavorite.ItemsSource = null;
                        lstFavorite.ItemsSource = appDataList;
                        frame.IsVisible = false;
                        lstFavorite.IsVisible = true;
                    }
                    else
                    {
                        // With an empty result, only visibility changes; ItemsSource keeps
                        // whatever rows were bound before, now hidden.
                        frame.IsVisible = true;
                        lstFavorite.IsVisible = false;
                        appDataList.Clear();
                    }
                }
                else
                {
                    frame.IsVisible = true;
                    lstFavorite.IsVisible = false;
                    appDataList.Clear();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Row model for the list: one row carries a left and a right favorite, each with a title,
        /// an image resource name and a cell height.
        /// </summary>
        public class ApplicationData
        {
            public string LeftTitle { get; set; }
            public string RightTitle { get; set; }
            public string LeftImageName { get; set; }
            public string RightImageName { get; set; }
            public double LeftGridHeight { get; set; }
            public double RightGridHeight { get; set; }
        }

        /// <summary>
        /// Compares the favorite name against localized titles in order using case-sensitive,
        /// ordinal string Equals; the first match decides the image. A name that matches nothing
        /// returns an empty string, and a null name throws.
        /// </summary>
        public string ImageName(string pageName)
        {
            var imageName = string.Empty;
            if (pageName.Equals(AppResources.TitleAttendanceCalendar))
            {
                imageName = AppResources.TitleAttendanceCalendarImage;
            }
            else if (pageName.Equals(AppResources.TitleAttendanceTable))
            {
                imageName = AppResources.TitleAttendanceTableImage;
            }
            else if (pageName.Equals(AppResources.TitlePayslip))
            {
                imageName = AppResources.TitlePayslipImage;
            }
            else if (pageName.Equals(AppResources.TitleTimeSheetRecord))
            {
                imageName = AppResources.TitleTimeSheetRecordImage;
            }
            else if (pageName.Equals(AppResources.TitleTimeSheetEntry))
            {
                imageName = AppResources.TitleTimeSheetEntryImage;
            }
            else if (pageName.Equals(AppResources.TitleHolidayList))
            {
                imageName = AppResources.TitleHolidayImage;
            }
            else if (pageName.Equals(AppResources.TitleCheckInOut))
            {
                imageName = AppResources.TitleCheckInOutImage;
            }
            else if (pageName.Equals(AppResources.TitleCheckInOutStatus))
            {
                imageName = AppResources.TitleCheckInOutStatusImage;
            }
            else if (pageName.Equals(AppResources.TitleApplicationForm) ||
                pageName.Equals(AppResources.TitleApplicationFormNew))
            {
                imageName = AppResources.TitleApplicationFormImage;
            }
            else if (pageName.Equals(AppResources.TitleStatus) ||
                pageName.Equals(AppResources.TitleApplicationStatus) ||
                pageName.Equals("Application Status"))
            {
                imageName = AppResources.TitleStatusImage;
            }
            else if (pageName.Equals(AppResources.TitleApplicationApproval) ||
                pageName.Equals(AppResources.TitleApplicationApprovalNew))
            {
                imageName = AppResources.TitleApplicationApprovalImage;
            }
            else if (pageName.Equals(AppResources.TitleApplicationFormNew))
            {
                imageName = AppResources.TitleApplicationFormImage;
            }
            else if (pageName.Equals(AppResources.TitleStatus))
            {
                imageName = AppResources.TitleStatusImage;
            }
            else if (pageName.Equals(AppResources.TitleApplicationApprovalNew))
            {
                imageName = AppResources.TitleApplicationApprovalImage;
            }
            else if (pageName.Equals(AppResources.TitleEventList))
            {
                imageName = AppResources.TitleEventListImage;
            }
            else if (pageName.Equals(AppResources.TitleDocument))
            {
                imageName = AppResources.TitleDocumentImage;
            }
            else if (pageName.Equals(AppResources.TitleOpinionPoll))
            {
                imageName = AppResources.TitleOpinionPollImage;
            }
            else if (pageName.Equals(AppResources.TitleVacancy))
            {
                imageName = AppResources.TitleVacancyImage;
            }
            else if (pageName.Equals(AppResources.TitleNewsLetter))
            {
                imageName = AppResources.TitleNewsLetterImage;
            }
            else if (pageName.Equals(AppResources.TitleSuggestionBox))
            {
                imageName = AppResources.TitleSuggestionBoxImage;
            }
            else if (pageName.Equals(AppResources.TitleAwardMemo))
            {
                imageName = AppResources.TitleAwardMemoImage;
            }
            else if (pageName.Equals(AppResources.TitleNotification))
            {
                imageName = AppResources.TitleNotificationImage;
            }

            return imageName;
        }

        public void CreatePanel()
        {
            // The guard keeps repeated calls from adding a second panel to _layout.
            if (_panel == null)
            {
                // Padding 3 and a single star row; this grid is not placed into _panel or _layout.
                grid = new Grid { Padding = 3, RowDefinitions = { new RowDefinition { Height = GridLength.Star } } };

                // The empty-state frame starts hidden; GetFavRecords shows it when there are no
                // favorites.
                frame = new Frame
                {
                    BorderColor = Color.FromHex("#DCDCDC"),
                    Padding = 1,
                    IsVisible = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    BackgroundColor = Color.FromHex("#FFE8E8"),
                    HeightRequest = 80,
                    Margin = new Thickness(20, 40, 20, 0),

                    Content = new Label
                    {
                        Text = "'No favorite(s) found.'",
                        TextColor = Color.FromHex("#585858"),
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontSize = 12,
                        VerticalTextAlignment = TextAlignment.Center
                    },
                    HasShadow = false,
                };



                // Fixed row height 100 is given alongside HasUnevenRows, so rows can still size
                // from the template's bound heights.
                lstFavorite = new ListView { HasUnevenRows = true, RowHeight = 100, HeightRequest = App.DeviceHeight, SeparatorVisibility = SeparatorVisibility.None };
                AbsoluteLayout.SetLayoutBounds(lstFavorite, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(lstFavorite, AbsoluteLayoutFlags.All);
                var lstviewScrollView = new ScrollView { Content = lstFavorite, Margin = 5, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

                // The frame is stacked above the list, and only one of the two is made visible at
                // a time.
                _panel = new StackLayout
                {
                    Children = {
                            frame,
                            lstviewScrollView,
                              },

                    HeightRequest = App.DeviceHeight,
                    BackgroundColor = Color.White
                };



                // Constraints are x, y, width and height. x is parent width minus panel width
                // while showing, else parent width, so a hidden panel lies just off the right
                // edge. Example: parent 250 and showing gives x = 250 - 250 = 0.
                _layout.Children.Add(_panel,
                     Constraint.RelativeToParent((RelativeLayout p) => { return p.Width - (PanelShowing ? _panelWidth : 0); }),
                     Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
                     Constraint.RelativeToParent((RelativeLayout p) =>
                     {
                         // The first evaluation caches the parent's width, so the panel width
                         // stays fixed even if the parent later resizes.
                         if (_panelWidth == -1)
                             _panelWidth = p.Width;   //this is a hack that could be implemented differently
                         return _panelWidth;
                     }),
                     Constraint.RelativeToParent((RelativeLayout p) => { return p.Height; }));
            }
        }


        #region Helper
        /// <summary>
        /// The setter only stores the value and does not request a layout, so the x constraint
        /// picks up the change only on the next layout pass.
        /// </summary>
        public bool PanelShowing
        {
            get
            {
                return _PanelShowing;
            }
            set
            {
                _PanelShowing = value;
            }
        }

        /// <summary>
        /// Toggles the panel with a 250 ms linear LayoutTo and swallows any exception. When shown,
        /// the target x is DeviceWidth - (_layout.Width - 150) and the width is DeviceWidth - 150.
        /// Example: device 400 and layout 250 give x = 300 and width = 250. When hidden, x is
        /// _layout.Width.
        /// </summary>
        public async void AnimatePanel()
        {
            try
            {
                // The flag flips before animating, so successive calls alternate between show and
                // hide.
                PanelShowing = !PanelShowing;
                if (PanelShowing)
                {

                    // Alpha 150 of 255 dims everything behind the panel while it is open.
                    _layout.BackgroundColor = Color.FromRgba(0, 0, 0, 150);
                    var rect = new Rectangle(App.DeviceWidth - ((_layout.Width) - 150), _panel.Y, (App.DeviceWidth) - 150, _panel.Height);
                    await _panel.LayoutTo(rect, 250, Easing.Linear);

                }
                else
                {
                    // Alpha 0 makes the background fully transparent again once the panel slides
                    // out.
                    _layout.BackgroundColor = Color.FromRgba(0, 0, 0, 0); ;
                    var rect = new Rectangle(_layout.Width, _panel.Y, (App.DeviceWidth) - 150, _panel.Height);
                    await _panel.LayoutTo(rect, 250, Easing.Linear);
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
