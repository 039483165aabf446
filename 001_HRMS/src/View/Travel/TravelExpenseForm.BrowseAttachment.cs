// using HRMS.CameraPage;
// using HRMS.Model;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Handles a tap on any of the six browse buttons by letting the user pick an attachment
        /// source and running the matching handler. On Android it first awaits the camera
        /// permission check. The picker only opens when the main indicator is not running and none
        /// of the listed editor or amount fields has focus.
        /// </summary>
        private async void BtnBrowseClicked(object sender, EventArgs e)
        {
            // The permission check runs before the busy and focus test, so it happens even when
            // the rest of the method is skipped.
            if (Device.RuntimePlatform.Equals(Device.Android))
            {
                await CheckCameraPermission();
            }
            if (!MainIndicator.IsRunning)
                if (!EditorDetails_A.IsFocused && !EditorDetails_B.IsFocused && !EditorDetails_C.IsFocused && !EditorDetails_D.IsFocused && !EditorDetails_E.IsFocused && !EditorDetails_F.IsFocused
                    && !TxtAmount_A.IsFocused && !TxtAmount_B.IsFocused && !TxtExpenseAmount_C.IsFocused && !TxtExpenseAmount_D.IsFocused && !TxtAmount_E.IsFocused && !TxtExpenseAmount_F.IsFocused
                    && !TxtLodgingDays_C.IsFocused && !TxtDistance_E.IsFocused)
                {
                    // All six browse buttons are disabled while the sheet and its handler run, so
                    // repeated taps cannot open a second picker.
                    BtnBrowse_A.IsEnabled = false;
                    BtnBrowse_B.IsEnabled = false;
                    BtnBrowse_C.IsEnabled = false;
                    BtnBrowse_D.IsEnabled = false;
                    BtnBrowse_E.IsEnabled = false;
                    BtnBrowse_F.IsEnabled = false;
                    try
                    {
                        string result = string.Empty;
                        // Any result other than the three option strings, such as "Cancel",
                        // matches no branch and the method just re-enables the buttons.
                        result = await DisplayActionSheet("Select Attachment", "Cancel", null, "Camera", "Gallery","PDF");
                        if (result.Equals("Camera"))
                        {
                            // AttachmentType and FromPopUp are set before the handler is awaited,
                            // so they already hold the chosen source while it runs.
                            AttachmentType = "Camera";
                            FromPopUp = true;
                            // Each handler receives App.ExpenseType.
                            await CameraTapped(App.ExpenseType);
                        }
                        else if(result.Equals("PDF"))
                        {
                            AttachmentType = "PDF";
                            FromPopUp = true;
                            await PdfTapped(App.ExpenseType);
                        }
                        else if (result.Equals("Gallery"))
                        {
                            AttachmentType = "Gallery";
                            FromPopUp = true;
                            await GalleryTapped(App.ExpenseType);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the picker or a handler is only written to the console.
                        Console.WriteLine(ex.Message);
                    }
                    // The buttons are re-enabled after both a normal finish and a caught
                    // exception.
                    BtnBrowse_A.IsEnabled = true;
                    BtnBrowse_B.IsEnabled = true;
                    BtnBrowse_C.IsEnabled = true;
                    BtnBrowse_D.IsEnabled = true;
                    BtnBrowse_E.IsEnabled = true;
                    BtnBrowse_F.IsEnabled = true;
                }
        }
        /// <summary>
        /// Static, so the value is shared by every instance of this page.
        /// </summary>
        // public static bool FromPopUp;
        // public static string AttachmentType;  
    }
}
