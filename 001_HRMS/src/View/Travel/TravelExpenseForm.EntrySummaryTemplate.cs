/*
 * Handles a completed entry on the travel expense form by opening an expense picker popup, and
 * builds the list row template that shows four bound summary values for each expense. The popup's
 * Appearing and Disappearing events call this page's own OnDisappearing and OnAppearing, so the
 * page acts as hidden while the popup is shown and as shown again once it closes. Summary labels
 * take their style from page resources first, then from application resources.
 */
using HRMS.AppResource;
using HRMS.Controls;
using HRMS.CustomControl;
using HRMS.Models;
using HRMS.Models.TravelExpense;
using HRMS.Services;
using HRMS.Services.TravelExpense;
using HRMS.View.PopUpPages;
using HRMS.ViewModels;
using HRMS.ViewModels.Travel;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        private async void OnEntryCompleted(object sender, EventArgs e)
        {
            // Nothing happens while the main indicator runs, or while any detail editor or any
            // amount, lodging-day or distance field still has focus, so completing one of those
            // inputs doesn't open the picker.
            if (MainIndicator.IsRunning ||
                EditorDetails_A.IsFocused ||
                EditorDetails_B.IsFocused ||
                EditorDetails_C.IsFocused ||
                EditorDetails_D.IsFocused ||
                EditorDetails_E.IsFocused ||
                EditorDetails_F.IsFocused ||
                TxtAmount_A.IsFocused ||
                TxtAmount_B.IsFocused ||
                TxtExpenseAmount_C.IsFocused ||
                TxtExpenseAmount_D.IsFocused ||
                TxtAmount_E.IsFocused ||
                TxtExpenseAmount_F.IsFocused ||
                TxtLodgingDays_C.IsFocused ||
                TxtDistance_E.IsFocused 
                )
                return;
            // A fresh popup is created on every accepted call and replaces the one held in
            // _ExpensePickerPopup.
            _ExpensePickerPopup = new ExpensePickerPopup();

            // Both handlers are attached before the push, so the popup's first Appearing event is
            // already caught.
            _ExpensePickerPopup.Disappearing += (s, args) =>
            {
                OnAppearing();
            };

            _ExpensePickerPopup.Appearing += (s, args) =>
            {
                OnDisappearing();
            };


            // The popup is pushed without animation.
            await Navigation.PushPopupAsync(_ExpensePickerPopup, false);
        }

        private DataTemplate CreateExpenseSummaryTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(1) };
                // Four equal star-width columns, one for each label added below in this order:
                // date, eligible, expense and approved amount.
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
            // The path resolves against each row's BindingContext, so the list items must expose
            // these property names.
            label.SetBinding(Label.TextProperty, path);
            label.Style = FindStyle("GridSummaryLabel");
            return label;
        }

        private Style FindStyle(string key)
        {
            object value;
            // Page resources win, and a non-Style value under the key returns null without falling
            // back to application resources.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // With no match the label keeps its default style.
            return null;
        }
    }
}
