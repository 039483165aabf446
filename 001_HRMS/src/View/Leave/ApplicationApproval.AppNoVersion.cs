/*
 * Builds the leave-application approval page for one application number and defines how each
 * application row in its list is drawn. The constructor stores the application number and device
 * token, attaches a LeaveViewModel as the binding context and sets a translated title. Each time
 * the page appears, OnAppearing shows a loading popup and then calls GetAppDetail.
 * CreateApplicationCell builds one row in code: a ten-part-wide grid of bound labels with a
 * tappable check image. It uses CreateLabel, FindStyle and AddToGrid to style and place each
 * label.
 */
using FFImageLoading.Forms;
using HRMS.AppResource;
using HRMS.Models.Leave;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.AppResource.Localizer;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationApproval : ContentPage
    {
        List<Att_App_hqdtls> Approverdata;
        /// <summary>
        /// One LoadingPopup is created in the constructor and reused, so every appearance pushes
        /// the same instance rather than a new one.
        /// </summary>
        LoadingPopup popup;
        string deviceToken = string.Empty;
        /// <summary>
        /// Both strings start empty and are filled only from the constructor arguments.
        /// </summary>
        string APP_NO = string.Empty;
        public ApplicationApproval(string AppNo, string DeviceToken)
        {
            InitializeComponent();
            popup = new LoadingPopup();
            // Only CompCode is read from this instance, so the translated title can vary by
            // company code.
            Preference resourcepath = Preference.GetInstance();
            deviceToken = DeviceToken;
            APP_NO = AppNo;
            BindingContext = new LeaveViewModel();
            // The title is the translated text, a space, then the number; for AppNo "123" it ends
            // in " 123".
            this.Title = Translate(TextResources.ApprovalForLeaveRequestFrom, resourcepath.CompCode) + " " + AppNo;

        }

        protected override void OnAppearing()
        {
            var popupNavigation = Rg.Plugins.Popup.Services.PopupNavigation.Instance;
            // The loading popup is pushed only when no popup of any kind is on the Rg popup stack,
            // so a second appearance cannot stack another copy.
            if (popupNavigation.PopupStack.Count == 0)
            {
                // The push is not awaited, so GetAppDetail below starts while the popup is still
                // opening.
                Navigation.PushPopupAsync(popup);
            }
            GetAppDetail();
            base.OnAppearing();
        }

        private void GetAppDetail()
        {
        }

        // Item cell of the application list, used as new DataTemplate(CreateApplicationCell).
        private ViewCell CreateApplicationCell()
        {
            var cellLayout = new StackLayout();
            // The whole cell and the check image both bind ClassId to TapId, so either tap source
            // carries the row's TapId.
            cellLayout.SetBinding(Element.ClassIdProperty, "TapId");
            // When a row's Enable is false, the cell is disabled, and so are the controls inside
            // it.
            cellLayout.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            itemTap.Tapped += OnItemTapped;
            cellLayout.GestureRecognizers.Add(itemTap);

            // The 4-unit left padding leaves a strip of this stack's BgMainStackColor visible
            // beside the inner stack, which paints BgColor behind the content.
            var mainStack = new StackLayout { Padding = new Thickness(4, 0, 0, 0) };
            mainStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

            var contentStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            contentStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

            var grid = new Grid
            {
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            // Six auto-height rows: name and code/app no. in rows 0–1, date captions and values in
            // rows 2–3, reason and pending-at captions and values in rows 4–5.
            for (int i = 0; i < 6; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // Star widths 1:3:3:3 split the width into ten parts. On a 300-unit grid the check
            // column gets 30 and each text column gets 90.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            var checkStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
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
            // Tapping the image raises img_Tapped, separate from OnItemTapped on the whole cell.
            imageTap.Tapped += img_Tapped;
            checkImage.GestureRecognizers.Add(imageTap);
            checkStack.Children.Add(checkImage);
            // The check image sits in column 0 and spans rows 0–4, giving it a narrow column
            // beside most of the text.
            AddToGrid(grid, checkStack, 0, 0, 1, 5);

            var nameStack = new StackLayout();
            var nameLabel = CreateLabel("FormMediumLabel");
            nameLabel.SetBinding(Label.TextProperty, "Emp_Nm");
            nameStack.Children.Add(nameLabel);
            // The name is in row 0 and spans columns 1–3, the full text width.
            AddToGrid(grid, nameStack, 0, 1, 3);

            var codeStack = new StackLayout();
            var codeLabel = CreateLabel("FormSmallLabel");
            codeLabel.SetBinding(Label.TextProperty, "Emp_Cd");
            codeLabel.FontAttributes = FontAttributes.Bold;
            codeStack.Children.Add(codeLabel);
            AddToGrid(grid, codeStack, 1, 1);

            var appNoStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            var appNoCaption = CreateLabel("FormMicroLabel");
            appNoCaption.Text = "App. No.";
            appNoStack.Children.Add(appNoCaption);
            var appNoLabel = CreateLabel("FormSmallLabel");
            appNoLabel.SetBinding(Label.TextProperty, "AppNo");
            appNoLabel.FontAttributes = FontAttributes.Bold;
            appNoLabel.TextColor = Color.FromRgb(241, 90, 35);
            appNoStack.Children.Add(appNoLabel);
            // The app number shares row 1 with the employee code, starting at column 2 and
            // spanning two columns.
            AddToGrid(grid, appNoStack, 1, 2, 2);

            // Captions in row 2 line up column by column over their bound values in row 3.
            var appDateCaption = CreateLabel("FormMicroLabel");
            appDateCaption.Text = "App Date :";
            AddToGrid(grid, appDateCaption, 2, 1);

            var attnDateCaption = CreateLabel("FormMicroLabel");
            attnDateCaption.Text = "Attn Date :";
            AddToGrid(grid, attnDateCaption, 2, 2);

            var appForCaption = CreateLabel("FormMicroLabel");
            appForCaption.Text = "App For :";
            AddToGrid(grid, appForCaption, 2, 3);

            var appDateLabel = CreateLabel("FormSmallLabel");
            appDateLabel.SetBinding(Label.TextProperty, "AppDt");
            AddToGrid(grid, appDateLabel, 3, 1);

            var attnDateLabel = CreateLabel("FormSmallLabel");
            attnDateLabel.SetBinding(Label.TextProperty, "AttnDt");
            AddToGrid(grid, attnDateLabel, 3, 2);

            var appForLabel = CreateLabel("FormSmallLabel");
            appForLabel.SetBinding(Label.TextProperty, "AppFor");
            AddToGrid(grid, appForLabel, 3, 3);

            var reasonCaptionStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            var reasonCaption = CreateLabel("FormMicroLabel");
            reasonCaption.Text = "Reason :";
            reasonCaptionStack.Children.Add(reasonCaption);
            // The reason caption and its value in row 5 each span columns 1–2, leaving column 3
            // for the pending-at pair.
            AddToGrid(grid, reasonCaptionStack, 4, 1, 2);

            var pendingAtCaptionStack = new StackLayout
            {
                StyleId = "lbllcegpendingat",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            var pendingAtCaption = CreateLabel("FormMicroLabel");
            pendingAtCaption.Text = "Pending At :";
            pendingAtCaptionStack.Children.Add(pendingAtCaption);
            AddToGrid(grid, pendingAtCaptionStack, 4, 3, 2);

            var reasonStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var reasonLabel = CreateLabel("FormSmallLabel");
            reasonLabel.SetBinding(Label.TextProperty, "Reason");
            reasonStack.Children.Add(reasonLabel);
            AddToGrid(grid, reasonStack, 5, 1, 2);

            var pendingAtStack = new StackLayout
            {
                StyleId = "lcegpendingat",
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            var pendingAtLabel = CreateLabel("FormSmallLabel");
            pendingAtLabel.SetBinding(Label.TextProperty, "PendingAt");
            pendingAtStack.Children.Add(pendingAtLabel);
            AddToGrid(grid, pendingAtStack, 5, 3, 2);

            contentStack.Children.Add(grid);
            mainStack.Children.Add(contentStack);
            cellLayout.Children.Add(mainStack);

            // The 3-unit BoxView gets no color here, so any visible separator color must come from
            // elsewhere.
            var separator = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            };
            cellLayout.Children.Add(separator);

            // The cell's binding context is each list item, so every SetBinding path above is read
            // from that item.
            return new ViewCell { View = cellLayout };
        }

        private Label CreateLabel(string styleKey)
        {
            // The style is resolved when the label is created, so a missing key fails here rather
            // than at render time.
            return new Label { Style = FindStyle(styleKey) };
        }

        private Style FindStyle(string key)
        {
            // Page-level resources take precedence; the application dictionary is consulted only
            // when the page lacks the key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                // The cast throws if the resource found under the key is not a Style.
                return (Style)value;
            }
            return (Style)Xamarin.Forms.Application.Current.Resources[key];
        }

        private static void AddToGrid(Grid grid, Xamarin.Forms.View child, int row, int column, int columnSpan = 1, int rowSpan = 1)
        {
            Grid.SetRow(child, row);
            Grid.SetColumn(child, column);
            // Spans of 1 are left at the Grid default, so only real spans are set. For example,
            // AddToGrid(grid, x, 1, 2, 2) sets row 1, column 2 and column span 2.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(child, columnSpan);
            }
            if (rowSpan > 1)
            {
                Grid.SetRowSpan(child, rowSpan);
            }
            grid.Children.Add(child);
        }
    }
}
