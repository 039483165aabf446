/*
 * Handles three jobs for the travel expense form's six sections A–F. It deletes a saved expense
 * row, limits what can be typed into the amount and distance boxes, and attaches a camera photo as
 * a section's receipt. A delete reads the section letter and id from the tapped image's ClassId,
 * awaits that section's delete method, then removes the row from the matching MenuMaster
 * repository. Each text handler compares against the text it accepted last time, kept in a per-box
 * field. CameraTapped sizes each photo through GetFileSize and refuses anything over 5 MB.
 */
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {

        /// <summary>
        /// Deletes one saved expense row after the user confirms. The tapped Image's ClassId must
        /// look like "&lt;letter&gt;_&lt;id&gt;". For "C_42", "C" picks the lodging branch, "42"
        /// goes to DeleteTravelLodging, and the whole "C_42" is the key given to
        /// repoLodgingExpenseRepository.DeleteData. A ClassId with no underscore leaves Temp with
        /// one element, and Temp[1] then throws.
        /// </summary>
        public async void DeleteTapped(object sender, EventArgs args)
        {
            // MainIndicator runs during every awaited delete below, so further taps are ignored
            // until the current delete has finished.
            if (MainIndicator.IsRunning == false)
            {
                // The cast uses 'as', so this handler expects to be wired only to Image taps that
                // carry a ClassId.
                var objImage = sender as Image;
                var objClassId = objImage.ClassId;
                string[] Temp = objClassId.Split('_');
                // Action is true only when the user picks "Yes". Picking "No" leaves the row, the
                // repositories and the screen untouched.
                var Action = await DisplayAlert("Delete?", "Are you sure you want delete.", "Yes", "No");
                if (Action)
                {
                    // The letter before the underscore picks the section. A letter outside A–F
                    // matches no case, so nothing happens after confirmation.
                    switch (Temp[0])
                    {
                        case "A":
                            // The section's content is cleared before the awaited delete starts,
                            // so it is already cleared even if that call throws.
                            ClearAContent();
                            // The indicator starts and the buttons are disabled before the await,
                            // which keeps the page locked for the whole delete. The next line
                            // undoes both only after the await completes.
                            MainIndicator.IsRunning = true; DisableButtons(false);
                            // Only the id part after the underscore is passed to DeleteTravelMode.
                            await DeleteTravelMode(Temp[1]); MainIndicator.IsRunning = false; DisableButtons(true);
                            // The local repository is keyed by the full ClassId, prefix included,
                            // unlike the id-only call above.
                            MenuMaster.MenuMaster.repoTravelModeRepository.DeleteData(objClassId);
                            // After the delete, the section's list and its separator are hidden as
                            // a pair.
                            if (GrandLstA.IsVisible == true)
                            { GrandLstA.IsVisible = false; SeperatorA.IsVisible = false; }
                            break;
                        case "B":
                            // The B branch repeats the A steps: clear, lock the page, await
                            // DeleteLocalConveyance with the id, then unlock.
                            ClearBContent(); MainIndicator.IsRunning = true; DisableButtons(false);
                            await DeleteLocalConveyance(Temp[1]); MainIndicator.IsRunning = false; DisableButtons(true);
                            // The key is the full ClassId, for example "B_7", not just "7".
                            MenuMaster.MenuMaster.repoLocalConveyanceRepository.DeleteData(objClassId);
                            if (GrandLstB.IsVisible == true)
                            { GrandLstB.IsVisible = false; SeperatorB.IsVisible = false; }
                            break;
                        case "C":
                            // The C branch uses the same lock, await and unlock order, here around
                            // DeleteTravelLodging.
                            ClearCContent(); MainIndicator.IsRunning = true; DisableButtons(false);
                            await DeleteTravelLodging(Temp[1]); MainIndicator.IsRunning = false; DisableButtons(true);
                            // The lodging repository row is removed only after the awaited call
                            // has returned.
                            MenuMaster.MenuMaster.repoLodgingExpenseRepository.DeleteData(objClassId);
                            if (GrandLstC.IsVisible == true)
                            { GrandLstC.IsVisible = false; SeperatorC.IsVisible = false; }
                            break;
                        case "D":
                            // The D branch clears the section, locks the page and awaits
                            // DeleteTravelMeals with the id part.
                            ClearDContent(); MainIndicator.IsRunning = true; DisableButtons(false);
                            await DeleteTravelMeals(Temp[1]); MainIndicator.IsRunning = false; DisableButtons(true);
                            // The meal repository entry is removed by the full ClassId.
                            MenuMaster.MenuMaster.repoMealExpenseRepository.DeleteData(objClassId);
                            if (GrandLstD.IsVisible == true)
                            { GrandLstD.IsVisible = false; SeperatorD.IsVisible = false; }
                            break;
                        case "E":
                            // The E branch awaits DeletePersonalConvayance with the id part,
                            // keeping the page locked until it returns.
                            ClearEContent(); MainIndicator.IsRunning = true; DisableButtons(false);
                            await DeletePersonalConvayance(Temp[1]); MainIndicator.IsRunning = false; DisableButtons(true);
                            // The personal conveyance repository is keyed by the full ClassId, as
                            // in the other branches.
                            MenuMaster.MenuMaster.repoPersonalConveyanceRepository.DeleteData(objClassId);
                            if (GrandLstE.IsVisible == true)
                            { GrandLstE.IsVisible = false; SeperatorE.IsVisible = false; }
                            break;
                        case "F":
                            // The F branch awaits DeleteTravelOther with the id part, with the
                            // same locking as the other sections.
                            ClearFContent(); MainIndicator.IsRunning = true; DisableButtons(false);
                            await DeleteTravelOther(Temp[1]); MainIndicator.IsRunning = false; DisableButtons(true);
                            // The other-expense repository row is removed, and then the F list and
                            // separator are hidden.
                            MenuMaster.MenuMaster.repoOtherExpenseRepository.DeleteData(objClassId);
                            if (GrandLstF.IsVisible == true)
                            { GrandLstF.IsVisible = false; SeperatorF.IsVisible = false; }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the section E distance box to at most three characters and at most one trailing
        /// decimal point. OldDistance_E holds the text accepted on the previous change, and
        /// Contains is called on it, so it must already hold a string before the first event.
        /// </summary>
        private void TxtDistance_E_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                // The first '.' is accepted because the previous text has none. A second '.' typed
                // at the end is dropped: "12." followed by "12.." gives "12.".
                if (OldDistance_E.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    // Assigning Text raises TextChanged again with the trimmed value. That nested
                    // call passes both checks and records the value.
                    objTextBox.Text = NewText;
                }
                // Four or more characters lose the last one, so "12.5" becomes "12." and at most
                // three characters remain.
                if (NewText.Length >= 4)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                // The text that survived is saved as the baseline for the next keystroke's dot
                // check.
                OldDistance_E = NewText;
            }
        }

        /// <summary>
        /// Applies the same rules as the distance box to the section F amount, with a six-character
        /// limit.
        /// </summary>
        private void TxtExpenseAmount_F_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                // The dot check compares against OldAmount_F, so only a '.' typed at the end after
                // an existing one is removed.
                if (OldAmount_F.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                // Seven characters are cut back to six: "123456" followed by "7" leaves "123456",
                // while "1234.5" is six characters and stays.
                if (NewText.Length >= 7)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                OldAmount_F = NewText;
            }
        }

        /// <summary>
        /// Applies the same amount rule to section D: at most six characters, and no second '.' at
        /// the end.
        /// </summary>
        private void TxtExpenseAmount_D_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                // For example, an accepted "45.5" followed by "45.5." is trimmed back to "45.5".
                if (OldAmount_D.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                if (NewText.Length >= 7)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                OldAmount_D = NewText;
            }
        }

        /// <summary>
        /// Applies the amount limit to section C, with OldAmount_C as the previous accepted text.
        /// </summary>
        private void TxtExpenseAmount_C_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                if (OldAmount_C.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                // Length 7 or more is trimmed by one character, so six is the longest accepted
                // entry.
                if (NewText.Length >= 7)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                OldAmount_C = NewText;
            }
        }

        /// <summary>
        /// Applies the amount limit to the section E amount box, which is separate from the E
        /// distance box above.
        /// </summary>
        private void TxtAmount_E_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                if (OldAmount_E.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                // The E amount allows six characters, while the E distance allows only three.
                if (NewText.Length >= 7)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                OldAmount_E = NewText;
            }
        }

        /// <summary>
        /// Applies the amount limit to section B, with the same dot and length checks.
        /// </summary>
        private void TxtAmount_B_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                if (OldAmount_B.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                if (NewText.Length >= 7)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                OldAmount_B = NewText;
            }
        }

        /// <summary>
        /// Applies the amount limit to section A and keeps OldAmount_A updated for the next change.
        /// </summary>
        private void TxtAmount_A_TextChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var objTextBox = sender as Entry;
                var NewText = objTextBox.Text;
                if (OldAmount_A.Contains(".") && NewText.EndsWith("."))
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                if (NewText.Length >= 7)
                {
                    NewText = NewText.Remove(NewText.Length - 1);
                    objTextBox.Text = NewText;
                }
                OldAmount_A = NewText;
            }
        }

        /// <summary>
        /// Turns a byte count into text with 1024-based units. CameraTapped parses the number back
        /// out of that text. The "##.##" format gives at most two decimals and drops trailing
        /// zeros, so 5,767,168 bytes becomes "5.5 MB" and 2048 bytes becomes "2 KB". Counts below
        /// 1024 return "0 Bytes".
        /// </summary>
        private string GetFileSize(Double byteCount)
        {
            string size = "0 Bytes";
            // The thresholds are checked from largest to smallest (1024³, then 1024², then 1024),
            // so the largest unit the count reaches is used.
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            // The result always has the form "<number> <unit>" with one space, which the Split('
            // ') in CameraTapped depends on.
            return size;
        }

        ////Attach click start ////////////////////
        public async Task CameraTapped(int ExpenseType)
        {
            // ExpenseType 0–5 maps to sections A–F, and each branch runs the same steps on its own
            // controls. Any other value does nothing.
            switch (ExpenseType)
            {
                case 0:    ////Travel  Expense
                    // A return inside this try still runs the finally block, so ImgIndi_A is
                    // hidden after a cancel, a refused size or an exception.
                    try
                    {
                        // With no camera, or with photo capture unsupported, an alert is shown and
                        // nothing else changes.
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        { await DisplayAlert(AppResource.AppResources.LNoCamera, AppResource.AppResources.LNoCameraAvailable, AppResource.AppResources.LOK); return; }
                        // This await lasts until the user takes a photo or cancels. The photo is
                        // requested at full size with quality 100.
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        { PhotoSize = PhotoSize.Full, Directory = "SilverHRMS", Name = "Expense.jpg", CompressionQuality = 100 });
                        // The indicator is shown only after the camera returns, covering the size
                        // check and attachment.
                        ImgIndi_A.IsRunning = true; ImgIndi_A.IsVisible = true;
                        // Only section A waits two seconds here with the indicator showing; the
                        // other sections go straight on.
                        await Task.Delay(2000);
                        // A null file means no photo came back, so the existing attachment is
                        // kept.
                        if (file == null) { return; }
                        // The stream length is the photo size in bytes: 3,145,728 bytes gives "3
                        // MB".
                        var strImageSize = GetFileSize(file.GetStream().Length);
                        // Any size reported in GB is refused.
                        if (strImageSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                            return;
                        }
                        if (strImageSize.Contains("MB"))
                        {
                            // For sizes in MB, the number before the space is compared with 5, so
                            // "5.5 MB" is refused and "5 MB" is accepted. Because of the
                            // two-decimal rounding, 5.004 MB shows as "5" and passes. Sizes in KB
                            // or Bytes skip both checks.
                            if (float.Parse(strImageSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                                return;
                            }
                        }
                        // The Edit* fields have no section letter, so a new photo in any section
                        // empties them.
                        EditImageName = ""; EditImageExt = ""; EditAttachedImage = new byte[0];
                        // The accepted photo is kept as the section's attachment in place of any
                        // PDF, and its file name is shown in place of the placeholder.
                        if (AttachedFile_A != null) { AttachedFile_A = null; }
                        // The section keeps the MediaFile itself, and only the file name from its
                        // path is shown.
                        AttachedImage_A = file; ImgAttachment_A_Name.IsVisible = true; ImgAttachment_A_Name.Text = System.IO.Path.GetFileName(file.Path);
                        ImgAttachment_A_PlaceHolder.IsVisible = false;
                        ImgAttachment_A.IsVisible = true;
                        // The lambda calls file.GetStream() whenever the image source requests
                        // data, rather than reusing the stream opened for the size check.
                        ImgAttachment_A.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    catch (Exception ex)
                    {
                        // Exceptions, including a failed float.Parse, are only written to the
                        // console, and the user sees no alert.
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    {
                        ImgIndi_A.IsVisible = false; ImgIndi_A.IsRunning = false;
                    }
                    break;
                case 1:    ////Local Conveyance
                    try
                    {
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        { await DisplayAlert(AppResource.AppResources.LNoCamera, AppResource.AppResources.LNoCameraAvailable, AppResource.AppResources.LOK); return; }
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        { PhotoSize = PhotoSize.Full, Directory = "SilverHRMS", Name = "Expense.jpg", CompressionQuality = 100 });
                        // Unlike section A, section B goes straight from the camera to the null
                        // and size checks with no delay.
                        ImgIndi_B.IsRunning = true; ImgIndi_B.IsVisible = true;
                        // A cancelled capture leaves AttachedImage_B and AttachedFile_B unchanged.
                        if (file == null) { return; }
                        var strImageSize = GetFileSize(file.GetStream().Length);
                        if (strImageSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                            return;
                        }
                        if (strImageSize.Contains("MB"))
                        {
                            // The same 5 MB limit applies, read from the MB text that GetFileSize
                            // produced.
                            if (float.Parse(strImageSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                                return;
                            }
                        }
                        // The shared Edit* fields are emptied for section B as well.
                        EditImageName = ""; EditImageExt = ""; EditAttachedImage = new byte[0];
                        // A photo replaces any file attachment already held for section B.
                        if (AttachedFile_B != null) { AttachedFile_B = null; }
                        AttachedImage_B = file; ImgAttachment_B_Name.IsVisible = true; ImgAttachment_B_Name.Text = System.IO.Path.GetFileName(file.Path);
                        ImgAttachment_B_PlaceHolder.IsVisible = false;
                        ImgAttachment_B.IsVisible = true;
                        // The preview streams from the captured file through the same factory
                        // pattern as section A.
                        ImgAttachment_B.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and the finally block below still hides
                        // ImgIndi_B.
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    { ImgIndi_B.IsVisible = false; ImgIndi_B.IsRunning = false; }
                    break;
                case 2:    ////Lodging Expense
                    try
                    {
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        { await DisplayAlert(AppResource.AppResources.LNoCamera, AppResource.AppResources.LNoCameraAvailable, AppResource.AppResources.LOK); return; }
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        { PhotoSize = PhotoSize.Full, Directory = "SilverHRMS", Name = "Expense.jpg", CompressionQuality = 100 });
                        // The lodging section shows ImgIndi_C while the photo is checked and
                        // attached.
                        ImgIndi_C.IsRunning = true; ImgIndi_C.IsVisible = true;
                        if (file == null) { return; }
                        var strImageSize = GetFileSize(file.GetStream().Length);
                        if (strImageSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                            return;
                        }
                        if (strImageSize.Contains("MB"))
                        {
                            // Lodging photos over 5 MB are refused, and the previous attachment
                            // stays.
                            if (float.Parse(strImageSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                                return;
                            }
                        }
                        EditImageName = ""; EditImageExt = ""; EditAttachedImage = new byte[0];
                        // Taking a photo clears AttachedFile_C, so the section holds one
                        // attachment at a time.
                        if (AttachedFile_C != null) { AttachedFile_C = null; }
                        AttachedImage_C = file; ImgAttachment_C_Name.IsVisible = true; ImgAttachment_C_Name.Text = System.IO.Path.GetFileName(file.Path);
                        ImgAttachment_C_PlaceHolder.IsVisible = false;
                        ImgAttachment_C.IsVisible = true;
                        // The lodging preview is shown from the file stream and replaces the
                        // placeholder.
                        ImgAttachment_C.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    { ImgIndi_C.IsVisible = false; ImgIndi_C.IsRunning = false; }
                    break;
                case 3:    ////Meals Expense
                    try
                    {
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        { await DisplayAlert(AppResource.AppResources.LNoCamera, AppResource.AppResources.LNoCameraAvailable, AppResource.AppResources.LOK); return; }
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        { PhotoSize = PhotoSize.Full, Directory = "SilverHRMS", Name = "Expense.jpg", CompressionQuality = 100 });
                        // The meals section uses ImgIndi_D and the D attachment controls.
                        ImgIndi_D.IsRunning = true; ImgIndi_D.IsVisible = true;
                        if (file == null) { return; }
                        var strImageSize = GetFileSize(file.GetStream().Length);
                        if (strImageSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                            return;
                        }
                        if (strImageSize.Contains("MB"))
                        {
                            // Meals photos use the same 5 MB limit as the other sections.
                            if (float.Parse(strImageSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                                return;
                            }
                        }
                        EditImageName = ""; EditImageExt = ""; EditAttachedImage = new byte[0];
                        // AttachedFile_D is cleared before the photo is stored in AttachedImage_D.
                        if (AttachedFile_D != null) { AttachedFile_D = null; }
                        AttachedImage_D = file; ImgAttachment_D_Name.IsVisible = true; ImgAttachment_D_Name.Text = System.IO.Path.GetFileName(file.Path);
                        ImgAttachment_D_PlaceHolder.IsVisible = false;
                        ImgAttachment_D.IsVisible = true;
                        // The stream factory is set last, after the image control has been made
                        // visible.
                        ImgAttachment_D.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    { ImgIndi_D.IsVisible = false; ImgIndi_D.IsRunning = false; }
                    break;
                case 4:    ////Personal Conveyance
                    try
                    {
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        { await DisplayAlert(AppResource.AppResources.LNoCamera, AppResource.AppResources.LNoCameraAvailable, AppResource.AppResources.LOK); return; }
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        { PhotoSize = PhotoSize.Full, Directory = "SilverHRMS", Name = "Expense.jpg", CompressionQuality = 100 });
                        // The personal conveyance section follows the same capture steps on its E
                        // controls.
                        ImgIndi_E.IsRunning = true; ImgIndi_E.IsVisible = true;
                        if (file == null) { return; }
                        var strImageSize = GetFileSize(file.GetStream().Length);
                        if (strImageSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                            return;
                        }
                        if (strImageSize.Contains("MB"))
                        {
                            // A photo over 5 MB stops here, before any E attachment field changes.
                            if (float.Parse(strImageSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                                return;
                            }
                        }
                        EditImageName = ""; EditImageExt = ""; EditAttachedImage = new byte[0];
                        // The photo takes the place of any section E file attachment.
                        if (AttachedFile_E != null) { AttachedFile_E = null; }
                        AttachedImage_E = file; ImgAttachment_E_Name.IsVisible = true; ImgAttachment_E_Name.Text = System.IO.Path.GetFileName(file.Path);
                        ImgAttachment_E_PlaceHolder.IsVisible = false;
                        ImgAttachment_E.IsVisible = true;
                        // The preview loads from the captured file each time the source asks for a
                        // stream.
                        ImgAttachment_E.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    { ImgIndi_E.IsVisible = false; ImgIndi_E.IsRunning = false; }
                    break;
                case 5:    ////Other  Expense
                    try
                    {
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        { await DisplayAlert(AppResource.AppResources.LNoCamera, AppResource.AppResources.LNoCameraAvailable, AppResource.AppResources.LOK); return; }
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        { PhotoSize = PhotoSize.Full, Directory = "SilverHRMS", Name = "Expense.jpg", CompressionQuality = 100 });
                        // The other-expense section starts ImgIndi_F only after the camera has
                        // returned.
                        ImgIndi_F.IsRunning = true; ImgIndi_F.IsVisible = true;
                        if (file == null) { return; }
                        var strImageSize = GetFileSize(file.GetStream().Length);
                        if (strImageSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                            return;
                        }
                        if (strImageSize.Contains("MB"))
                        {
                            // The size check runs before any F field is touched, so a refused
                            // photo leaves the section as it was.
                            if (float.Parse(strImageSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LValidImageSize, AppResource.AppResources.LOK);
                                return;
                            }
                        }
                        EditImageName = ""; EditImageExt = ""; EditAttachedImage = new byte[0];
                        // AttachedFile_F is cleared so the new photo becomes the section's only
                        // attachment.
                        if (AttachedFile_F != null) { AttachedFile_F = null; }
                        AttachedImage_F = file; ImgAttachment_F_Name.IsVisible = true; ImgAttachment_F_Name.Text = System.IO.Path.GetFileName(file.Path);
                        ImgAttachment_F_PlaceHolder.IsVisible = false;
                        ImgAttachment_F.IsVisible = true;
                        // The F preview is wired to the captured file's stream.
                        ImgAttachment_F.Source = ImageSource.FromStream(() => { return file.GetStream(); });
                    }
                    catch (Exception ex)
                    {
                        // The exception message is logged, and the indicator is turned off in
                        // finally whether or not a photo was attached.
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    { ImgIndi_F.IsVisible = false; ImgIndi_F.IsRunning = false; }
                    break;
            }
        }
        ////Attach click end ////////////////////
    }
}
