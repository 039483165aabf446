/*
 * Builds, in code, the cell for each leave application in the approval list and handles taps on
 * it. CreateApplicationItemCell lays out a grid of labels and a check image, all bound to
 * properties of the row's data item, with CreateItemLabel, AddToGrid and GetItemStyle doing the
 * repeated label and style work. Tapping a row runs OnItemTapped, which reads the row index from
 * the tapped view's ClassId. It marks that entry in the shared AppDataGlobal.DataChildClick2
 * collection as the only selected one. It then publishes a matching list of selection flags to
 * AppDataCollectionGlobal.CheckBoxXY.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Media;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;
using HRMS.ViewModel;
using FFImageLoading.Forms;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationApproval : ContentPage
    {
        public ApplicationApproval()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a fresh cell each time it is called, so it suits use as a list's cell factory
        /// where every row needs its own controls and gesture recognizers.
        /// </summary>
        private ViewCell CreateApplicationItemCell()
        {
            var stkForListItems = new StackLayout { StyleId = "StkForListItems" };
            // ClassId carries the row's TapId so OnItemTapped can recover the row index from the
            // sender alone, without knowing the binding context.
            stkForListItems.SetBinding(Element.ClassIdProperty, "TapId");
            stkForListItems.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            itemTap.Tapped += OnItemTapped;
            stkForListItems.GestureRecognizers.Add(itemTap);

            // The 4-unit left padding insets colorStack, so BgMainStackColor shows only as a thin
            // strip on the left edge beside the BgColor area.
            var mainStack = new StackLayout { Padding = new Thickness(4, 0, 0, 0) };
            mainStack.SetBinding(VisualElement.BackgroundColorProperty, "BgMainStackColor");

            var colorStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            colorStack.SetBinding(VisualElement.BackgroundColorProperty, "BgColor");

            var grid = new Grid
            {
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 1,
                ColumnSpacing = 0
            };
            // All rows size to their content, so a long Reason simply makes the cell taller.
            for (int row = 0; row < 7; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // Star widths split the grid 1:3:3:3; at 200 units wide that is 20 for the check
            // column and 60 each for the three data columns.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            // Check mark
            var imageStack = new StackLayout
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
            // The image source is bound to CheckImage, the file name that OnItemTapped sets, while
            // CheckSelect holds the bool flag.
            checkImage.SetBinding(CachedImage.SourceProperty, "CheckImage");
            // The image gets the same TapId and Enable bindings as the row, so a tap on the image
            // is tied to the same row and is blocked with it.
            checkImage.SetBinding(Element.ClassIdProperty, "TapId");
            checkImage.SetBinding(VisualElement.IsEnabledProperty, "Enable");
            var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            imageTap.Tapped += img_Tapped;
            checkImage.GestureRecognizers.Add(imageTap);
            imageStack.Children.Add(checkImage);
            Grid.SetRow(imageStack, 0);
            Grid.SetColumn(imageStack, 0);
            // Spanning rows 0 to 4 keeps the check mark vertically centred against the name, code,
            // caption and value rows.
            Grid.SetRowSpan(imageStack, 5);
            grid.Children.Add(imageStack);

            // Employee name
            var nameStack = new StackLayout();
            nameStack.Children.Add(CreateItemLabel("FormMediumLabel", null, "EmpNm"));
            Grid.SetRow(nameStack, 0);
            Grid.SetColumn(nameStack, 1);
            Grid.SetColumnSpan(nameStack, 3);
            grid.Children.Add(nameStack);

            // Employee code
            var codeStack = new StackLayout();
            var codeLabel = CreateItemLabel("FormSmallLabel", null, "EmpCd");
            codeLabel.FontAttributes = FontAttributes.Bold;
            codeStack.Children.Add(codeLabel);
            Grid.SetRow(codeStack, 1);
            Grid.SetColumn(codeStack, 1);
            grid.Children.Add(codeStack);

            // Application number
            var appNoStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            appNoStack.Children.Add(CreateItemLabel("FormMicroLabel", "App. No.", null));
            var appNoLabel = CreateItemLabel("FormSmallLabel", null, "AppNo");
            appNoLabel.FontAttributes = FontAttributes.Bold;
            appNoLabel.TextColor = Color.FromHex("#F15A23");
            appNoStack.Children.Add(appNoLabel);
            Grid.SetRow(appNoStack, 1);
            Grid.SetColumn(appNoStack, 2);
            Grid.SetColumnSpan(appNoStack, 2);
            grid.Children.Add(appNoStack);

            // Captions
            AddToGrid(grid, CreateItemLabel("FormMicroLabel", "From: ", null), 2, 1);
            AddToGrid(grid, CreateItemLabel("FormMicroLabel", "To :", null), 2, 2);
            AddToGrid(grid, CreateItemLabel("FormMicroLabel", "Leave Days :", null), 2, 3);

            // Values
            AddToGrid(grid, CreateItemLabel("FormSmallLabel", null, "FromDate"), 3, 1);
            AddToGrid(grid, CreateItemLabel("FormSmallLabel", null, "ToDate"), 3, 2);
            AddToGrid(grid, CreateItemLabel("FormSmallLabel", null, "NoOfLeave"), 3, 3);

            // Reason
            var reasonCaptionStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            reasonCaptionStack.Children.Add(CreateItemLabel("FormMicroLabel", "Reason", null));
            Grid.SetRow(reasonCaptionStack, 4);
            Grid.SetColumn(reasonCaptionStack, 1);
            Grid.SetColumnSpan(reasonCaptionStack, 4);
            grid.Children.Add(reasonCaptionStack);

            var reasonStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            reasonStack.Children.Add(CreateItemLabel("FormSmallLabel", null, "Reason"));
            Grid.SetRow(reasonStack, 5);
            Grid.SetColumn(reasonStack, 1);
            Grid.SetColumnSpan(reasonStack, 2);
            grid.Children.Add(reasonStack);

            colorStack.Children.Add(grid);
            mainStack.Children.Add(colorStack);
            stkForListItems.Children.Add(mainStack);

            // A 3-unit-high BoxView under each item acts as a separator between rows.
            stkForListItems.Children.Add(new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            });

            return new ViewCell { View = stkForListItems };
        }

        /// <summary>
        /// Either argument may be null; a fixed caption passes only text and a data field passes
        /// only a binding path. If both are given, the binding replaces the text once a binding
        /// context is set.
        /// </summary>
        private Label CreateItemLabel(string styleKey, string text, string bindingPath)
        {
            var label = new Label { Style = GetItemStyle(styleKey) };
            if (text != null)
            {
                label.Text = text;
            }
            if (bindingPath != null)
            {
                label.SetBinding(Label.TextProperty, bindingPath);
            }
            return label;
        }

        /// <summary>
        /// Places a single label in one cell with no span.
        /// </summary>
        private static void AddToGrid(Grid grid, Label label, int row, int column)
        {
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            grid.Children.Add(label);
        }

        /// <summary>
        /// Looks in the page's own resources first, then in the application's. A missing key, or a
        /// resource that is not a Style, gives null, and the label then keeps its default look.
        /// </summary>
        private Style GetItemStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            return null;
        }

        /// <summary>
        /// The async void handler is awaited by nothing, so any exception thrown before the catch
        /// would be lost. For that reason the whole body is inside the try.
        /// </summary>
        private async void OnItemTapped(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(() =>
                {
                    int i = 0;
                    // ClassId comes from the TapId binding, and Convert.ToInt32 throws if it is
                    // not a number, which lands in the catch below.
                    string Id = ((Xamarin.Forms.View)(sender)).ClassId;
                    var tapped = 0;
                    Integer_Globalise = (Convert.ToInt32(Id) + tapped);

                    // The parallel list is filled only when the loop reaches the tapped index. If
                    // the index matches no entry, CheckBoxXY ends up as an empty list.
                    List<AppDataGlobal.DataChildclickY> Dance = new List<AppDataGlobal.DataChildclickY>();
                    foreach (DataChildClick _CD in AppResource.AppDataGlobal.DataChildClick2)
                    {

                        // Every entry is cleared first, so after the loop at most one entry is
                        // selected.
                        _CD.CheckImage = "_hr_ico_unsel.png";
                        _CD.CheckSelect = false;

                        // Worked case: ClassId "2" with four entries leaves entries 0, 1 and 3
                        // unselected and entry 2 selected. Dance then holds four flags with only
                        // index 2 set.
                        if (Integer_Globalise == i)
                        {
                            // Dance is built to the collection's full length before indexing, so
                            // Dance[i] below is always in range.
                            for (int j = 0; j < AppResource.AppDataGlobal.DataChildClick2.Count; j++)
                            {
                                Dance.Insert(j, new AppDataGlobal.DataChildclickY()

                                {
                                    CheckImage = "_hr_ico_unsel.png",
                                    CheckSelect = false
                                });
                            }

                            _CD.CheckImage = "_hr_ico_sel.png";
                            _CD.CheckSelect = true;

                            Dance[i].CheckImage = "_hr_ico_sel.png";
                            Dance[i].CheckSelect = true;
                        }
                        i = i + 1;
                    }

                    // The list is replaced as a whole rather than edited in place, so readers of
                    // CheckBoxXY see the new selection only once it is complete.
                    AppDataCollectionGlobal.CheckBoxXY = Dance;
                });
            }
            catch (Exception ex)
            {
                // The alert body is the inner exception converted to a string, not the caught
                // exception itself.
                await DisplayAlert("Error : BFC-Report Type", Convert.ToString(ex.InnerException), "OK");
            }
        }
    }
}
