/*
 * Builds in code a list-cell template that shows one expense item as four equal columns: date,
 * eligible, claimed and approved amounts. Each label binds by property name to the cell's item,
 * and its style is looked up first in the page's resources and then in the application's.
 */
using HRMS.AppResource;
using HRMS.Helpers;
using HRMS.Model;
using HRMS.Services;
using HRMS.ViewModel.Travel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MText = Xamarin.Forms.MenuItem;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        public TravelExpenseForm()
        {
            InitializeComponent();
        }

        private DataTemplate CreateExpenseSummaryTemplate()
        {
            // The factory runs once per realized cell, so each row gets its own grid and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // Column indices 0 to 3 must stay within the four columns defined above.
                grid.Children.Add(CreateSummaryLabel("ExpenseDate", 0));
                grid.Children.Add(CreateSummaryLabel("EligibleAmount", 1));
                grid.Children.Add(CreateSummaryLabel("ExpenseAmount", 2));
                grid.Children.Add(CreateSummaryLabel("ApproveAmount", 3));

                return new ViewCell { View = grid };
            });
        }

        private Label CreateSummaryLabel(string path, int column)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            // The path resolves against the cell's BindingContext, which is the list item.
            label.SetBinding(Label.TextProperty, new Binding(path));
            label.Style = FindStyle("GridSummaryLabel");
            return label;
        }

        private Style FindStyle(string key)
        {
            // If the page has the key but its value is not a Style, this returns null without
            // checking the application resources.
            if (Resources != null && Resources.TryGetValue(key, out object local))
                return local as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object shared))
                return shared as Style;
            return null;
        }
    }
}
