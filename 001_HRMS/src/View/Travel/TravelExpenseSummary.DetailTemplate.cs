/*
 * Builds the expense list's row template in code, where each row is a ViewCell holding a grid of
 * four equal-width columns. Each column holds a label bound to one field of the row's item. Every
 * label takes the "GridListLabel" style, looked up first in the page's resources and then in the
 * application's.
 */
using HRMS.APIResponseModel;
using HRMS.DataAccess.DatabaseManager;
using HRMS.Model;
using HRMS.Model.Travel;
using HRMS.ViewModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlFilePath("View\\Travel\\TravelExpenseSummary.xaml")]
    public partial class TravelExpenseSummary : ContentPage
    {
        // Row template of the expense list: date, eligible, claimed and approved amount.
        private DataTemplate CreateExpenseDetailTemplate()
        {
            // The factory runs once for each cell the list creates, so each row gets its own grid
            // and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                grid.Children.Add(CreateExpenseDetailLabel("ExpenseDate", 0));
                grid.Children.Add(CreateExpenseDetailLabel("EligibleAmount", 1));
                grid.Children.Add(CreateExpenseDetailLabel("ExpenseAmount", 2));
                grid.Children.Add(CreateExpenseDetailLabel("ApproveAmount", 3));

                return new ViewCell { View = grid };
            });
        }

        private Label CreateExpenseDetailLabel(string path, int column)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            // The path is resolved against the row's BindingContext, which is the list item shown
            // in that row.
            label.SetBinding(Label.TextProperty, path);
            label.Style = FindGridListLabelStyle();
            return label;
        }

        private Style FindGridListLabelStyle()
        {
            const string key = "GridListLabel";
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Style)value;
            }
            // The indexer throws if the key is missing here too, and the cast throws if the value
            // is not a Style.
            return (Style)Application.Current.Resources[key];
        }
    }
}
