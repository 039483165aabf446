/*
 * Builds the dashboard page's menu and its leave-balance list cell. The constructor fills a
 * three-entry menu list and hands it to a toolbar item. Each time the page appears, Load runs on a
 * background task that is not awaited. CreateLeaveBalanceTemplate returns a cell factory that
 * binds each cell to an item's LeaveType and LeaveBalance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.Model;
using HRMS.CustomControl;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using HRMS.AppResource;
using HRMS.Controls;
using Rg.Plugins.Popup.Services;
using HRMS.DependencyInterface;
using Plugin.Media.Abstractions;
using Plugin.Media;
using System.Net.Http.Headers;
using System.Net.Http;

namespace HRMS.View.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {
        public ObservableCollection<NoticeBoard> NoticeBoard
        {
            get; set;
        }

        public ObservableCollection<EmployeeLeaveBalance> EmployeeLeaveBalance { get; set; }

        public ObservableCollection<Holidays> HolidayList { get; set; }

        public ObservableCollection<EmployeeType> EmployeeTypeDetails { get; set; }
        /// <summary>
        /// Filled in the constructor before the toolbar item is created, so MenuData receives a
        /// list that already holds the entries.
        /// </summary>
        List<DropDown> MenuItem = new List<DropDown>();

        public List<EmployeeList> EmployeeLists { get; set; }
        public Dashboard()
        {
            InitializeComponent();


            // Each entry pairs a menu code with its display text. The order of the Add calls sets
            // the order of the entries in the list.
            MenuItem.Add(new DropDown() { MenuCode = "M001", MenuText = "Profile" });
            MenuItem.Add(new DropDown() { MenuCode = "M002", MenuText = "ChangePassword" });
            MenuItem.Add(new DropDown() { MenuCode = "M003", MenuText = "Logout" });




            NavigationPage.SetHasNavigationBar(this, false);
            var toolbarItem = new DropDownMenu
            {
                Text = "Menu",
                Order = ToolbarItemOrder.Secondary,
                Priority = 0,
                MenuData = MenuItem               
            };
            this.ToolbarItems.Add(toolbarItem);

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Not awaited, so OnAppearing returns before Load finishes, and Load runs off the UI
            // thread. Any exception Load throws is not observed here.
            Task.Run(async () =>
            {
                await Load();
            });

        }

        DataTemplate CreateLeaveBalanceTemplate()
        {
            // The factory runs once for each cell the list creates, so every cell gets its own
            // grid and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Binds ClassId to the whole bound item rather than to one of its properties.
                grid.SetBinding(Element.ClassIdProperty, new Binding("."));

                var stack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };

                var lblLeaveType = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                    TextColor = Color.FromRgb(88, 88, 88),
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                lblLeaveType.SetBinding(Label.TextProperty, "LeaveType");
                stack.Children.Add(lblLeaveType);

                // The -5 top margin pulls the balance up under the leave-type label.
                var lblBalance = new Label
                {
                    StyleId = "lblBalance",
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    TextColor = Color.Black,
                    Margin = new Thickness(0, -5, 0, 0),
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                lblBalance.SetBinding(Label.TextProperty, "LeaveBalance");
                stack.Children.Add(lblBalance);

                grid.Children.Add(stack);
                // Adds an empty padded StackLayout to the same grid cell as the labels, so it
                // overlaps them and shows no content.
                grid.Children.Add(new StackLayout { Padding = new Thickness(40, 0, 40, 0) });

                return new ViewCell { View = grid };
            });
        }
    }

}
