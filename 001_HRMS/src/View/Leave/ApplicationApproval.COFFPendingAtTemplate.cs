/*
 * Builds, in code, the list cell for one pending application row, showing employee name and code,
 * application number, from date, total OT hours, number of C-Off, reason and the pending-at value,
 * each bound by path to the row's data object. Taps on the whole row go to the enclosing page's
 * OnItemTapped, and taps on the selection image go to its img_Tapped. Both tapped elements carry
 * the row's TapId in ClassId, so the handlers can tell which row was hit. Label styles come from
 * FindStyle, which looks in the page referenced by root first and then in the application's
 * resources.
 */
using FFImageLoading.Forms;
using HRMS.CommanMethod;
using HRMS.Controls;
using HRMS.custom;
using HRMS.Model;
using Plugin.Geolocator;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationApproval : ContentPage
    {
        private sealed partial class COFFPendingAtTemplate
        {
            /// <summary>
            /// Each call builds a new set of controls and a new name scope, so every cell owns its
            /// own instances. The binding paths are resolved against whatever BindingContext the
            /// list gives the returned ViewCell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var view = new ViewCell();
                // Each call registers the same two names, so each cell needs its own scope.
                // Registering a name twice in one scope throws.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(view, nameScope);

                var cellLayout = new StackLayout();
                // ClassId carries the row's TapId so OnItemTapped can read it from the sender.
                // IsEnabled follows the row's Enable value, which lets the data disable the row.
                cellLayout.SetBinding(Element.ClassIdProperty, new Binding("TapId"));
                cellLayout.SetBinding(VisualElement.IsEnabledProperty, new Binding("Enable"));
                var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The handler lives on the page, so the cell holds a reference to root through
                // this subscription.
                tapGestureRecognizer.Tapped += root.OnItemTapped;
                cellLayout.GestureRecognizers.Add(tapGestureRecognizer);

                var tableviewcell = new StackLayout { Padding = new Thickness(5d, 0d, 0d, 0d) };
                // Two background colours come from the data: BgMainStackColor for the padded outer
                // stack and BgColor for the inner grey stack. The 5-unit left padding leaves a
                // strip of the outer colour beside the inner one.
                tableviewcell.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BgMainStackColor"));

                var grey = new StackLayout { HorizontalOptions = LayoutOptions.Start };
                grey.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BgColor"));

                // The grid holds everything except the bottom separator, in six auto-height rows.
                // Row 0 is the name, row 1 the code and App. No., rows 2 and 3 the caption and
                // value for the date, OT hours and C-Off count, and rows 4 and 5 the caption and
                // value for reason and pending-at.
                var grid = new Grid
                {
                    Padding = new Thickness(3d),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    RowSpacing = 0d,
                    ColumnSpacing = 0d
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The star widths are 1:3:3:3, so column 0 gets a tenth of the width. For example,
                // 300 units of width split into 30, 90, 90 and 90. The narrow column is kept for
                // the selection image.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });

                var imgbtntosign = new StackLayout { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
                Grid.SetRow(imgbtntosign, 0);
                Grid.SetColumn(imgbtntosign, 0);
                // The image spans rows 0 to 4, so row 5 of column 0 is left empty.
                Grid.SetRowSpan(imgbtntosign, 5);
                var imgpColor = new CachedImage
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                // The image source follows CheckSelect, so the row data decides which selection
                // image is shown.
                imgpColor.SetBinding(CachedImage.SourceProperty, new Binding("CheckSelect"));
                // The image gets the same TapId and Enable bindings as the row, so img_Tapped can
                // identify the row from the image alone.
                imgpColor.SetBinding(Element.ClassIdProperty, new Binding("TapId"));
                imgpColor.SetBinding(VisualElement.IsEnabledProperty, new Binding("Enable"));
                var img_TappedRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                img_TappedRecognizer.Tapped += root.img_Tapped;
                imgpColor.GestureRecognizers.Add(img_TappedRecognizer);
                imgbtntosign.Children.Add(imgpColor);
                grid.Children.Add(imgbtntosign);

                var Emp_Nm = new StackLayout { Orientation = StackOrientation.Vertical };
                Grid.SetRow(Emp_Nm, 0);
                Grid.SetColumn(Emp_Nm, 1);
                // The name spans columns 1 to 3, the full width beside the image.
                Grid.SetColumnSpan(Emp_Nm, 3);
                var bind_Emp_Nm = new Label { Style = FindStyle("FormMediumLabel") };
                bind_Emp_Nm.SetBinding(Label.TextProperty, new Binding("Emp_Nm"));
                Emp_Nm.Children.Add(bind_Emp_Nm);
                grid.Children.Add(Emp_Nm);

                var AppEmpCd = new StackLayout();
                Grid.SetRow(AppEmpCd, 1);
                Grid.SetColumn(AppEmpCd, 1);
                var bind_AppEmpCd = new Label { Style = FindStyle("FormSmallLabel"), FontAttributes = FontAttributes.Bold };
                bind_AppEmpCd.SetBinding(Label.TextProperty, new Binding("AppEmpCd"));
                AppEmpCd.Children.Add(bind_AppEmpCd);
                grid.Children.Add(AppEmpCd);

                var AppNo = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(AppNo, 1);
                Grid.SetColumn(AppNo, 2);
                // The App. No. caption and its value sit side by side in one horizontal stack,
                // which spans columns 2 and 3.
                Grid.SetColumnSpan(AppNo, 2);
                var appNoCaption = new Label { Text = "App. No.", Style = FindStyle("FormMicroLabel") };
                AppNo.Children.Add(appNoCaption);
                var bind_AppNo = new Label
                {
                    Style = FindStyle("FormSmallLabel"),
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromRgb(241, 90, 35)
                };
                bind_AppNo.SetBinding(Label.TextProperty, new Binding("AppNo"));
                AppNo.Children.Add(bind_AppNo);
                grid.Children.Add(AppNo);

                // The captions in row 2 are fixed text. Their bound values sit directly below them
                // in the same columns of row 3.
                var fromCaption = new Label { Text = "From :", Style = FindStyle("FormSmallLabel") };
                Grid.SetRow(fromCaption, 2);
                Grid.SetColumn(fromCaption, 1);
                grid.Children.Add(fromCaption);

                var hoursCaption = new Label { Text = "Total OT Hours :", Style = FindStyle("FormMicroLabel") };
                Grid.SetRow(hoursCaption, 2);
                Grid.SetColumn(hoursCaption, 2);
                grid.Children.Add(hoursCaption);

                var compOffCaption = new Label { Text = "No of C-Off :", Style = FindStyle("FormMicroLabel") };
                Grid.SetRow(compOffCaption, 2);
                Grid.SetColumn(compOffCaption, 3);
                grid.Children.Add(compOffCaption);

                var AppFromDt = new Label { Style = FindStyle("FormSmallLabel") };
                AppFromDt.SetBinding(Label.TextProperty, new Binding("AppFromDt"));
                Grid.SetRow(AppFromDt, 3);
                Grid.SetColumn(AppFromDt, 1);
                grid.Children.Add(AppFromDt);

                var TotlOTHrs = new Label { Style = FindStyle("FormSmallLabel") };
                TotlOTHrs.SetBinding(Label.TextProperty, new Binding("TotlOTHrs"));
                Grid.SetRow(TotlOTHrs, 3);
                Grid.SetColumn(TotlOTHrs, 2);
                grid.Children.Add(TotlOTHrs);

                var NoofCoff = new Label { Style = FindStyle("FormSmallLabel") };
                NoofCoff.SetBinding(Label.TextProperty, new Binding("NoofCoff"));
                Grid.SetRow(NoofCoff, 3);
                Grid.SetColumn(NoofCoff, 3);
                grid.Children.Add(NoofCoff);

                // EndAndExpand pushes the caption to the bottom of its cell, so it stays next to
                // the bound reason text in row 5.
                var Reason = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.Start };
                Grid.SetRow(Reason, 4);
                Grid.SetColumn(Reason, 1);
                Grid.SetColumnSpan(Reason, 2);
                var label = new Label { Text = "Reason :", Style = FindStyle("FormMicroLabel") };
                Reason.Children.Add(label);
                grid.Children.Add(Reason);

                var lblcoffpendingat = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.Start };
                // The element is registered under this name in the cell's scope, so it can be
                // found by name on that cell.
                nameScope.RegisterName("lblcoffpendingat", lblcoffpendingat);
                // The element gets a StyleId matching its registered name unless one is already
                // set.
                if (lblcoffpendingat.StyleId == null)
                {
                    lblcoffpendingat.StyleId = "lblcoffpendingat";
                }
                Grid.SetRow(lblcoffpendingat, 4);
                Grid.SetColumn(lblcoffpendingat, 3);
                Grid.SetColumnSpan(lblcoffpendingat, 2);
                var pendingAtCaption = new Label { Text = "Pending At :", Style = FindStyle("FormMicroLabel") };
                lblcoffpendingat.Children.Add(pendingAtCaption);
                grid.Children.Add(lblcoffpendingat);

                // StartAndExpand keeps the reason text at the top of its cell, right under its
                // caption in row 4.
                var Reason1 = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand };
                Grid.SetRow(Reason1, 5);
                Grid.SetColumn(Reason1, 1);
                Grid.SetColumnSpan(Reason1, 2);
                var bind_Reason = new Label { Style = FindStyle("FormSmallLabel") };
                bind_Reason.SetBinding(Label.TextProperty, new Binding("Reason"));
                Reason1.Children.Add(bind_Reason);
                grid.Children.Add(Reason1);

                var coffpendingat = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand };
                // The pending-at value stack is registered by name in the same way as its caption.
                nameScope.RegisterName("coffpendingat", coffpendingat);
                if (coffpendingat.StyleId == null)
                {
                    coffpendingat.StyleId = "coffpendingat";
                }
                Grid.SetRow(coffpendingat, 5);
                Grid.SetColumn(coffpendingat, 3);
                Grid.SetColumnSpan(coffpendingat, 2);
                var PendingAt1 = new Label { Style = FindStyle("FormSmallLabel") };
                // PendingAt is bound on the label inside the named stack, not on the stack itself.
                PendingAt1.SetBinding(Label.TextProperty, new Binding("PendingAt"));
                coffpendingat.Children.Add(PendingAt1);
                grid.Children.Add(coffpendingat);

                // The nesting order is grid, then grey, then tableviewcell, then cellLayout.
                // Adding in this order puts the background colours behind the grid.
                grey.Children.Add(grid);
                tableviewcell.Children.Add(grey);
                cellLayout.Children.Add(tableviewcell);

                // A 3-unit BoxView is added after the content stack, so it draws as a separator
                // below each row.
                var brown = new BoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 3d
                };
                cellLayout.Children.Add(brown);

                // The ViewCell is returned as object, and the caller is expected to use it as the
                // cell view.
                view.View = cellLayout;
                return view;
            }

            /// <summary>
            /// Page resources are searched before application resources, so a page style wins over
            /// an application style with the same key. If the key is found but holds something
            /// other than a Style, the as cast returns null. A null result leaves the label without
            /// a named style.
            /// </summary>
            Style FindStyle(string key)
            {
                object value;
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return value as Style;
                }
                // If the page has no entry for the key, the lookup falls back to the running
                // application's resources.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value as Style;
                }
                // Null is returned when neither dictionary has the key.
                return null;
            }
        }
    }
}
