/*
 * Builds the row template for an expense list, where each row is a four-column grid of labels
 * bound to the date, eligible, expense and approved amounts. All four labels share one style,
 * looked up first in the page's resources and then in the application's.
 */
using HRMS.AppResource;
using HRMS.Modal;
using HRMS.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseSummary : ContentPage
    {
        private DataTemplate CreateExpenseItemTemplate()
        {
            // The factory runs once for each row created, so every row gets its own grid and
            // labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                // Equal star widths split the row evenly; a 400-unit row gives 100 per column.
                for (int column = 0; column < 4; column++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }

                AddGridListLabel(grid, 0, "ExpenseDate");
                AddGridListLabel(grid, 1, "EligibleAmount");
                AddGridListLabel(grid, 2, "ExpenseAmount");
                AddGridListLabel(grid, 3, "ApproveAmount");

                return new ViewCell { View = grid };
            });
        }

        private void AddGridListLabel(Grid grid, int column, string bindingPath)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, bindingPath);
            // If neither dictionary has the key, the Style is null and the label keeps its default
            // look.
            label.Style = FindStyle("GridListLabel");
            grid.Children.Add(label);
        }

        private Style FindStyle(string key)
        {
            object value;
            // The page is checked first, so a page-level style overrides an application-level one
            // with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                // If the key holds something other than a Style, this returns null without
                // checking the application resources.
                return value as Style;
            }

            var application = Application.Current;
            if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            return null;
        }
    }
}
