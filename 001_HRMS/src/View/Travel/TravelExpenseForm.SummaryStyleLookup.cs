/*
 * Builds the row template for the expense summary list, where each row is a ViewCell holding a
 * four-column grid of labels bound to the item's date, eligible, expense and approved amounts.
 * Each label gets its style by key, looked up first in the page's resources and then in the
 * application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.HR;
using HRMS.Models;
using HRMS.ViewModel.Travel;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using HRMS.Utility;
using HRMS.DAL;
using HRMS.AppResource;
using Rg.Plugins.Popup.Services;
using HRMS.View.Utilities;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        private DataTemplate CreateExpenseSummaryTemplate()
        {
            // The factory runs for each row the list creates, so every row gets its own grid and
            // labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                // Four equal star columns split the row width evenly, a quarter each.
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

        private Label CreateSummaryLabel(string path, int column)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            // The path resolves against the row's BindingContext, the list item.
            label.SetBinding(Label.TextProperty, new Binding(path));
            label.Style = FindSummaryStyle("GridSummaryLabel");
            return label;
        }

        private Style FindSummaryStyle(string key)
        {
            object value;
            // Page resources win when both define the key; a found value that is not a Style
            // returns null without checking the application.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Null leaves the label with default styling.
            return null;
        }
    }
}
