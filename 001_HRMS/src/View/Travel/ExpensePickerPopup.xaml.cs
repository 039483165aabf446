/*
 * Lets the user pick one of six expense categories, storing the choice in the shared
 * App.ExpenseType and in two static flags on TravelExpenseForm, then closing every open popup.
 * Tapping a StackLayout whose ClassId is "A" to "F" selects type 0 to 5, while tapping the type
 * already selected sets TravelExpenseForm.FromPopUp to true instead. Dismissing through the
 * background or the back button also sets FromPopUp to true and clears FromAttachmentPopup. On
 * appearing the close image gets its starting look, and on disappearing the container shrinks
 * before the popup finishes closing.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpensePickerPopup : PopupPage
    {
        public ExpensePickerPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when [appearing].
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // -1 drops any fixed height left by the hide animation, so the frame sizes to its
            // content again each time it appears.
            FrameContainer.HeightRequest = -1;
            // The close image starts rotated 30 degrees, at 30% scale and fully transparent.
            CloseImage.Rotation = 30;
            CloseImage.Scale = 0.3;
            CloseImage.Opacity = 0;
        }

        /// <summary>
        /// Called when [appearing animation end].
        /// </summary>
        protected override void OnAppearingAnimationEnd()
        {
        }

        /// <summary>
        /// Called when [disappearing animation begin].
        /// </summary>
        protected override async void OnDisappearingAnimationBegin()
        {
            // Awaiting this source keeps the override from finishing until the animation's
            // finished callback has run and a further 300 ms has passed.
            var taskSource = new TaskCompletionSource<bool>();
            var height = FrameContainer.Height;

            // Animates HeightRequest from the current rendered height down to 170, so a frame 400
            // units tall shrinks through intermediate values to 170.
            FrameContainer.Animate("HideAnimation",
                                   callback: d => FrameContainer.HeightRequest = d,
                                   start: height,
                                   end: 170,
                                   finished: async (d, b) =>
                                   {
                                       await Task.Delay(300);
                                       // TrySetResult does not throw if the source has already
                                       // been completed.
                                       taskSource.TrySetResult(true);
                                   }
            );

            await taskSource.Task;
        }

        /// <summary>
        /// Method for OnCloseButtonTapped
        /// </summary>
        /// <param name="sender">Sender Parameter</param>
        /// <param name="e">E Parameter</param>
        void OnCloseButtonTapped(object sender, EventArgs e)
        {
            // Only a StackLayout with a non-empty ClassId changes the selection, and any other
            // sender goes straight to closing.
            if (!string.IsNullOrEmpty((sender as StackLayout)?.ClassId))
            {
                // Both flags are cleared first, so FromPopUp ends up true only when the tapped
                // type was already selected.
                TravelExpenseForm.FromPopUp = false;
                TravelExpenseForm.FromAttachmentPopup = false;
                switch ((sender as StackLayout).ClassId)
                {
                    // If ExpenseType is 2, tapping "A" sets it to 0 and leaves FromPopUp false; if
                    // it is already 0, the type stays and FromPopUp becomes true.
                    case "A":
                        if (App.ExpenseType != 0)
                        {
                            App.ExpenseType = 0;
                        }
                        else
                        {
                            TravelExpenseForm.FromPopUp = true;
                        }
                        break;
                    case "B":
                        if (App.ExpenseType != 1)
                        {
                            App.ExpenseType = 1;
                        }
                        else
                        {
                            TravelExpenseForm.FromPopUp = true;
                        }
                        break;
                    case "C":
                        if (App.ExpenseType != 2)
                        {
                            App.ExpenseType = 2;
                        }
                        else
                        {
                            TravelExpenseForm.FromPopUp = true;
                        }
                        break;
                    case "D":
                        if (App.ExpenseType != 3)
                        {
                            App.ExpenseType = 3;
                        }
                        else
                        {
                            TravelExpenseForm.FromPopUp = true;
                        }
                        break;
                    case "E":
                        if (App.ExpenseType != 4)
                        {
                            App.ExpenseType = 4;
                        }
                        else
                        {
                            TravelExpenseForm.FromPopUp = true;
                        }
                        break;
                    case "F":
                        if (App.ExpenseType != 5)
                        {
                            App.ExpenseType = 5;
                        }
                        else
                        {
                            TravelExpenseForm.FromPopUp = true;
                        }
                        break;
                }

            }
            // Runs even when the ClassId matched no case, in which case both flags have still been
            // cleared.
            CloseAllPopup();
        }

        /// <summary>
        /// Called when [background clicked].
        /// </summary>
        /// <returns>Return Parameter</returns>
        protected override bool OnBackgroundClicked()
        {
            CloseAllPopup();
            TravelExpenseForm.FromAttachmentPopup = false;
            TravelExpenseForm.FromPopUp = true;
            return false;
        }

        /// <summary>
        /// Closes all popup
        /// </summary>
        async void CloseAllPopup()
        {
            // Passes false as the animate argument; as an async void method, its callers continue
            // before the popups are gone.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopAllPopupAsync(Navigation, false);
        }

        /// <summary>
        /// Called when [back button pressed].
        /// </summary>
        /// <returns>Return Parameter</returns>
        protected override bool OnBackButtonPressed()
        {
            CloseAllPopup();
            TravelExpenseForm.FromAttachmentPopup = false;
            TravelExpenseForm.FromPopUp = true;
            // Returning true marks the back press as handled, so it is not passed on to the page
            // underneath.
            return true;
        }
    }
}
