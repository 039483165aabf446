/*
 * Builds, in the page constructor, the row template for a list of expense entries. Each cell is a
 * four-column grid of labels showing an entry's date, eligible amount, expense amount and approved
 * amount, bound by property name to the row's item. The template is stored in dataTemplateExpense.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.Model;
using Newtonsoft.Json;
using Command = Xamarin.Forms.Command;
using HRMS.CustomControl;
using HRMS.AppResource;
using Localization;
using Plugin.Geolocator;
using System.Net.Http;
using System.Net.Http.Headers;
using HRMS.Helpers;
using Rg.Plugins.Popup.Services;
using HRMS.View.CommonPage;
using HRMS.AppResource;
using HRMS.View.Travel;
using Xamarin.Forms.Maps;
using HRMS.ResourceClass;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseSummary : ContentPage
    {
        public TravelExpenseSummary()
        {
            // InitializeComponent must run first so the page's XAML resources, including the
            // GridListLabel style, are loaded before any cell looks them up.
            InitializeComponent();

            // The lambda runs each time a cell is created, not here, so every row gets its own
            // grid and labels, and the style lookup happens at that point.
            dataTemplateExpense = new DataTemplate(() =>
            {
                ViewCell view = new ViewCell();
                // Four star columns of weight 1 share the width evenly; for example, 400 units of
                // width give each column 100.
                Grid mainGrid = new Grid { Padding = new Thickness(1, 1) };
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                Label DateText = new Label { Style = (Style)Resources["GridListLabel"] };
                // Bindings resolve against the row's BindingContext, so an item lacking the named
                // property leaves that label empty.
                DateText.SetBinding(Label.TextProperty, "ExpenseDate");

                Label EligibleAmountText = new Label { Style = (Style)Resources["GridListLabel"] };
                EligibleAmountText.SetBinding(Label.TextProperty, "EligibleAmount");

                Label ExpenseAmountText = new Label { Style = (Style)Resources["GridListLabel"] };
                ExpenseAmountText.SetBinding(Label.TextProperty, "ExpenseAmount");

                Label ApprovedAmountText = new Label { Style = (Style)Resources["GridListLabel"] };
                // The binding path is ApproveAmount, so the row item must expose a property with
                // exactly that name.
                ApprovedAmountText.SetBinding(Label.TextProperty, "ApproveAmount");

                // Children.Add(view, column, row) places all four labels in row 0, one per column
                // from left to right.
                mainGrid.Children.Add(DateText, 0, 0);
                mainGrid.Children.Add(EligibleAmountText, 1, 0);
                mainGrid.Children.Add(ExpenseAmountText, 2, 0);
                mainGrid.Children.Add(ApprovedAmountText, 3, 0);

                view.View = mainGrid;

                return view;
            });
        }
    }
}
