/*
 * Builds the approval page in code: a filter row, a hidden select-all/approve/reject bar, and nine
 * hidden lists sharing the third row with the no-record notice and a busy indicator.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Net.Http;
// using Xamarin.Forms.PlatformConfiguration.AppleSpecific;
using HRMS.AppResource;
using HRMS.Controls;
// using HRMS.Model;
// using HRMS.Services;
// using HRMS.Services.Classes;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
// using HRMS.ViewModel.Leave;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms.Internals;
// using HRMS.Convertors;

namespace HRMS.View.Leave
{
    public partial class ApplicationApproval : ContentPage
    {
        /// <summary>
        /// Each list's template loader gets its template, list, layouts and page through
        /// parentValues, which is assigned after the DataTemplate wraps that loader's
        /// LoadDataTemplate.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(Page.BackgroundImageProperty, AppResources.BackgroundImage);
            Padding = new OnIdiom<Thickness> { Phone = new Thickness(10, 10, 10, 10), Tablet = new Thickness(20, 20, 20, 20) };

            var rootGrid = new Grid();

            MainGrid = new Grid();
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Application type and role type filters
            var filterGrid = new Grid();
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            filterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            filterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            var lblApplicationType = new Label
            {
                Text = AppResources.LApplicationType,
                Style = (Style)Application.Current.Resources["FormKeyLabel"]
            };
            filterGrid.Children.Add(lblApplicationType, 0, 0);

            PckrApplicationType = new MyPicker
            {
                Title = "Application Type",
                Style = (Style)Application.Current.Resources["Picker"]
            };
            filterGrid.Children.Add(PckrApplicationType, 0, 1);

            lblRoleType = new Label
            {
                Text = AppResources.LRoleType,
                Style = (Style)Application.Current.Resources["FormKeyLabel"]
            };
            filterGrid.Children.Add(lblRoleType, 1, 0);

            PckrRoleType = new MyPicker
            {
                Title = "Role Type",
                Style = (Style)Application.Current.Resources["Picker"],
                IsVisible = false
            };
            filterGrid.Children.Add(PckrRoleType, 1, 1);

            MainGrid.Children.Add(filterGrid, 0, 0);

            // Select all, approve and reject
            stkForApproveReject = new StackLayout { Padding = new Thickness(4, 0, 0, 0) };
            var buttonsHost = new StackLayout();

            grdButtons = new Grid
            {
                Padding = new Thickness(3),
                VerticalOptions = LayoutOptions.Center,
                ColumnSpacing = 0,
                IsVisible = false
            };
            grdButtons.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grdButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            grdButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            var selectAllImageHost = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            imgSelectAll = new Image
            {
                Source = "check_nor.png",
                Aspect = Aspect.Fill,
                ClassId = "false"
            };
            selectAllImageHost.Children.Add(imgSelectAll);
            grdButtons.Children.Add(selectAllImageHost, 0, 0);

            var selectAllLabelHost = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            lblSelectAll = new Label
            {
                Text = "Select All",
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                ClassId = "false"
            };
            selectAllLabelHost.Children.Add(lblSelectAll);
            grdButtons.Children.Add(selectAllLabelHost, 1, 0);

            var actionGrid = new Grid();
            actionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            btnApprove = new Button
            {
                Text = "Approve",
                Style = (Style)Application.Current.Resources["ButtonNormal"]
            };
            btnApprove.Clicked += btnApprove_Clicked;
            actionGrid.Children.Add(btnApprove, 0, 0);

            btnReject = new Button
            {
                Text = "Reject",
                Style = (Style)Application.Current.Resources["ButtonCancel"]
            };
            btnReject.Clicked += btnReject_Clicked;
            actionGrid.Children.Add(btnReject, 1, 0);

            grdButtons.Children.Add(actionGrid, 2, 0);
            buttonsHost.Children.Add(grdButtons);
            stkForApproveReject.Children.Add(buttonsHost);
            MainGrid.Children.Add(stkForApproveReject, 0, 1);

            // No record notice
            stkForNoRecordFound = new Frame
            {
                Style = (Style)Application.Current.Resources["NoRecordFrameStyle"],
                Content = new Label
                {
                    TextColor = Color.FromHex("#585858"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "'No record(s) found for Approval.'"
                }
            };
            MainGrid.Children.Add(stkForNoRecordFound, 0, 2);

            // Notification lists
            AbsMain = new AbsoluteLayout { BackgroundColor = Color.Transparent };

            ListView CreateNotificationList()
            {
                var list = new ListView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HasUnevenRows = true,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    SeparatorVisibility = SeparatorVisibility.None,
                    BackgroundColor = Color.Transparent,
                    IsVisible = false
                };
                AbsoluteLayout.SetLayoutFlags(list, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(list, new Rectangle(0, 0, 1, 1));
                return list;
            }

            lstLeaveNotificationDetails = CreateNotificationList();
            var leaveLoader = new LeaveNotificationDetailsTemplate { root = this };
            var leaveTemplate = new DataTemplate(leaveLoader.LoadDataTemplate);
            leaveLoader.parentValues = new object[] { leaveTemplate, lstLeaveNotificationDetails, AbsMain, MainGrid, rootGrid, this };
            lstLeaveNotificationDetails.ItemTemplate = leaveTemplate;
            AbsMain.Children.Add(lstLeaveNotificationDetails);

            lstLeaveNotificationDetailsNew = CreateNotificationList();
            var leaveNewLoader = new LeaveNotificationDetailsNewTemplate { root = this };
            var leaveNewTemplate = new DataTemplate(leaveNewLoader.LoadDataTemplate);
            leaveNewLoader.parentValues = new object[] { leaveNewTemplate, lstLeaveNotificationDetailsNew, AbsMain, MainGrid, rootGrid, this };
            lstLeaveNotificationDetailsNew.ItemTemplate = leaveNewTemplate;
            AbsMain.Children.Add(lstLeaveNotificationDetailsNew);

            lstMissPunchNotificationDetails = CreateNotificationList();
            var missPunchLoader = new MissPunchNotificationDetailsTemplate { root = this };
            var missPunchTemplate = new DataTemplate(missPunchLoader.LoadDataTemplate);
            missPunchLoader.parentValues = new object[] { missPunchTemplate, lstMissPunchNotificationDetails, AbsMain, MainGrid, rootGrid, this };
            lstMissPunchNotificationDetails.ItemTemplate = missPunchTemplate;
            AbsMain.Children.Add(lstMissPunchNotificationDetails);

            lstCOFFNotificationDetails = CreateNotificationList();
            var coffLoader = new COFFNotificationDetailsTemplate { root = this };
            var coffTemplate = new DataTemplate(coffLoader.LoadDataTemplate);
            coffLoader.parentValues = new object[] { coffTemplate, lstCOFFNotificationDetails, AbsMain, MainGrid, rootGrid, this };
            lstCOFFNotificationDetails.ItemTemplate = coffTemplate;
            AbsMain.Children.Add(lstCOFFNotificationDetails);

            lstCOFFNotificationDetailsNew = CreateNotificationList();
            var coffNewLoader = new COFFNotificationDetailsNewTemplate { root = this };
            var coffNewTemplate = new DataTemplate(coffNewLoader.LoadDataTemplate);
            coffNewLoader.parentValues = new object[] { coffNewTemplate, lstCOFFNotificationDetailsNew, AbsMain, MainGrid, rootGrid, this };
            lstCOFFNotificationDetailsNew.ItemTemplate = coffNewTemplate;
            AbsMain.Children.Add(lstCOFFNotificationDetailsNew);

            lstODNotificationDetails = CreateNotificationList();
            var odLoader = new ODNotificationDetailsTemplate { root = this };
            var odTemplate = new DataTemplate(odLoader.LoadDataTemplate);
            odLoader.parentValues = new object[] { odTemplate, lstODNotificationDetails, AbsMain, MainGrid, rootGrid, this };
            lstODNotificationDetails.ItemTemplate = odTemplate;
            AbsMain.Children.Add(lstODNotificationDetails);

            lstODNotificationDetailsNew = CreateNotificationList();
            var odNewLoader = new ODNotificationDetailsNewTemplate { root = this };
            var odNewTemplate = new DataTemplate(odNewLoader.LoadDataTemplate);
            odNewLoader.parentValues = new object[] { odNewTemplate, lstODNotificationDetailsNew, AbsMain, MainGrid, rootGrid, this };
            lstODNotificationDetailsNew.ItemTemplate = odNewTemplate;
            AbsMain.Children.Add(lstODNotificationDetailsNew);

            lstLCEGNotificationDetails = CreateNotificationList();
            var lcegLoader = new LCEGNotificationDetailsTemplate { root = this };
            var lcegTemplate = new DataTemplate(lcegLoader.LoadDataTemplate);
            lcegLoader.parentValues = new object[] { lcegTemplate, lstLCEGNotificationDetails, AbsMain, MainGrid, rootGrid, this };
            lstLCEGNotificationDetails.ItemTemplate = lcegTemplate;
            AbsMain.Children.Add(lstLCEGNotificationDetails);

            lstLCEGNotificationDetailsNew = CreateNotificationList();
            var lcegNewLoader = new LCEGNotificationDetailsNewTemplate { root = this };
            var lcegNewTemplate = new DataTemplate(lcegNewLoader.LoadDataTemplate);
            lcegNewLoader.parentValues = new object[] { lcegNewTemplate, lstLCEGNotificationDetailsNew, AbsMain, MainGrid, rootGrid, this };
            lstLCEGNotificationDetailsNew.ItemTemplate = lcegNewTemplate;
            AbsMain.Children.Add(lstLCEGNotificationDetailsNew);

            actIndicator2 = new ActivityIndicator
            {
                Style = (Style)Application.Current.Resources["ActivityIndicator"]
            };
            AbsoluteLayout.SetLayoutFlags(actIndicator2, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(actIndicator2, new Rectangle(0, 0, 1, 1));
            AbsMain.Children.Add(actIndicator2);

            MainGrid.Children.Add(AbsMain, 0, 2);
            rootGrid.Children.Add(MainGrid);

            actIndicator1 = new ActivityIndicator
            {
                Style = (Style)Application.Current.Resources["ActivityIndicator"]
            };
            rootGrid.Children.Add(actIndicator1);

            Content = rootGrid;
        }
    }
}
