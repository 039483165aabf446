/*
 * Offers a choice of attachment source for the travel expense form and passes the result back
 * through static members of TravelExpenseForm, then closes every open popup. Choosing a source
 * sets FromAttachmentPopup and FromPopUp to true and AttachmentType to the chosen kind. Cancel, a
 * background tap or the back button set FromPopUp true and FromAttachmentPopup false.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachementPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public AttachementPopup() => InitializeComponent();

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // -1 clears any earlier fixed height so the frame sizes to its content.
            FrameContainer.HeightRequest = -1;
            CloseImage.Rotation = 30;
            CloseImage.Scale = 0.3;
            CloseImage.Opacity = 0;
        }

        protected override async void OnAppearingAnimationEnd()
        {

        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The frame takes half the page width, e.g. 400 gives 200.
            FrameContainer.WidthRequest = width * 0.50;
        }

        protected override async void OnDisappearingAnimationBegin()
        {
            TaskCompletionSource<bool> taskSource = new TaskCompletionSource<bool>();
            double frameContainer_height=FrameContainer.Height;
            // Start and end values are equal, so the height stays put; the animation only adds
            // about 250 ms, plus 300 ms in the callback, before the task completes.
            FrameContainer.Animate("HideAnimation", (d) => FrameContainer.HeightRequest = d, frameContainer_height, frameContainer_height, 16, 250,finished:async (d, b) => { 

                await Task.Delay(300); 
                taskSource.TrySetResult(true);
            });


            await taskSource.Task;
        }

        void OnCloseButtonTapped(object sender, EventArgs e)
        {
            
                StackLayout stackLayout = sender as StackLayout;
            // Taps from anything but a StackLayout with a ClassId are ignored.
            if (stackLayout != null && !string.IsNullOrEmpty(stackLayout.ClassId))
            {
                
                TravelExpenseForm.FromAttachmentPopup = true;
                TravelExpenseForm.FromPopUp = true;
                // "Photo" maps to "Gallery"; any other ClassId keeps the previous AttachmentType
                // but still sets both flags and closes.
                switch (stackLayout.ClassId)
                {
                    case "Camera":
                        TravelExpenseForm.AttachmentType="Camera";
                        break;
                    case "Photo":
                        TravelExpenseForm.AttachmentType="Gallery";
                        break;
                    case "PDF":
                        TravelExpenseForm.AttachmentType="PDF";
                        break;
                }
                CloseAllPopup(); 
            }
        }

        private void btnCancelClicked(object sender, EventArgs e)
        {
            CloseAllPopup();
            TravelExpenseForm.FromPopUp = true;
            TravelExpenseForm.FromAttachmentPopup = false;
        }

        protected override bool OnBackgroundClicked()
        {
            CloseAllPopup();
            TravelExpenseForm.FromPopUp = true;
            TravelExpenseForm.FromAttachmentPopup = false;

            // False stops the library closing the popup itself, since CloseAllPopup already does
            // it.
            return false;
        }

        /// <summary>
        /// Async void, so callers carry on before the popups have closed.
        /// </summary>
        private async void CloseAllPopup() => await Navigation.PopAllPopupAsync(true);

        protected override bool OnBackButtonPressed()
        {
            CloseAllPopup();
            TravelExpenseForm.FromPopUp = true;
            TravelExpenseForm.FromAttachmentPopup = false;
            // True marks the back press as handled.
            return true;
        }


    }
}
