/*
 * Lets the user attach a receipt to one of six expense-line slots. ExpenseType 0 to 5 selects the
 * controls and fields suffixed A to F. PdfTapped opens a platform file picker obtained through
 * DependencyService, rejects files that GetFileSize reports in GB or above 5 MB, accepts names
 * containing "pdf", and stores the FileData in AttachedFile_X behind a "pdf" icon. GalleryTapped
 * picks a full-quality photo through CrossMedia, applies the same size limit, stores the MediaFile
 * in AttachedImage_X, clears AttachedFile_X and previews the image. Both empty EditImageName,
 * EditImageExt and EditAttachedImage when a pick is accepted, and show the slot's ImgIndi_X
 * indicator only after the picker returns, hiding it again in finally.
 */
using System;
using System.Net.Mail;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System.Linq;
using System.Threading.Tasks;
// using HRMS.Model;
// using HRMS.Model.Travel;
// using HRMS.View.CommomPages;
using HRMS.AppResource;
using Xamarin.Forms.PlatformConfiguration;

namespace HRMS.View.Travel
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Each slot's branch runs the same sequence: set FromGallery, await the picker, show the
        /// indicator, validate size and then name, update the slot's label, icon and AttachedFile
        /// field, hide the indicator in finally, then clear FromAttachmentPopup. An ExpenseType
        /// outside 0 to 5 matches no case, so the call completes without touching any state.
        /// </summary>
        public async Task PdfTapped(int ExpenseType)
        {
            // The case number fixes which lettered set of controls and fields is used: 0 is A, 1
            // is B, and so on up to 5 for F.
            switch (ExpenseType)
            {
                case 0:
                    // DependencyService.Get returns the platform-registered implementation of
                    // Interface.IFilePicker, resolved here at tap time for this slot.
                    var _IFile = DependencyService.Get<Interface.IFilePicker>();
                    // FromGallery is set before the picker opens and is not reset anywhere in this
                    // method, so it stays true after a cancel or a rejection as well.
                    FromGallery = true;
                    try
                    {
                        // A null result skips every check below, leaving the slot's attachment
                        // field, label and icon unchanged.
                        Interface.FileData file = await _IFile.PickFile();
                        // The indicator starts only after PickFile returns, so it covers the delay
                        // and the validation, not the time the picker is open.
                        ImgIndi_A.IsRunning = true;
                        ImgIndi_A.IsVisible = true;
                        // Only slot A waits here. The two-second pause keeps the indicator visible
                        // before any check runs, even for a null result.
                        await Task.Delay(2000);
                        if (file != null)
                        {
                            // GetFileSize receives the byte count, and its string result is read
                            // by unit and leading number. For a result such as "6.2 MB", Split('
                            // ')[0] is "6.2" and 6.2 > 5, so the file is rejected. "4.8 MB"
                            // passes, and a string with neither "GB" nor "MB" skips both
                            // rejections.
                            string fileSize = GetFileSize(file.DataArray.Length);
                            if (fileSize.Contains("GB"))
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                // This break leaves the whole switch from inside the try. The
                                // finally block still hides the indicator, but the
                                // FromAttachmentPopup reset after the try is skipped.
                                break;
                            }
                            else if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                // If the number part cannot be parsed, float.Parse throws; the
                                // catch below absorbs it and nothing is attached.
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else
                            {
                                // Path.GetExtension keeps the leading dot, so "Receipt.PDF" yields
                                // ".PDF", which ToLower turns into ".pdf" and which contains
                                // "pdf". A null FileName fails the first test and falls through to
                                // the alert.
                                if (file.FileName != null && Path.GetExtension(file.FileName).ToLower().Contains("pdf"))
                                {
                                    // Accepting a new PDF sets the three Edit fields to an empty
                                    // string and a zero-length array rather than to null.
                                    EditImageName = "";
                                    EditImageExt = "";
                                    EditAttachedImage = new byte[0];

                                    // Configure UI for PDF format
                                    ImgAttachment_A_Name.IsVisible = true;
                                    // Only the last path segment is shown; a picker name of
                                    // "docs/trip.pdf" displays as "trip.pdf".
                                    ImgAttachment_A_Name.Text = Path.GetFileName(file.FileName);
                                    ImgAttachment_A_PlaceHolder.IsVisible = false;
                                    ImgAttachment_A.IsVisible = true;
                                    // Assigning a string to Image.Source goes through the
                                    // Xamarin.Forms implicit conversion to a file image source. A
                                    // bundled image named "pdf" therefore appears as the icon
                                    // instead of a preview of the document.
                                    ImgAttachment_A.Source = "pdf";

                                    // Store file for submission
                                    AttachedFile_A = file;
                                }
                                else
                                {
                                    // A file whose name fails the test gets this alert, and
                                    // AttachedFile_A, the label and the icon keep whatever they
                                    // held before.
                                    await DisplayAlert(AppResources.LMessage, AppResources.LAttachPDF, AppResources.LOK);
                                }
                            }
                        }
                    }
                    catch (Exception ex) {  string s = ex.Message; }
                    finally 
                    {
                        // finally runs on every exit from the try, including the size-rejection
                        // breaks and the swallowed exception, so the indicator is switched off in
                        // each of those cases.
                        ImgIndi_A.IsVisible = false;
                        ImgIndi_A.IsRunning = false;
                    }
                    // This line runs after an accepted PDF, a non-PDF alert, a null pick or a
                    // caught exception. The two size-rejection breaks jump past it.
                    FromAttachmentPopup = false;

                    break;
                case 1:
                    // Slot B repeats slot A's steps without the two-second delay, so its indicator
                    // is visible only while the size and name checks run.
                    var _IFile_B = DependencyService.Get<Interface.IFilePicker>();
                    FromGallery = true;
                    try
                    {
                        // As in slot A, a null result from the picker leaves slot B untouched.
                        Interface.FileData file1 = await _IFile_B.PickFile();
                        ImgIndi_B.IsRunning = true;
                        ImgIndi_B.IsVisible = true;
                        if (file1 != null)
                        {
                            // Same size rule as slot A: "GB" rejects outright, an "MB" value above
                            // 5 rejects, and anything else goes on to the name test.
                            string fileSize = GetFileSize(file1.DataArray.Length);
                            if (fileSize.Contains("GB"))
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                // As in slot A, this break exits the switch past the
                                // FromAttachmentPopup reset, while finally still hides indicator
                                // B.
                                break;
                            }
                            else if(fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else
                            {
                                // Here the test searches the whole name from Path.GetFileName
                                // rather than only the extension, after ToLower; "Trip.PDF"
                                // becomes "trip.pdf" and passes.
                                if (file1.FileName != null && Path.GetFileName(file1.FileName).ToLower().Contains("pdf"))
                                {
                                    // Same reset of the Edit fields as slot A, done before slot
                                    // B's controls are updated.
                                    EditImageName = "";
                                    EditImageExt = "";
                                    EditAttachedImage = new byte[0];

                                    // Configure UI for PDF format
                                    ImgAttachment_B_Name.IsVisible = true;
                                    ImgAttachment_B_Name.Text = Path.GetFileName(file1.FileName);
                                    ImgAttachment_B_PlaceHolder.IsVisible = false;
                                    ImgAttachment_B.IsVisible = true;
                                    // The string "pdf" becomes a file image source, as in slot A.
                                    ImgAttachment_B.Source = "pdf";

                                    // Store file for submission
                                    AttachedFile_B = file1;
                                }
                                else
                                {
                                    // On rejection AttachedFile_B keeps its earlier value and the
                                    // slot's controls are not changed.
                                    await DisplayAlert(AppResources.LMessage, AppResources.LAttachPDF, AppResources.LOK);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                    finally
                    {
                        // Runs whether the branch finished, broke out early or caught an
                        // exception.
                        ImgIndi_B.IsVisible = false;
                        ImgIndi_B.IsRunning = false;
                    }
                    // The size-rejection breaks in this slot jump past this reset, as in slot A.
                    FromAttachmentPopup = false;
                    break;
                case 2:
                    // Slot C follows slot B's steps. The picker is fetched again from
                    // DependencyService for this slot.
                    var _IFile_c = DependencyService.Get<Interface.IFilePicker>();
                    FromGallery = true;
                    try
                    {
                        Interface.FileData file2 = await _IFile_c.PickFile();
                        ImgIndi_C.IsRunning = true;
                        ImgIndi_C.IsVisible = true;
                        // A cancelled or empty pick skips straight to finally and then to the
                        // FromAttachmentPopup reset.
                        if (file2 != null)
                        {
                            // Same size rule as the other slots. For example, "5.0 MB" parses as
                            // 5, which is not greater than 5, so it is accepted.
                            string fileSize = GetFileSize(file2.DataArray.Length);
                            if (fileSize.Contains("GB"))
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                // Leaves the switch past the FromAttachmentPopup reset; finally
                                // hides indicator C.
                                break;
                            }
                            else if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else
                            {
                                // Same full-name test as slot B, with a null FileName sent to the
                                // alert.
                                if (file2.FileName != null && Path.GetFileName(file2.FileName).ToLower().Contains("pdf"))
                                {
                                    EditImageName = "";
                                    EditImageExt = "";
                                    EditAttachedImage = new byte[0];
                                    // Slot C's label, placeholder and image are updated in the
                                    // same order as slots A and B.
                                    ImgAttachment_C_Name.IsVisible = true;
                                    ImgAttachment_C_Name.Text = Path.GetFileName(file2.FileName);
                                    ImgAttachment_C_PlaceHolder.IsVisible = false;
                                    ImgAttachment_C.IsVisible = true;
                                    ImgAttachment_C.Source = "pdf";
                                    // AttachedFile_C holds the picked FileData, whose DataArray
                                    // length was already used for the size check above.
                                    AttachedFile_C = file2;
                                }
                                else
                                {
                                    await DisplayAlert(AppResources.LMessage, AppResources.LAttachPDF, AppResources.LOK);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                    finally
                    {
                        // Hides indicator C on every exit from the try.
                        ImgIndi_C.IsVisible = false;
                        ImgIndi_C.IsRunning = false;
                    }
                    // Reached except after the size-rejection breaks.
                    FromAttachmentPopup = false;
                    break;
                case 3:
                    // Slot D repeats slot C's steps with the D controls and AttachedFile_D.
                    var _IFile_d = DependencyService.Get<Interface.IFilePicker>();
                    FromGallery = true;
                    try
                    {
                        // The awaited pick is checked for null before any size or name check.
                        Interface.FileData file3 = await _IFile_d.PickFile();
                        ImgIndi_D.IsRunning = true;
                        ImgIndi_D.IsVisible = true;
                        if (file3 != null)
                        {
                            // The "GB" check and the "MB" check above 5 apply exactly as in the
                            // other slots.
                            string fileSize = GetFileSize(file3.DataArray.Length);
                            if (fileSize.Contains("GB"))
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                // Leaves the switch from inside the try, skipping the reset at the
                                // end of this case.
                                break;
                            }
                            else if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else
                            {
                                // The lowered name from Path.GetFileName is searched for "pdf", as
                                // in slots B and C.
                                if (Path.GetFileName(file3.FileName).ToLower().Contains("pdf"))
                                {
                                    EditImageName = "";
                                    EditImageExt = "";
                                    EditAttachedImage = new byte[0];
                                    ImgAttachment_D_Name.IsVisible = true;
                                    ImgAttachment_D_Name.Text = Path.GetFileName(file3.FileName);
                                    ImgAttachment_D_PlaceHolder.IsVisible = false;
                                    ImgAttachment_D.IsVisible = true;
                                    ImgAttachment_D.Source = "pdf";
                                    // AttachedFile_D is replaced only on this accepted path.
                                    AttachedFile_D = file3;
                                }
                                else
                                {
                                    await DisplayAlert(AppResources.LMessage, AppResources.LAttachPDF, AppResources.LOK);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                    finally
                    {
                        // Hides indicator D whichever way the try was left.
                        ImgIndi_D.IsVisible = false;
                        ImgIndi_D.IsRunning = false;
                    }
                    // Not reached after a size rejection, because those paths break out earlier.
                    FromAttachmentPopup = false;
                    break;
                case 4:
                    // Slot E repeats slot D's steps with the E controls.
                    var _IFile_e = DependencyService.Get<Interface.IFilePicker>();
                    FromGallery = true;
                    try
                    {
                        Interface.FileData file4 = await _IFile_e.PickFile();
                        ImgIndi_E.IsRunning = true;
                        ImgIndi_E.IsVisible = true;
                        if (file4 != null)
                        {
                            // The same size thresholds apply; a "GB" result is rejected before any
                            // number is parsed.
                            string fileSize = GetFileSize(file4.DataArray.Length);
                            if (fileSize.Contains("GB"))
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else
                            {
                                // Same lowered full-name search for "pdf" as slot D.
                                if (Path.GetFileName(file4.FileName).ToLower().Contains("pdf"))
                                {
                                    EditImageName = "";
                                    EditImageExt = "";
                                    EditAttachedImage = new byte[0];
                                    ImgAttachment_E_Name.IsVisible = true;
                                    ImgAttachment_E_Name.Text = Path.GetFileName(file4.FileName);
                                    ImgAttachment_E_PlaceHolder.IsVisible = false;
                                    ImgAttachment_E.IsVisible = true;
                                    ImgAttachment_E.Source = "pdf";
                                    // The FileData is kept as-is in AttachedFile_E; nothing here
                                    // copies or reads its bytes beyond the size check.
                                    AttachedFile_E = file4;
                                }
                                else
                                {
                                    await DisplayAlert(AppResources.LMessage, AppResources.LAttachPDF, AppResources.LOK);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                    finally
                    {
                        // Runs after success, rejection or a caught exception.
                        ImgIndi_E.IsVisible = false;
                        ImgIndi_E.IsRunning = false;
                    }
                    // Skipped by the size-rejection breaks, as in the other slots.
                    FromAttachmentPopup = false;
                    break;
                case 5:
                    // Slot F repeats the same steps with the F controls.
                    var _IFile_f = DependencyService.Get<Interface.IFilePicker>();
                    FromGallery = true;
                    try
                    {
                        Interface.FileData file5 = await _IFile_f.PickFile();
                        ImgIndi_F.IsRunning = true;
                        ImgIndi_F.IsVisible = true;
                        if (file5 != null)
                        {
                            // Same size handling as the other slots.
                            string fileSize = GetFileSize(file5.DataArray.Length);
                            if (fileSize.Contains("GB"))
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidPDFSize, AppResources.LOK);
                                break;
                            }
                            else
                            {
                                // This slot searches for ".pdf" including the dot. "trip.pdf"
                                // passes, while a name such as "pdfreceipt.png" has no ".pdf" and
                                // goes to the alert.
                                if (Path.GetFileName(file5.FileName).ToLower().Contains(".pdf"))
                                {
                                    EditImageName = "";
                                    EditImageExt = "";
                                    EditAttachedImage = new byte[0];
                                    ImgAttachment_F_Name.IsVisible = true;
                                    ImgAttachment_F_Name.Text = Path.GetFileName(file5.FileName);
                                    ImgAttachment_F_PlaceHolder.IsVisible = false;
                                    ImgAttachment_F.IsVisible = true;
                                    ImgAttachment_F.Source = "pdf";
                                    // AttachedFile_F is set only when both the size check and the
                                    // ".pdf" test pass.
                                    AttachedFile_F = file5;
                                }
                                else
                                {
                                    await DisplayAlert(AppResources.LMessage, AppResources.LAttachPDF, AppResources.LOK);
                                }
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                    finally
                    {
                        // Hides indicator F on every exit from the try.
                        ImgIndi_F.IsVisible = false;
                        ImgIndi_F.IsRunning = false;
                    }
                    // Last state change of PdfTapped for slot F; size rejections skip it.
                    FromAttachmentPopup = false;
                    break;
            }
        }

        /// <summary>
        /// For each slot, the method checks that photo picking is supported, awaits a full-quality
        /// photo, shows the indicator, checks the size, then stores the photo, drops any
        /// AttachedFile in that slot and shows a preview. Unlike PdfTapped, it leaves FromGallery
        /// and FromAttachmentPopup alone. An ExpenseType outside 0 to 5 does nothing.
        /// </summary>
        public async Task GalleryTapped(int ExpenseType)
        {
            switch (ExpenseType)
            {
                case 0:
                    try
                    {
                        // The return below sits inside the try, so finally still runs and hides an
                        // indicator that was never shown.
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.LNoPhotoSupport, AppResources.LPhotoPermission, AppResources.LOK);
                            return;
                        }

                        // PhotoSize.Full with CompressionQuality 100 asks the plugin for the photo
                        // without downscaling or extra compression, so the size check measures the
                        // full-resolution file.
                        var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Full,
                            CompressionQuality = 100
                        });
                        ImgIndi_A.IsRunning = true;
                        ImgIndi_A.IsVisible = true;
                        // Only slot A pauses here for two seconds with the indicator showing, as
                        // in PdfTapped.
                        await Task.Delay(2000);

                        // A cancelled pick returns before any state changes; finally then hides
                        // the indicator.
                        if (file == null)
                            return;

                        // The size comes from the Length of a stream opened with GetStream. A
                        // result of "5.3 MB" is rejected with the image-size alert, while "3 MB"
                        // is accepted.
                        string fileSize = GetFileSize(file.GetStream().Length);
                        if (fileSize.Contains("GB"))
                        {
                            // No break is needed in the rejection branches because the accepting
                            // code sits in the else; control falls through to finally and the
                            // case's break.
                            await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                        }
                        else
                        {
                            if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                            }
                            else
                            {
                                // The Edit fields are emptied only once the photo has passed the
                                // size check.
                                EditImageName = "";
                                EditImageExt = "";
                                EditAttachedImage = new byte[0];
                                // A photo that passed the size check replaces any PDF already
                                // stored for this line; an oversized one leaves the PDF attached.
                                if (AttachedFile_A != null) { AttachedFile_A = null; }
                                // The MediaFile itself is stored. Its Path feeds the label and its
                                // GetStream feeds the preview.
                                AttachedImage_A = file;
                                ImgAttachment_A_Name.IsVisible = true;
                                // Path is the photo's local file path; only the file name part is
                                // shown.
                                ImgAttachment_A_Name.Text = Path.GetFileName(file.Path);
                                ImgAttachment_A_PlaceHolder.IsVisible = false;
                                ImgAttachment_A.IsVisible = true;
                                // The lambda calls GetStream each time the image reads the source,
                                // rather than reusing the stream already opened for the size
                                // check.
                                ImgAttachment_A.Source = ImageSource.FromStream(() => file.GetStream());
                            }
                        }
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message); }
                    finally 
                    {
                        // Hides indicator A after success, rejection, cancel, unsupported picking
                        // or a caught exception.
                        ImgIndi_A.IsVisible = false;
                        ImgIndi_A.IsRunning = false;
                    }
                    
                    // The early returns above leave the method directly and never reach this
                    // break.
                    break;
                case 1:
                    try
                    {
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.LNoPhotoSupport, AppResources.LPhotoPermission, AppResources.LOK);
                            return;
                        }

                        // Slot B asks for the same full-size, quality-100 photo, without slot A's
                        // delay.
                        var fileB = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Full,
                            CompressionQuality = 100
                        });
                        ImgIndi_B.IsRunning = true;
                        ImgIndi_B.IsVisible = true;
                        // A null pick returns at once; the indicator just shown is hidden by
                        // finally.
                        if (fileB == null)
                            return;

                        // The same size thresholds as slot A, read from the photo stream's Length.
                        string fileSize = GetFileSize(fileB.GetStream().Length);
                        if (fileSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                        }
                        else
                        {
                            if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                            }
                            else
                            {
                                EditImageName = "";
                                EditImageExt = "";
                                EditAttachedImage = new byte[0];
                                if (AttachedFile_B != null) { AttachedFile_B = null; }
                                // AttachedImage_B receives the photo only after AttachedFile_B has
                                // been cleared, so slot B holds one attachment kind from this
                                // path.
                                AttachedImage_B = fileB;
                                ImgAttachment_B_Name.IsVisible = true;
                                ImgAttachment_B_Name.Text = Path.GetFileName(fileB.Path);
                                ImgAttachment_B_PlaceHolder.IsVisible = false;
                                ImgAttachment_B.IsVisible = true;
                                // The preview opens a fresh stream through the lambda, as in slot
                                // A.
                                ImgAttachment_B.Source = ImageSource.FromStream(() => fileB.GetStream());
                            }
                        }
                    }
                    catch (Exception ex) { string s = ex.Message; }
                    finally 
                    {
                        // The catch only copies the message into a local, so a failure leaves the
                        // slot unchanged with no alert; this finally still hides the indicator.
                        ImgIndi_B.IsVisible = false;
                        ImgIndi_B.IsRunning = false;
                    }

                    break;
                case 2:
                    try
                    {

                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.LNoPhotoSupport, AppResources.LPhotoPermission, AppResources.LOK);
                            return;
                        }

                        // Slot C uses the same photo options, with no delay before the checks.
                        var fileC = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Full,
                            CompressionQuality = 100
                        });
                        ImgIndi_C.IsRunning = true;
                        ImgIndi_C.IsVisible = true;

                        if (fileC == null)
                            return;

                        // The size string is read the same way; "MB" values above 5 and any "GB"
                        // value are rejected.
                        string fileSize = GetFileSize(fileC.GetStream().Length);
                        if (fileSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                        }
                        else
                        {
                            if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                            }
                            else
                            {
                                EditImageName = "";
                                EditImageExt = "";
                                EditAttachedImage = new byte[0];
                                // Clearing AttachedFile_C here drops a previously picked PDF only
                                // when this photo is accepted.
                                if (AttachedFile_C != null) { AttachedFile_C = null; }
                                AttachedImage_C = fileC;
                                ImgAttachment_C_Name.IsVisible = true;
                                ImgAttachment_C_Name.Text = Path.GetFileName(fileC.Path);
                                ImgAttachment_C_PlaceHolder.IsVisible = false;
                                ImgAttachment_C.IsVisible = true;
                                // The preview stream is opened on demand through the lambda.
                                ImgAttachment_C.Source = ImageSource.FromStream(() => fileC.GetStream());
                            }
                        }
                    }
                    catch (Exception ex) { string s = ex.Message; }
                    finally 
                    {

                    // Hides indicator C on every exit, including the early returns inside the try.
                    ImgIndi_C.IsVisible = false;
                    ImgIndi_C.IsRunning = false;
                    }

                    break;
                case 3:
                    try
                    {


                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.LNoPhotoSupport, AppResources.LPhotoPermission, AppResources.LOK);
                            return;
                        }

                        // Slot D asks for the same full-size, quality-100 photo.
                        var fileD = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Full,
                            CompressionQuality = 100
                        });
                        ImgIndi_D.IsRunning = true;
                        ImgIndi_D.IsVisible = true;

                        if (fileD == null)
                            return;

                        // The same size checks apply; a rejected photo leaves AttachedImage_D and
                        // AttachedFile_D as they were.
                        string fileSize = GetFileSize(fileD.GetStream().Length);
                        if (fileSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                        }
                        else
                        {
                            if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                            }
                            else
                            {
                                EditImageName = "";
                                EditImageExt = "";
                                EditAttachedImage = new byte[0];
                                if (AttachedFile_D != null) { AttachedFile_D = null; }
                                // Stored only after AttachedFile_D has been cleared.
                                AttachedImage_D = fileD;
                                ImgAttachment_D_Name.IsVisible = true;
                                ImgAttachment_D_Name.Text = Path.GetFileName(fileD.Path);
                                ImgAttachment_D_PlaceHolder.IsVisible = false;
                                ImgAttachment_D.IsVisible = true;
                                // The preview reopens the photo stream through the lambda rather
                                // than reusing the one from the size check.
                                ImgAttachment_D.Source = ImageSource.FromStream(() => fileD.GetStream());
                            }
                        }
                    }
                    catch (Exception ex) { string s = ex.Message; }
                    finally 
                    {
                        // Runs after success, rejection, return or a caught exception.
                        ImgIndi_D.IsVisible = false;
                        ImgIndi_D.IsRunning = false;
                    }
                    break;
                case 4:
                    try
                    {

                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.LNoPhotoSupport, AppResources.LPhotoPermission, AppResources.LOK);
                            return;
                        }

                        // Slot E asks for the same full-size, quality-100 photo.
                        var fileE = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Full,
                            CompressionQuality = 100
                        });
                        ImgIndi_E.IsRunning = true;
                        ImgIndi_E.IsVisible = true;

                        if (fileE == null)
                            return;

                        // Same stream-length size check and thresholds as the other slots.
                        string fileSize = GetFileSize(fileE.GetStream().Length);
                        if (fileSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                        }
                        else
                        {
                            if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                            }
                            else
                            {
                                EditImageName = "";
                                EditImageExt = "";
                                EditAttachedImage = new byte[0];
                                if (AttachedFile_E != null) { AttachedFile_E = null; }
                                // Stored in AttachedImage_E after AttachedFile_E is cleared.
                                AttachedImage_E = fileE;
                                ImgAttachment_E_Name.IsVisible = true;
                                ImgAttachment_E_Name.Text = Path.GetFileName(fileE.Path);
                                ImgAttachment_E_PlaceHolder.IsVisible = false;
                                ImgAttachment_E.IsVisible = true;
                                ImgAttachment_E.Source = ImageSource.FromStream(() => fileE.GetStream());
                            }
                        }
                    }
                    catch (Exception ex) { string s = ex.Message; }
                    finally 
                    {
                        // Hides indicator E on every exit from the try.
                        ImgIndi_E.IsVisible = false;
                        ImgIndi_E.IsRunning = false;
                    }
                    break;
                case 5:
                    try
                    {

                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert(AppResources.LNoPhotoSupport, AppResources.LPhotoPermission, AppResources.LOK);
                            return;
                        }

                        // Slot F asks for the same full-size, quality-100 photo.
                        var fileF = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                        {
                            PhotoSize = PhotoSize.Full,
                            CompressionQuality = 100
                        });
                        ImgIndi_F.IsRunning = true;
                        ImgIndi_F.IsVisible = true;

                        if (fileF == null)
                            return;

                        // Same size checks; for example, "7.1 MB" is rejected with the image-size
                        // alert.
                        string fileSize = GetFileSize(fileF.GetStream().Length);
                        if (fileSize.Contains("GB"))
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                        }
                        else
                        {
                            if (fileSize.Contains("MB") && float.Parse(fileSize.Split(' ')[0]) > 5)
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LValidImageSize, AppResources.LOK);
                            }
                            else
                            {
                                EditImageName = "";
                                EditImageExt = "";
                                EditAttachedImage = new byte[0];
                                if (AttachedFile_F != null) { AttachedFile_F = null; }
                                // Stored in AttachedImage_F once the photo has passed the size
                                // check.
                                AttachedImage_F = fileF;
                                ImgAttachment_F_Name.IsVisible = true;
                                ImgAttachment_F_Name.Text = Path.GetFileName(fileF.Path);
                                ImgAttachment_F_PlaceHolder.IsVisible = false;
                                ImgAttachment_F.IsVisible = true;
                                // The preview reads the photo through a new stream each time the
                                // image loads.
                                ImgAttachment_F.Source = ImageSource.FromStream(() => fileF.GetStream());
                            }
                        }
                    }
                    catch (Exception ex) { string s= ex.Message; }
                    finally 
                    {
                        // Hides indicator F whichever way the try was left.
                        ImgIndi_F.IsVisible = false;
                        ImgIndi_F.IsRunning = false;
                    }
                    // Ends GalleryTapped for slot F; the early returns above bypass this break but
                    // not the finally.
                    break;
            }
        }

    }
}
