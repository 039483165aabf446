/*
 * Builds the row template for a list of travel expenses, where each row is a grid of four
 * equal-width columns holding one bound label each. CreateExpenseLabel binds a label to a property
 * path on the row's binding context and places it in a column. It styles the label through
 * FindStyle, which checks the page's resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;
using HRMS.Services.Travel;
using HRMS.Extensions;
using HRMS.View.Popup;

using HRMS.Model.Travel;
using HRMS.Controls;
using Xamarin.Forms.Maps;
using HRMS.ViewModel.Travel;
namespace HRMS.View.Travel
{
    public partial class TravelExpenseSummary : ContentPage
    {
        private DataTemplate CreateExpenseItemTemplate()
        {
            // The factory runs for each row created, so every row gets its own grid and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // The column index must fall in 0–3 to land in one of the four columns defined
                // above.
                grid.Children.Add(CreateExpenseLabel("ExpenseDate", 0));
                grid.Children.Add(CreateExpenseLabel("EligibleAmount", 1));
                grid.Children.Add(CreateExpenseLabel("ExpenseAmount", 2));
                grid.Children.Add(CreateExpenseLabel("ApproveAmount", 3));

                return new ViewCell { View = grid };
            });
        }

        private Label CreateExpenseLabel(string path, int column)
        {
            var label = new Label { Style = FindStyle("GridListLabel") };
            label.SetBinding(Label.TextProperty, path);
            Grid.SetColumn(label, column);
            return label;
        }

        private Style FindStyle(string key)
        {
            object value;
            // Page resources take precedence over application-wide ones. A value under the key
            // that is not a Style yields null.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Without a match, the label keeps its default look.
            return null;
        }
    }
}
