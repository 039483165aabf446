/*
 * Builds, in code, the row template for an expense summary list. Each row is a ViewCell with a
 * four-column, equal-width grid of labels bound to the expense date and the eligible, expense and
 * approved amounts. Every label gets the shared summary style, looked up first in the page's
 * resources and then in the application's.
 */
namespace HRMS.View.Travel{
    using Rg.Plugins.Popup.Services;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        private const string SummaryLabelStyleKey = "GridSummaryLabel";

        private DataTemplate CreateExpenseSummaryTemplate() {
            // The factory runs for each cell the list creates, so every row gets its own grid and
            // labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                grid.Children.Add(CreateSummaryLabel("ExpenseDate", 0));
                grid.Children.Add(CreateSummaryLabel("EligibleAmount", 1));
                grid.Children.Add(CreateSummaryLabel("ExpenseAmount", 2));
                grid.Children.Add(CreateSummaryLabel("ApproveAmount", 3));

                return new ViewCell { View = grid };
            });
        }

        private Label CreateSummaryLabel(string path, int column) {
            var label = new Label();
            Grid.SetColumn(label, column);
            // The path is resolved against the row's binding context, so the item needs a property
            // with this exact name.
            label.SetBinding(Label.TextProperty, path);
            label.Style = FindStyle(SummaryLabelStyleKey);
            return label;
        }

        private Style FindStyle(string key) {
            object value;
            // Page resources take precedence. If the key exists but holds a non-Style value, the
            // method returns null without checking the application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Returning null leaves labels with their default appearance.
            return null;
        }
    }
}
