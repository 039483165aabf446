/*
 * Shows a list of applications awaiting approval and lets the user open one item or toggle the
 * selection of all of them. The constructor runs BindData, which turns the response text held in
 * the page's binding context into list items through ApiRepository. CreateApprovalCell builds a
 * row whose bindings read each item's fields and hooks up two tap handlers. Tapping a row opens a
 * popup for that item's TapId, while tapping a check image rewrites every item's CheckSelect and
 * Enable. The button handler opens a separate popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.AppResource;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Net.WebRequestMethods;
using Page = Xamarin.Forms.Page;
using FFImageLoading.Extensions;
using FFImageLoading.Forms;
using HRMS.REPO;
using HRMS.Repo;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationApproval : ContentPage
    {
        public ApplicationApproval()
        {
            InitializeComponent();


            // BindData runs after InitializeComponent so that the named list lsv_EmpInfo exists
            // before its ItemsSource is set.
            BindData();

        }

        public void BindData()
        {
            // Without a binding context there is nothing to parse, so the list keeps whatever
            // source it already had.
            if (BindingContext != null)
            {

                // The context must be an ApplicationApprovalModel, or this cast throws
                // InvalidCastException.
                var dataObj = (ApplicationApprovalModel)this.BindingContext;
                // The raw AppResponse text is passed as PayloadJson so the repository can parse it
                // into a list of models.
                Deserialize<List<ApplicationApprovalModel>> obj_DeserializeObject = new Deserialize<List<ApplicationApprovalModel>> { PayloadJson = dataObj.AppResponse };
                var apiResponse = ApiRepository.ApplicationApprovalBind(obj_DeserializeObject);
                // When validation fails, the list is left as it was rather than cleared.
                if (apiResponse.validateStatus)
                {
                    lsv_EmpInfo.ItemsSource = apiResponse.payload;
                }
            }
        }

        // Builds one row of the application list.
        private ViewCell CreateApprovalCell()
        {
            var rowStack = new StackLayout();
            // ClassId carries the item's TapId, so OnItemTapped can tell which item was tapped
            // from the sender alone.
            rowStack.SetBinding(Element.ClassIdProperty, "TapId");
            // Enable drives IsEnabled, and img_Tapped changes it on the items.
            rowStack.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var rowTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            rowTap.Tapped += OnItemTapped;
            rowStack.GestureRecognizers.Add(rowTap);

            // The 5-unit left padding lets BgMainStackColor show as a strip beside the inner
            // stack. The inner stack's BgColor covers only the grid width because it is aligned
            // Start.
            var outerStack = new StackLayout { Padding = new Thickness(5, 0, 0, 0) };
            outerStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

            var innerStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            innerStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

            var grid = new Grid
            {
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            // There are six auto-height rows: name; code and app number; captions; values; reason
            // caption; reason text.
            for (int row = 0; row < 6; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // The star weights 1:3:3:3 split the width into tenths. For example, on 300 units the
            // check column gets 30 and each text column gets 90.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            var checkImage = new CachedImage
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            checkImage.SetBinding(CachedImage.SourceProperty, "CheckSelect");
            checkImage.SetBinding(Element.ClassIdProperty, "TapId");
            // The image takes the same Enable binding as the row, so disabling an item affects
            // both.
            checkImage.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            imageTap.Tapped += img_Tapped;
            checkImage.GestureRecognizers.Add(imageTap);

            var checkStack = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            checkStack.Children.Add(checkImage);
            Grid.SetRow(checkStack, 0);
            Grid.SetColumn(checkStack, 0);
            // Spanning rows 0 to 4 keeps the check image beside everything except the last row,
            // which holds the reason text.
            Grid.SetRowSpan(checkStack, 5);
            grid.Children.Add(checkStack);

            var nameStack = new StackLayout();
            nameStack.Children.Add(CreateLabel("FormMediumLabel", bindingPath: "Emp_Nm"));
            Grid.SetRow(nameStack, 0);
            Grid.SetColumn(nameStack, 1);
            Grid.SetColumnSpan(nameStack, 3);
            grid.Children.Add(nameStack);

            var codeStack = new StackLayout();
            var codeLabel = CreateLabel("FormSmallLabel", bindingPath: "Emp_Cd");
            codeLabel.FontAttributes = FontAttributes.Bold;
            codeStack.Children.Add(codeLabel);
            Grid.SetRow(codeStack, 1);
            Grid.SetColumn(codeStack, 1);
            grid.Children.Add(codeStack);

            var appNoStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            appNoStack.Children.Add(CreateLabel("FormMicroLabel", "App. No."));
            var appNoLabel = CreateLabel("FormSmallLabel", bindingPath: "AppNo");
            appNoLabel.FontAttributes = FontAttributes.Bold;
            appNoLabel.TextColor = Color.FromHex("#F15A23");
            appNoStack.Children.Add(appNoLabel);
            Grid.SetRow(appNoStack, 1);
            Grid.SetColumn(appNoStack, 2);
            Grid.SetColumnSpan(appNoStack, 2);
            grid.Children.Add(appNoStack);

            // Captions go in row 2 and their bound values sit directly below them in row 3, in
            // matching columns 1 to 3.
            AddToGrid(grid, CreateLabel("FormMicroLabel", "Attn Date :"), 2, 1);
            AddToGrid(grid, CreateLabel("FormMicroLabel", "Punch Time :"), 2, 2);
            AddToGrid(grid, CreateLabel("FormMicroLabel", "App For :"), 2, 3);
            AddToGrid(grid, CreateLabel("FormSmallLabel", bindingPath: "AttnDt"), 3, 1);
            AddToGrid(grid, CreateLabel("FormSmallLabel", bindingPath: "InOutTime"), 3, 2);
            AddToGrid(grid, CreateLabel("FormSmallLabel", bindingPath: "AppFor"), 3, 3);

            var reasonCaptionStack = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.Start };
            reasonCaptionStack.Children.Add(CreateLabel("FormMicroLabel", "Reason :"));
            Grid.SetRow(reasonCaptionStack, 4);
            Grid.SetColumn(reasonCaptionStack, 1);
            Grid.SetColumnSpan(reasonCaptionStack, 3);
            grid.Children.Add(reasonCaptionStack);

            var reasonStack = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand };
            reasonStack.Children.Add(CreateLabel("FormSmallLabel", bindingPath: "Reason"));
            Grid.SetRow(reasonStack, 5);
            Grid.SetColumn(reasonStack, 1);
            Grid.SetColumnSpan(reasonStack, 3);
            grid.Children.Add(reasonStack);

            innerStack.Children.Add(grid);
            outerStack.Children.Add(innerStack);
            rowStack.Children.Add(outerStack);

            // A 3-unit high BoxView is added under each row's content as a separator.
            var separator = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            };
            rowStack.Children.Add(separator);

            return new ViewCell { View = rowStack };
        }

        /// <summary>
        /// text sets a fixed caption, and bindingPath binds Text to a property of the row's item;
        /// callers here pass one or the other. The style is set as a dynamic resource, so styleKey
        /// is looked up in the app's resources.
        /// </summary>
        private static Label CreateLabel(string styleKey, string text = null, string bindingPath = null)
        {
            var label = new Label();
            if (text != null)
            {
                label.Text = text;
            }
            if (bindingPath != null)
            {
                label.SetBinding(Label.TextProperty, bindingPath);
            }
            label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
            return label;
        }

        /// <summary>
        /// Places the label in a single cell with no row or column span.
        /// </summary>
        private static void AddToGrid(Grid grid, Label label, int row, int column)
        {
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            grid.Children.Add(label);
        }

        private async void OnItemTapped(object sender, EventArgs e)
        {
            // The sender is the row StackLayout, and its ClassId holds the bound TapId string that
            // is passed on to the popup.
            var tappedItem = ((StackLayout)sender).ClassId; // here we can access Row Object
            await Navigation.PushPopupAsync(new ApplicationApprovalPopUp(tappedItem));
        }

        private void Check_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
        }

        /// <summary>
        /// The tapped image's own Aspect serves as a two-state flag. Center leads to marking items,
        /// and any other value leads to resetting them. Images are created with Fill, so the first
        /// tap takes the else branch and sets Center.
        /// </summary>
        private void img_Tapped(object sender, EventArgs e)
        {
            var boolS = ((CachedImage)sender).Aspect;
            if (boolS == Aspect.Center)
            {
                ((CachedImage)sender).Aspect = Aspect.Fill;
                // OfType skips entries that are not ApplicationApprovalModel. ItemsSource must
                // already be set, as BindData does on success, because OfType throws on a null
                // source.
                var items = lsv_EmpInfo.ItemsSource.OfType<ApplicationApprovalModel>();

                foreach (var item in items)
                {
                    // Items whose Act equals 1 are left untouched; every other item gets the
                    // Check_Square image and is disabled.
                    if (item.Act!=1)
                    {
                        item.CheckSelect = ImageSource.FromResource("HRMS.Images.Check_Square.png");
                        item.Enable = false;
                    }
                }
            }
            else
            {
                ((CachedImage)sender).Aspect = Aspect.Center;
                var items = lsv_EmpInfo.ItemsSource.OfType<ApplicationApprovalModel>();

                // This branch resets every item, whatever its Act, to the CheckSquare image and
                // enables it.
                foreach (var item in items)
                {
                    
                        item.CheckSelect = ImageSource.FromResource("HRMS.Images.CheckSquare.png");
                        item.Enable = true;
                    
                }
            }
        }

        /// <summary>
        /// Opens the Leave_Approval popup over this page without changing the page's list.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        { 
            await Navigation.PushPopupAsync(new Leave_Approval());
        }
    }
}
