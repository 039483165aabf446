/*
 * Builds the row template for a list of expense records: each row is a cell holding four
 * equal-width columns of labels, bound to the date and the eligible, claimed and approved amounts,
 * and styled from a shared resource.
 */
using HRMS.AppResource;
using HRMS.Model;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Stormlion.ImageCropper;
using System.Net.Http;
using System.Security.Policy;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseSummary : ContentPage
    {
        private DataTemplate CreateExpenseRowTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own grid
            // and labels instead of sharing views.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                // Four star columns split the width evenly; a 400-wide row gives each label 100.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                grid.Children.Add(CreateExpenseLabel("ExpenseDate", 0));
                grid.Children.Add(CreateExpenseLabel("EligibleAmount", 1));
                grid.Children.Add(CreateExpenseLabel("ExpenseAmount", 2));
                grid.Children.Add(CreateExpenseLabel("ApproveAmount", 3));

                return new ViewCell { View = grid };
            });
        }

        private Label CreateExpenseLabel(string path, int column)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            // The path is resolved against the cell's binding context, which is the row's item.
            label.SetBinding(Label.TextProperty, path);
            label.Style = FindGridListLabelStyle();
            return label;
        }

        private Style FindGridListLabelStyle()
        {
            object style;
            // A page-level resource wins over an application-level one with the same key.
            if (Resources != null && Resources.TryGetValue("GridListLabel", out style))
                return style as Style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("GridListLabel", out style))
                return style as Style;
            // Also reached when neither dictionary has the key. A found entry that is not a Style
            // also yields null through the cast. In both cases the label keeps its default look.
            return null;
        }
    }
}
