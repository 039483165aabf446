/*
 * Builds in code the list cell for one leave-application notification. It lays out labels bound to
 * the item's Emp_Nm, AppNo, FromDt, ToDt, NoOfLeave, Reason and TypeName in a seven-row,
 * three-column grid, then wraps the grid in a white card with an accent strip on its left and a
 * 3-unit spacer below. CreateNotificationTemplate wraps CreateNotificationCell in a DataTemplate,
 * so a new cell is built each time the template is used. Small helpers place views in grid cells,
 * create bound labels and look up named styles.
 */
using System;

using HRMS.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using HRMS.AppResource;
using Newtonsoft.Json;
using HRMS.Model;
using HRMS.View.LeaveMgnt;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
        #region Constructor
        public NotificationDetailsPage()
        {

        }
        #endregion

        #region Item Template
        /// <summary>
        /// Shared by the App No. value text and the strip behind the card, so both stay the same
        /// orange.
        /// </summary>
        private static readonly Color AccentColor = Color.FromHex("#F15A23");

        private DataTemplate CreateNotificationTemplate()
        {
            // The method group is passed rather than a built cell, so the template calls
            // CreateNotificationCell for each new cell and never reuses one.
            return new DataTemplate(CreateNotificationCell);
        }

        private ViewCell CreateNotificationCell()
        {
            var grid = new Grid
            {
                Padding = new Thickness(10, 3, 3, 3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ColumnSpacing = 0
            };
            // Every row sizes to its content; row 1 gets no children, so it holds no content
            // between the name line and the date captions.
            for (int row = 0; row < 7; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            for (int column = 0; column < 3; column++)
            {
                // Equal star weights give the three columns equal shares of the width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            }

            var employeeName = new Label
            {
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold
            };
            employeeName.SetBinding(Label.TextProperty, "Emp_Nm");
            var nameLayout = new StackLayout();
            nameLayout.Children.Add(employeeName);
            // Spanning all three columns gives the employee name the full card width.
            AddToGrid(grid, nameLayout, 0, 0, 3);

            var appNoValue = new Label
            {
                Style = GetStyle("FormSmallLabel"),
                FontAttributes = FontAttributes.Bold,
                TextColor = AccentColor
            };
            appNoValue.SetBinding(Label.TextProperty, "AppNo");
            var appNoLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            appNoLayout.Children.Add(new Label { Text = "App. No.", Style = GetStyle("FormMicroLabel") });
            appNoLayout.Children.Add(appNoValue);
            // Placed in the top row's last column, alongside the name row.
            AddToGrid(grid, appNoLayout, 0, 2);

            // Rows 2 and 3 pair each caption with the bound value directly beneath it in the same
            // column.
            AddToGrid(grid, new Label { Text = "From", Style = GetStyle("FormMicroLabel") }, 2, 0);
            AddToGrid(grid, new Label { Text = "To", Style = GetStyle("FormMicroLabel") }, 2, 1);
            AddToGrid(grid, new Label { Text = "Leave Days", Style = GetStyle("FormMicroLabel") }, 2, 2);

            AddToGrid(grid, CreateBoundLabel("FromDt"), 3, 0);
            AddToGrid(grid, CreateBoundLabel("ToDt"), 3, 1);
            AddToGrid(grid, CreateBoundLabel("NoOfLeave"), 3, 2);

            // EndAndExpand pushes the Reason caption to the bottom of its row so it sits just
            // above the reason text.
            var reasonCaptionLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            reasonCaptionLayout.Children.Add(new Label { Text = "Reason", Style = GetStyle("FormMicroLabel") });
            AddToGrid(grid, reasonCaptionLayout, 4, 0, 3);

            var reasonLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            reasonLayout.Children.Add(CreateBoundLabel("Reason"));
            AddToGrid(grid, reasonLayout, 5, 0, 3);

            var leaveTypeLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            leaveTypeLayout.Children.Add(new Label { Text = "Leave Type :", Style = GetStyle("FormMicroLabel") });
            leaveTypeLayout.Children.Add(CreateBoundLabel("TypeName"));
            // Spans only the first two columns of the last row, leaving the third empty.
            AddToGrid(grid, leaveTypeLayout, 6, 0, 2);

            var cardLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.Start
            };
            cardLayout.Children.Add(grid);

            // A left padding of 5 over the accent background leaves a 5-unit accent strip visible
            // beside the white card.
            var accentLayout = new StackLayout
            {
                Padding = new Thickness(5, 0, 0, 0),
                BackgroundColor = AccentColor
            };
            accentLayout.Children.Add(cardLayout);

            var rootLayout = new StackLayout();
            rootLayout.Children.Add(accentLayout);
            // A 3-unit-high box after the card separates it from the next cell in the list.
            rootLayout.Children.Add(new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 3
            });

            return new ViewCell { View = rootLayout };
        }

        /// <summary>
        /// Every bound value uses the FormSmallLabel style; only the binding path differs.
        /// </summary>
        private Label CreateBoundLabel(string path)
        {
            var label = new Label { Style = GetStyle("FormSmallLabel") };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// The row, column and span are attached properties read by the grid, so they are set on
        /// the view before it is added; a span of 1 is the default and is left unset.
        /// </summary>
        private static void AddToGrid(Grid grid, Xamarin.Forms.View view, int row, int column, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            grid.Children.Add(view);
        }

        private Style GetStyle(string key)
        {
            // The page's own dictionary is checked first; if it is null or lacks the key, the
            // application dictionary is used, and its indexer throws if the key is missing there
            // too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Style)value;
            }
            return (Style)Application.Current.Resources[key];
        }
        #endregion
    }
}
