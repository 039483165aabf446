/*
 * A leave application approval page builds each list row in code and lets the user tick rows for
 * bulk action. The constructor installs the row template and then binds `list` to `listView`,
 * showing the `NoData` view instead when `list` is empty. Tapping a row or its check image toggles
 * that row's `LvAppCode` in `selectedEmp`. The handler then decides whether every enabled row is
 * now selected, sets each row's `CheckSelect` image, and fades the action buttons in or out.
 * `OnAppearing` creates the view model that `RefreshList` later relies on.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using System.Net.Http.Headers;
using System.Collections.ObjectModel;
using HRMS.Model;
using HRMS.Helpers;
using HRMS.Services;
using HRMS.AppResource;
using Newtonsoft.Json;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Xml.Serialization;


namespace HRMS.View.Leave
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ApplicationApproval : ContentPage
	{

        List<ApplicationApprovalListdata> ApplicationApprovalDT { get; set; }
        public Command ApplicationApprovalRefreshCommand { get; }

        /// <summary>
        /// Tap handlers look rows up here by `TapId` and rewrite their `CheckSelect`. `RefreshList`
        /// replaces this collection with the view model's `List`.
        /// </summary>
        public ObservableCollection<ApplicationApprovalListdata> ApplicationList { get; set; } = new ObservableCollection<ApplicationApprovalListdata>();
        public ObservableCollection<AppApprovalStatusSumm> AppApprovalStatusList { get; set; } = new ObservableCollection<AppApprovalStatusSumm>();

        /// <summary>
        /// Stays null until the first `OnAppearing`, so `RefreshList` can only use it after the
        /// page has appeared.
        /// </summary>
        ApplicationApprovalVM viewModel;

        public ApplicationApproval()
        {
            InitializeComponent();
            // Each cell is built by `CreateApplicationItemCell`, so the row layout lives in code
            // rather than XAML.
            listView.ItemTemplate = new DataTemplate(CreateApplicationItemCell);
            MyConversation();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // On the first appearance the view model is only stored. On later appearances a fresh
            // one becomes the `BindingContext`, which `MyConversation` below then replaces with
            // `list`.
            if (viewModel == null)
            {
                viewModel = new ApplicationApprovalVM(LeaveEmpDt);
                
            }
            else
                BindingContext = new ApplicationApprovalVM(LeaveEmpDt);

            MyConversation();
        }



        private void RefreshList()
        {
            // The list is cleared first, then the view model reloads, and the page takes the view
            // model's `List` as the new collection.
            ApplicationList.Clear();
            viewModel.Refresh();
            ApplicationList = viewModel.List;
        }
        void setDaysColor(ApplicationApprovalListdata x)
        {
            // The threshold is inclusive: `AppDays` 3 gives `BlueDark` and 2 gives `OrangeDark`.
            // The cast throws if the resource is missing or is not a `Color`.
            if (x.AppDays >= 3) x.DayColor = (Color)App.Current.Resources["BlueDark"];
            else x.DayColor = (Color)App.Current.Resources["OrangeDark"];
        }

        private void btnRefresh_Clicked(object sender, EventArgs e)
        {
            RefreshList();
        }
        public void MyConversation()
        {
            // The page and the list view share one source. An empty `list` hides the list and
            // shows `NoData`.
            BindingContext = list;
            listView.ItemsSource = list;

            listView.Footer = null;

            if (list.Count == 0)
            {
                listView.IsVisible = false;
                NoData.IsVisible = true;
            }
            else
            {
                listView.IsVisible = true;
                NoData.IsVisible = false;
            }
        }
        async void OnDismiss(object sender, EventArgs e)
        {
            // The sender must be a `Label` whose `ClassId` parses as an int, otherwise this line
            // throws before any popup is closed.
            int id = Convert.ToInt32((sender as Label).ClassId);
            await PopupNavigation.Instance.PopAllAsync();
        }
        void OnItemTapped(object sender, EventArgs e)
        {
            // `ClassId` carries the row's `TapId` as text (bound in `CreateApplicationItemCell`)
            // and is parsed back to find the tapped item.
            int id = Convert.ToInt32((sender as StackLayout).ClassId);
            var selectedItems = ApplicationList.Where(m => m.TapId == Convert.ToInt32(id));
            var selectedItem = selectedItems.FirstOrDefault();
            // Taps on disabled rows change nothing.
            if (selectedItem.Enable == false) return;

            if (this.selectedEmp.Contains(selectedItem.LvAppCode)) this.selectedEmp.Remove(selectedItem.LvAppCode);
            else this.selectedEmp.Add(selectedItem.LvAppCode);

            // If every enabled row is now selected (for example 3 of 3),
            // `EmpRangerSelectAll(true)` runs and the method returns early. In that case the
            // per-row image update and the button fade below are skipped.
            if (selectedEmp.Count == ApplicationList.Where(s => s.Enable == true).Count())
            {
                EmpRangerSelectAll(true);
                return;
            }
            else EmpRangerSelectAll(false);

            foreach (var n in ApplicationList)
            {
                // `"ok.png"` marks a selected row and `"none.png"` an unselected one. The button
                // fade below counts rows by this exact string.
                n.CheckSelect = this.selectedEmp.Contains(n.LvAppCode) ? "ok.png" : "none.png";
            }

            // The action buttons fade in over 250 ms while at least one row is ticked and fade out
            // when none are.
            if (ApplicationList.Where(m => m.CheckSelect == "ok.png").Count() > 0) AppButtonsManagers.OpacityTo(1, 250);
            else AppButtonsManagers.OpacityTo(0, 250);
        }
        private void img_Tapped(object sender, EventArgs e)
        {
            // Same toggle logic as `OnItemTapped`, but without the `Enable` check. Disabled rows
            // are kept out instead by binding the image's `IsEnabled` to `Enable`.
            int id = Convert.ToInt32((sender as CachedImage).ClassId);

            var selectedItems = ApplicationList.Where(m => m.TapId == Convert.ToInt32(id));

            var selectedItem = selectedItems.FirstOrDefault();

            if (this.selectedEmp.Contains(selectedItem.LvAppCode)) this.selectedEmp.Remove(selectedItem.LvAppCode);
            else this.selectedEmp.Add(selectedItem.LvAppCode);

            if (selectedEmp.Count == ApplicationList.Where(s => s.Enable == true).Count())
            {
                EmpRangerSelectAll(true);
                return;
            }
            else EmpRangerSelectAll(false);

            foreach (var n in ApplicationList)
            {
                n.CheckSelect = this.selectedEmp.Contains(n.LvAppCode) ? "ok.png" : "none.png";
            }

            if (ApplicationList.Where(m => m.CheckSelect == "ok.png").Count() > 0) AppButtonsManagers.OpacityTo(1, 250);
            else AppButtonsManagers.OpacityTo(0, 250);
        }

        Style GetStyle(string key)
        {
            object value;
            // Page-level resources take precedence. Otherwise the key is read from the application
            // resources, and the cast throws if the value is not a `Style`.
            if (Resources != null && Resources.TryGetValue(key, out value)) return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        Label CreateItemLabel(string text, string styleKey)
        {
            return new Label { Text = text, Style = GetStyle(styleKey) };
        }

        /// <summary>
        /// The binding path resolves against the cell's row item, so the label shows that item's
        /// property.
        /// </summary>
        Label CreateBoundItemLabel(string path, string styleKey)
        {
            var label = new Label { Style = GetStyle(styleKey) };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// Called once per cell by the `DataTemplate`. Every binding below reads from the row's
        /// `ApplicationApprovalListdata`.
        /// </summary>
        ViewCell CreateApplicationItemCell()
        {
            var itemStack = new StackLayout();
            itemStack.SetBinding(Element.ClassIdProperty, "TapId");
            // Disabling the stack also stops its tap recognizer for rows whose `Enable` is false.
            itemStack.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            itemTap.Tapped += OnItemTapped;
            itemStack.GestureRecognizers.Add(itemTap);

            var mainStack = new StackLayout { Padding = new Thickness(4, 0, 0, 0) };
            mainStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

            var colorStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            colorStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

            // Layout: column 0 holds the check image across all five rows. Row 0 holds the name,
            // row 1 the captions, row 2 the values and row 3 the reason. The declared columns
            // share width 1:3:3.
            var grid = new Grid
            {
                Padding = new Thickness(3, 3, 3, 3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            var checkStack = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            var checkImage = new CachedImage
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            checkImage.SetBinding(CachedImage.SourceProperty, "CheckSelect");
            checkImage.SetBinding(Element.ClassIdProperty, "TapId");
            checkImage.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            imageTap.Tapped += img_Tapped;
            checkImage.GestureRecognizers.Add(imageTap);
            checkStack.Children.Add(checkImage);
            grid.Children.Add(checkStack, 0, 0);
            // Spanning all five rows keeps the check image vertically centred beside the whole
            // entry.
            Grid.SetRowSpan(checkStack, 5);

            var nameStack = new StackLayout();
            nameStack.Children.Add(CreateBoundItemLabel("EmpNm", "FormMediumLabel"));
            grid.Children.Add(nameStack, 1, 0);
            Grid.SetColumnSpan(nameStack, 2);

            grid.Children.Add(CreateItemLabel("From :", "FormMicroLabel"), 1, 1);
            grid.Children.Add(CreateItemLabel("To :", "FormMicroLabel"), 2, 1);
            // This caption and its value at row 2 sit in column index 3.
            grid.Children.Add(CreateItemLabel("OD Days :", "FormMicroLabel"), 3, 1);

            grid.Children.Add(CreateBoundItemLabel("AppFromDt", "FormSmallLabel"), 1, 2);
            grid.Children.Add(CreateBoundItemLabel("AppTodt", "FormSmallLabel"), 2, 2);
            grid.Children.Add(CreateBoundItemLabel("NoOfDays", "FormSmallLabel"), 3, 2);

            // A `FormattedString` lets a fixed micro-size "Reason : " prefix precede the bound
            // reason text within one label.
            var reasonLabel = new Label { Style = GetStyle("FormSmallLabel") };
            var reasonText = new FormattedString();
            reasonText.Spans.Add(new Span { Text = "Reason : ", FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) });
            var reasonValue = new Span();
            reasonValue.SetBinding(Span.TextProperty, "Reason");
            reasonText.Spans.Add(reasonValue);
            reasonLabel.FormattedText = reasonText;
            grid.Children.Add(reasonLabel, 1, 3);

            colorStack.Children.Add(grid);
            mainStack.Children.Add(colorStack);
            itemStack.Children.Add(mainStack);

            // A 3-unit-high `BoxView` below each entry acts as a separator between rows.
            itemStack.Children.Add(new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            });

            return new ViewCell { View = itemStack };
        }

    }
}
