/*
 * Builds and posts the six kinds of travel expense lines (travel mode, local conveyance, lodging,
 * meals, personal conveyance and other) from the tabs of the travel expense form. Each method
 * reads one tab's controls, marked by the suffixes A to F, into a request object, adds at most one
 * attachment as Base64 text, serializes it with Json.NET and posts it to its own service URL. The
 * methods share the application header in AppFindObj, the expense id in strExpenseId1 and the
 * edit-image fields EditAttachedImage, EditImageName and EditImageExt. Those edit-image fields
 * override any newly picked attachment, and they are reset only after a successful post. On
 * success each method reloads its own list and the summary, then clears its tab; any exception is
 * only written to the console.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Plugin.Media;
using Xamarin.Forms;
using HRMS.CommonClass;

using Newtonsoft.Json;
using HRMS.AppResource;

using HRMS.ServiceClasses;
// using HRMS.ViewModel.Services;
using CarouselView.FormsPlugin.Abstractions;

namespace HRMS.View.Travel
{
    public partial class TravelExpenseForm : ContentPage
    {
        /// <summary>
        /// Posts the travel mode expense from tab A. InsertOrUpdate is sent unchanged as
        /// OperationFlag and travelModeExpenseID as the line's id, so the caller decides whether
        /// this is a new line or an edit. The task completes after the reload and clear on success,
        /// after an alert on rejection or a null reply, or after an exception is logged. It does
        /// not fault, because the whole body sits inside a try that catches Exception.
        /// </summary>
        public async Task PostTravelModeExpense(string InsertOrUpdate, string travelModeExpenseID)
        {
            // Every step, including the alerts, runs inside this try. An exception anywhere, such
            // as an unselected picker or a null Text, ends the method with no message to the user.
            try
            {
                // TravelTypeId looks up DicTravelMode by key, the picker's display text, and sends
                // the value. TravelClassID looks up DicTraveClass_A by value and sends the key, so
                // the two dictionaries are keyed in opposite directions. Both lookups use First,
                // which throws when no entry matches, and a SelectedIndex of -1 throws on the
                // Items indexer. Either exception lands in the catch, and nothing is posted.
                ServiceClasses.ServiceClasses.PostTravelMode
                    objPostTraveModel = new ServiceClasses.ServiceClasses.PostTravelMode()
                    {
                        OperationFlag = InsertOrUpdate,
                        PTravelModeExpenseID = travelModeExpenseID,
                        TravelApplicationID = AppFindObj.ApplicationID,
                        Emp_Grade = AppFindObj.EmpGrade,
                        TravelExpenseApplicationID = strExpenseId1,
                        ExpenseDate = App.GetDate(DpckrTravelDate_A.Date),
                        AppDt = App.GetDate(DateTime.Now),
                        AppFromDate = AppFindObj.TravelFromDate,
                        AppToDate = AppFindObj.TravelToDate,
                        TravelTypeId = DicTravelMode.First(X => X.Key == PckrTravelMode_A.Items[PckrTravelMode_A.SelectedIndex]).Value,
                        TravelClassID = DicTraveClass_A.First(X => X.Value == pckrTravelClass_A.Items[pckrTravelClass_A.SelectedIndex]).Key,
                        TicketAmount = TxtAmount_A.Text.Trim(),
                        Remarks = EditorDetails_A.Text.Trim()
                    };

                // With neither a picked file nor a photo, the four attachment fields are still
                // filled, with "N" and three empty strings. Each branch below sets all four, so
                // the JSON always carries them.
                if (AttachedFile_A == null && AttachedImage_A == null)
                {

                    objPostTraveModel.HasAttachmentFile = "N";
                    objPostTraveModel.AttachFileName = "";
                    objPostTraveModel.AttachFileExt = "";
                    objPostTraveModel.AttachmentFileBytes = "";

                }
                else if (AttachedFile_A != null)
                {
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The name and extension are split at the last dot. For example, "bill.pdf"
                    // gives "bill" and "pdf". A name without a dot sends an empty extension.
                    string[] AttyName = { Path.GetFileNameWithoutExtension(AttachedFile_A.FileName), Path.GetExtension(AttachedFile_A.FileName).TrimStart('.') };
                    objPostTraveModel.AttachFileExt = AttyName[1];
                    objPostTraveModel.AttachFileName = AttyName[0];
                    // The whole byte array is encoded, and every 3 bytes become 4 characters. For
                    // example, a 300 KB file is posted as about 400 KB of text.
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(AttachedFile_A.DataArray, 0, AttachedFile_A.DataArray.Length);
                }
                else if (AttachedImage_A != null)
                {

                    // A picked file wins over a photo when both are set, because this branch is
                    // reached only when AttachedFile_A is null.
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // Path.GetExtension keeps the leading dot here, so a photo at "photo.jpg"
                    // sends ".jpg", while the file branch above sends "jpg".
                    objPostTraveModel.AttachFileExt = Path.GetExtension(AttachedImage_A.Path);
                    objPostTraveModel.AttachFileName = Path.GetFileNameWithoutExtension(AttachedImage_A.Path);

                    // The photo's stream is copied whole into memory and then encoded in the same
                    // Base64 form as the file branch.
                    MemoryStream memory = new MemoryStream();
                    AttachedImage_A.GetStream().CopyTo(memory);
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(memory.ToArray(), 0, memory.ToArray().Length);
                    memory.Dispose();

                }

                // A non-empty EditAttachedImage replaces whatever the branches above chose,
                // including the "N" case. For example, with 5 bytes stored there, the post carries
                // EditImageName, EditImageExt and 8 Base64 characters even if the user picked a
                // new file.
                if (EditAttachedImage != null && EditAttachedImage.Length > 0)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    objPostTraveModel.AttachFileName = EditImageName;
                    objPostTraveModel.AttachFileExt = EditImageExt;
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(EditAttachedImage, 0, EditAttachedImage.Length);

                }


                // The stored name and extension are cleared only after the server accepts the
                // post, so a retry after a rejection still sends them.
                string ObjData = JsonConvert.SerializeObject(objPostTraveModel);

                // The reply is deserialized as RootObjectTravelForm. A null result goes to the
                // generic server error alert at the end.
                ServiceClasses.ServiceClasses.RootObjectTravelForm Obj = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectTravelForm>(ServiceURL.PostTravelMode, ObjData);

                if (Obj != null)
                {


                    // Flag decides the outcome. The server's Message is shown either way, as a
                    // short toast on success and as an alert on rejection.
                    if (Obj.Flag)
                    {
                        HelperToast.ShortMessage(Obj.Message);
                        // The tab's list is reloaded first, then the shared summary, and both are
                        // awaited before the form is cleared.
                        await GetTravelModeExpense();
                        await GetTravelSummary();
                        ClearAContent();
                        // The totals row and its separator are hidden after a save; if they are
                        // already hidden, nothing changes.
                        if (GrandLstA.IsVisible)
                        {
                            GrandLstA.IsVisible = false;
                            SeperatorA.IsVisible = false;
                        }
                        // An empty array, rather than null, fails the Length > 0 check, so the
                        // next post from any of the six tabs no longer reuses this image.
                        EditAttachedImage = new Byte[0];
                        EditImageName = "";
                        EditImageExt = "";
                    }
                    else
                    {

                        // On rejection the tab keeps its input and the edit-image fields, so the
                        // user can correct the entry and post again with the same attachment.
                        await DisplayAlert(AppResources.LMessage, Obj.Message, AppResources.LOK);

                        return;

                    }
                }
                else
                {
                    // A null reply gets a localized generic error instead of a message from the
                    // server.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception Ex) { System.Console.WriteLine(Ex.Message); }
        }


        /// <summary>
        /// Posts a local conveyance line from tab B. It follows the same steps as the travel mode
        /// post and uses the same PostTravelMode request type, but reads its own controls and posts
        /// to ServiceURL.PostLocalConveyance.
        /// </summary>
        public async Task PostLocalConveyanceExpense(string InsertOrUpdate, string travelModeExpenseID)
        {
            try
            {
                // TravelTypeId is fixed at "LC" instead of being read from a picker. TravelClassID
                // uses FirstOrDefault, so picker text with no match in DicTraveClass_B sends the
                // default pair's key, the key type's default, instead of throwing. An unselected
                // picker still throws on the Items indexer.
                ServiceClasses.ServiceClasses.PostTravelMode
                    objPostTraveModel = new ServiceClasses.ServiceClasses.PostTravelMode()
                    {
                        OperationFlag = InsertOrUpdate,
                        PTravelModeExpenseID = travelModeExpenseID,
                        TravelApplicationID = AppFindObj.ApplicationID,
                        Emp_Grade = AppFindObj.EmpGrade,
                        TravelExpenseApplicationID = strExpenseId1,
                        ExpenseDate = App.GetDate(DpckrTravelDate_B.Date),
                        AppDt = App.GetDate(DateTime.Now),
                        AppFromDate = AppFindObj.TravelFromDate,
                        AppToDate = AppFindObj.TravelToDate,
                        TravelTypeId = "LC",
                        TravelClassID = DicTraveClass_B.FirstOrDefault(X => X.Value == pckrTravelClass_B.Items[pckrTravelClass_B.SelectedIndex]).Key,
                        TicketAmount = TxtAmount_B.Text.Trim(),
                        Remarks = EditorDetails_B.Text.Trim()
                    };

                // Tab B's own file and photo fields drive the same three attachment cases as tab
                // A.
                if (AttachedFile_B == null && AttachedImage_B == null)
                {

                    objPostTraveModel.HasAttachmentFile = "N";
                    objPostTraveModel.AttachFileName = "";
                    objPostTraveModel.AttachFileExt = "";
                    objPostTraveModel.AttachmentFileBytes = "";

                }
                else if (AttachedFile_B != null)
                {
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The name and extension are split at the last dot. A name without a dot
                    // sends an empty extension.
                    string[] AttyName = { Path.GetFileNameWithoutExtension(AttachedFile_B.FileName), Path.GetExtension(AttachedFile_B.FileName).TrimStart('.') };
                    objPostTraveModel.AttachFileExt = AttyName[1];
                    objPostTraveModel.AttachFileName = AttyName[0];
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(AttachedFile_B.DataArray, 0, AttachedFile_B.DataArray.Length);
                }
                else if (AttachedImage_B != null)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    // As in tab A, the photo extension keeps its dot, while the file branch strips
                    // it.
                    objPostTraveModel.AttachFileExt = Path.GetExtension(AttachedImage_B.Path);
                    objPostTraveModel.AttachFileName = Path.GetFileNameWithoutExtension(AttachedImage_B.Path);

                    MemoryStream memory = new MemoryStream();
                    AttachedImage_B.GetStream().CopyTo(memory);
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(memory.ToArray(), 0, memory.ToArray().Length);
                    memory.Dispose();

                }

                // A stored edit image still overrides tab B's own attachment, because all six
                // posts read the same edit-image fields.
                if (EditAttachedImage != null && EditAttachedImage.Length > 0)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    objPostTraveModel.AttachFileName = EditImageName;
                    objPostTraveModel.AttachFileExt = EditImageExt;
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(EditAttachedImage, 0, EditAttachedImage.Length);

                }


                // The stored name and extension are cleared only after the server accepts the
                // post.
                string ObjData = JsonConvert.SerializeObject(objPostTraveModel);

                // The reply uses the same RootObjectTravelForm shape as the travel mode post.
                ServiceClasses.ServiceClasses.RootObjectTravelForm Obj = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectTravelForm>(ServiceURL.PostLocalConveyance, ObjData);

                if (Obj != null)
                {


                    if (Obj.Flag)
                    {
                        HelperToast.ShortMessage(Obj.Message);
                        // Only tab B's list, the summary and tab B's controls are refreshed; the
                        // other tabs keep their content.
                        await GetLocalConveyanceExpense();
                        await GetTravelSummary();
                        ClearBContent();
                        if (GrandLstB.IsVisible)
                        {
                            GrandLstB.IsVisible = false;
                            SeperatorB.IsVisible = false;
                        }
                        // Without this reset, a later post on any other tab would carry the same
                        // image.
                        EditAttachedImage = new Byte[0];
                        EditImageName = "";
                        EditImageExt = "";
                    }
                    else
                    {

                        // The rejection message comes from the server, and nothing on tab B is
                        // cleared.
                        await DisplayAlert(AppResources.LMessage, Obj.Message, AppResources.LOK);

                        return;

                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception Ex) { System.Console.WriteLine(Ex.Message); }
        }

        /// <summary>
        /// Posts a lodging line from tab C with the TravelLodging request type. Besides the expense
        /// date, it sends a from and to date range and a day count. The city comes from the shared
        /// SelectedTravelCity rather than from a tab C picker.
        /// </summary>
        public async Task PostTravelLodgingExpense(string InsertOrUpdate, string TravelLodgingExpenseId)
        {
            try
            {
                // LodgingDays is sent as typed, without Trim, unlike the amount and the details.
                // SelectedTravelCity.Value is also read by the meals post, so both tabs send
                // whichever city that field holds at the moment of posting.
                ServiceClasses.ServiceClasses.TravelLodging
                    objPostTraveModel = new ServiceClasses.ServiceClasses.TravelLodging()
                    {
                        OperationFlag = InsertOrUpdate,
                        PTravelLoadgingExpenseID = TravelLodgingExpenseId,
                        TravelApplicationID = AppFindObj.ApplicationID,
                        AppFromDate = AppFindObj.TravelFromDate,
                        AppToDate = AppFindObj.TravelToDate,
                        Emp_Grade = AppFindObj.EmpGrade,
                        TravelExpenseApplicationID = strExpenseId1,
                        ExpenseDate = App.GetDate(DpckrExpense_C.Date),
                        AppDt = App.GetDate(DateTime.Now),
                        LodgingExpenseFromDate = App.GetDate(DPckrFromDate_C.Date),
                        LodgingExpenseToDate = App.GetDate(DPckrToDate_C.Date),
                        LodgingDays = TxtLodgingDays_C.Text,
                        LodgingCityID = SelectedTravelCity.Value,
                        LodgingAmount = TxtExpenseAmount_C.Text.Trim(),
                        LodgingDetails = EditorDetails_C.Text.Trim()
                    };

                // With neither a file nor a photo picked on tab C, the four attachment fields are
                // sent as "N" and empty strings.
                if (AttachedFile_C == null && AttachedImage_C == null)
                {

                    objPostTraveModel.HasAttachmentFile = "N";
                    objPostTraveModel.AttachFileName = "";
                    objPostTraveModel.AttachFileExt = "";
                    objPostTraveModel.AttachmentFileBytes = "";

                }
                else if (AttachedFile_C != null)
                {
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The name and extension are split at the last dot. For example, "room.jpg"
                    // gives "room" and "jpg".
                    string[] AttyName = { Path.GetFileNameWithoutExtension(AttachedFile_C.FileName), Path.GetExtension(AttachedFile_C.FileName).TrimStart('.') };
                    objPostTraveModel.AttachFileExt = AttyName[1];
                    objPostTraveModel.AttachFileName = AttyName[0];
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(AttachedFile_C.DataArray, 0, AttachedFile_C.DataArray.Length);
                }
                else if (AttachedImage_C != null)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    // This extension keeps its leading dot, unlike the trimmed one in the file
                    // branch.
                    objPostTraveModel.AttachFileExt = Path.GetExtension(AttachedImage_C.Path);
                    objPostTraveModel.AttachFileName = Path.GetFileNameWithoutExtension(AttachedImage_C.Path);

                    MemoryStream memory = new MemoryStream();
                    AttachedImage_C.GetStream().CopyTo(memory);
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(memory.ToArray(), 0, memory.ToArray().Length);
                    memory.Dispose();

                }

                // The edit-image override applies to lodging too, and it replaces tab C's own
                // pick.
                if (EditAttachedImage != null && EditAttachedImage.Length > 0)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    objPostTraveModel.AttachFileName = EditImageName;
                    objPostTraveModel.AttachFileExt = EditImageExt;
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(EditAttachedImage, 0, EditAttachedImage.Length);

                }


                // The stored name and extension are cleared only after the server accepts the
                // post.
                string ObjData = JsonConvert.SerializeObject(objPostTraveModel);

                // The reply is read as RootObjectExpenseId rather than RootObjectTravelForm, but
                // only its Flag and Message are used here.
                ServiceClasses.ServiceClasses.RootObjectExpenseId Obj = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectExpenseId>(ServiceURL.PostTravelLodging, ObjData);

                if (Obj != null)
                {


                    if (Obj.Flag)
                    {
                        HelperToast.ShortMessage(Obj.Message);
                        // The lodging list and then the summary are reloaded before tab C is
                        // cleared.
                        await GetTravelLodgingExpense();
                        await GetTravelSummary();
                        ClearCContent();
                        if (GrandLstC.IsVisible)
                        {
                            GrandLstC.IsVisible = false;
                            SeperatorC.IsVisible = false;
                        }
                        // Clears the shared edit-image state only on this success path.
                        EditAttachedImage = new Byte[0];
                        EditImageName = "";
                        EditImageExt = "";
                    }
                    else
                    {

                        // Tab C keeps its input after a rejection.
                        await DisplayAlert(AppResources.LMessage, Obj.Message, AppResources.LOK);

                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception Ex) { System.Console.WriteLine(Ex.Message); }
        }


        /// <summary>
        /// Posts a meals line from tab D with the TravelMeals request type. The application's
        /// from-date goes in AppFromDt, and the bill choice is turned into "1" or "0".
        /// </summary>
        public async Task PostTravelMealsExpense(string InsertOrUpdate, string travelModeExpenseID)
        {
            try
            {

                // drpMealsExpenseType is always sent as an empty string. drpMealsWithBill is left
                // out of the initializer because it is set just below from the bill picker.
                ServiceClasses.ServiceClasses.TravelMeals
                    objPostTraveModel = new ServiceClasses.ServiceClasses.TravelMeals()
                    {
                        OperationFlag = InsertOrUpdate,
                        PTravelMealExpenseID = travelModeExpenseID,
                        TravelExpenseApplicationID = strExpenseId1,
                        TravelApplicationID = AppFindObj.ApplicationID,
                        AppFromDt = AppFindObj.TravelFromDate,
                        AppToDate = AppFindObj.TravelToDate,
                        Emp_Grade = AppFindObj.EmpGrade,
                        ExpenseDate = App.GetDate(DpckrExpense_D.Date),
                        AppDt = App.GetDate(DateTime.Now),
                        MealCityID = SelectedTravelCity.Value,
                        drpMealsExpenseType = "",
                        MealsAmount = TxtExpenseAmount_D.Text.Trim(),
                        MealDetails = EditorDetails_D.Text.Trim()
                    };

                // The check is a case-sensitive substring test on the picker's text. Any item
                // containing "Yes" sends "1", and every other item, including one spelled "yes",
                // sends "0". A SelectedIndex of -1 throws here, and the post ends in the catch.
                if (PckrIsBill_D.Items[PckrIsBill_D.SelectedIndex].Contains("Yes"))
                {
                    objPostTraveModel.drpMealsWithBill = "1";

                }

                else
                {
                    objPostTraveModel.drpMealsWithBill = "0";
                }

                // The attachment fields for tab D follow the same none, file or photo order as the
                // other tabs.
                if (AttachedFile_D == null && AttachedImage_D == null)
                {

                    objPostTraveModel.HasAttachmentFile = "N";
                    objPostTraveModel.AttachFileName = "";
                    objPostTraveModel.AttachFileExt = "";
                    objPostTraveModel.AttachmentFileBytes = "";

                }
                else if (AttachedFile_D != null)
                {
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The name and extension are split at the last dot.
                    string[] AttyName = { Path.GetFileNameWithoutExtension(AttachedFile_D.FileName), Path.GetExtension(AttachedFile_D.FileName).TrimStart('.') };
                    objPostTraveModel.AttachFileExt = AttyName[1];
                    objPostTraveModel.AttachFileName = AttyName[0];
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(AttachedFile_D.DataArray, 0, AttachedFile_D.DataArray.Length);
                }
                else if (AttachedImage_D != null)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The photo extension keeps its leading dot, for example ".jpg".
                    objPostTraveModel.AttachFileExt = Path.GetExtension(AttachedImage_D.Path);
                    objPostTraveModel.AttachFileName = Path.GetFileNameWithoutExtension(AttachedImage_D.Path);

                    MemoryStream memory = new MemoryStream();
                    AttachedImage_D.GetStream().CopyTo(memory);
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(memory.ToArray(), 0, memory.ToArray().Length);
                    memory.Dispose();

                }

                // When EditAttachedImage holds any bytes, it overrides tab D's pick as well.
                if (EditAttachedImage != null && EditAttachedImage.Length > 0)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    objPostTraveModel.AttachFileName = EditImageName;
                    objPostTraveModel.AttachFileExt = EditImageExt;
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(EditAttachedImage, 0, EditAttachedImage.Length);

                }


                // The stored name and extension are cleared only after the server accepts the
                // post.
                string ObjData = JsonConvert.SerializeObject(objPostTraveModel);

                // Posts to ServiceURL.PostTravelMeal and reads the reply as RootObjectTravelForm.
                ServiceClasses.ServiceClasses.RootObjectTravelForm Obj = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectTravelForm>(ServiceURL.PostTravelMeal, ObjData);

                if (Obj != null)
                {


                    if (Obj.Flag)
                    {
                        HelperToast.ShortMessage(Obj.Message);
                        // The meals list and the summary are reloaded before tab D is cleared.
                        await GetTravelMealsExpense();
                        await GetTravelSummary();
                        ClearDContent();
                        if (GrandLstD.IsVisible)
                        {
                            GrandLstD.IsVisible = false;
                            SeperatorD.IsVisible = false;
                        }
                        // After this reset, the next post from any tab falls back to its own
                        // attachment fields.
                        EditAttachedImage = new Byte[0];
                        EditImageName = "";
                        EditImageExt = "";
                    }
                    else
                    {

                        // The server's rejection text is shown, and tab D is left unchanged.
                        await DisplayAlert(AppResources.LMessage, Obj.Message, AppResources.LOK);

                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception Ex) { System.Console.WriteLine(Ex.Message); }
        }

        /// <summary>
        /// Posts a personal conveyance line from tab E. Unlike the first four posts, it sends
        /// neither AppDt nor the application's date range; only the expense date, vehicle type,
        /// distance, amount and details go with the ids.
        /// </summary>
        public async Task PostPersonalConvayanceExpense(string InsertOrUpdate, string travelModeExpenseID)
        {
            try
            {


                // drpVehicleType looks up DicVehichleType by key, the picker text, and sends the
                // value using First, so text with no entry throws and nothing is posted. Distance
                // and amount are sent as trimmed text, and no number check is made here.
                ServiceClasses.ServiceClasses.PersonalConveyance
                    objPostTraveModel = new ServiceClasses.ServiceClasses.PersonalConveyance()
                    {
                        OperationFlag = InsertOrUpdate,
                        PTravelPersonalExpenseID = travelModeExpenseID,
                        TravelApplicationID = AppFindObj.ApplicationID,
                        Emp_Grade = AppFindObj.EmpGrade,
                        TravelExpenseApplicationID = strExpenseId1,
                        ExpenseDate = App.GetDate(DpckrExpense_E.Date),
                        drpVehicleType = DicVehichleType.First(X => X.Key == PckVehicalType_E.Items[PckVehicalType_E.SelectedIndex]).Value,
                        VehicleDistance = TxtDistance_E.Text.Trim(),
                        OwnVehicleExpense = TxtAmount_E.Text.Trim(),
                        PersonalConveyanceDetails = EditorDetails_E.Text.Trim()
                    };

                // With neither a file nor a photo on tab E, "N" and empty strings are sent.
                if (AttachedFile_E == null && AttachedImage_E == null)
                {

                    objPostTraveModel.HasAttachmentFile = "N";
                    objPostTraveModel.AttachFileName = "";
                    objPostTraveModel.AttachFileExt = "";
                    objPostTraveModel.AttachmentFileBytes = "";

                }
                else if (AttachedFile_E != null)
                {
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The part after the last dot is sent as the extension.
                    string[] AttyName = { Path.GetFileNameWithoutExtension(AttachedFile_E.FileName), Path.GetExtension(AttachedFile_E.FileName).TrimStart('.') };
                    objPostTraveModel.AttachFileExt = AttyName[1];
                    objPostTraveModel.AttachFileName = AttyName[0];
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(AttachedFile_E.DataArray, 0, AttachedFile_E.DataArray.Length);
                }
                else if (AttachedImage_E != null)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    // As in the other tabs, this extension includes the dot.
                    objPostTraveModel.AttachFileExt = Path.GetExtension(AttachedImage_E.Path);
                    objPostTraveModel.AttachFileName = Path.GetFileNameWithoutExtension(AttachedImage_E.Path);

                    MemoryStream memory = new MemoryStream();
                    AttachedImage_E.GetStream().CopyTo(memory);
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(memory.ToArray(), 0, memory.ToArray().Length);
                    memory.Dispose();

                }

                // The shared edit image takes precedence over tab E's own attachment.
                if (EditAttachedImage != null && EditAttachedImage.Length > 0)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    objPostTraveModel.AttachFileName = EditImageName;
                    objPostTraveModel.AttachFileExt = EditImageExt;
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(EditAttachedImage, 0, EditAttachedImage.Length);

                }


                // The stored name and extension are cleared only after the server accepts the
                // post.
                string ObjData = JsonConvert.SerializeObject(objPostTraveModel);

                // Posts to ServiceURL.PostPersonalConvayance; only Flag and Message are read from
                // the reply.
                ServiceClasses.ServiceClasses.RootObjectTravelForm Obj = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectTravelForm>(ServiceURL.PostPersonalConvayance, ObjData);

                if (Obj != null)
                {


                    if (Obj.Flag)
                    {
                        HelperToast.ShortMessage(Obj.Message);
                        // Reloads the personal conveyance list, then the summary, then clears tab
                        // E.
                        await GetPersonalConvayanceExpense();
                        await GetTravelSummary();
                        ClearEContent();
                        if (GrandLstE.IsVisible)
                        {
                            GrandLstE.IsVisible = false;
                            SeperatorE.IsVisible = false;
                        }
                        // Resets the shared edit-image fields so that later posts use their own
                        // attachments.
                        EditAttachedImage = new Byte[0];
                        EditImageName = "";
                        EditImageExt = "";
                    }
                    else
                    {

                        // On rejection the alert shows the server's text, and tab E keeps its
                        // input.
                        await DisplayAlert(AppResources.LMessage, Obj.Message, AppResources.LOK);

                        return;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception Ex) { System.Console.WriteLine(Ex.Message); }
        }




        /// <summary>
        /// Posts an other expense from tab F with the TravelOther request type. That request
        /// carries neither the employee grade nor AppDt nor the application's date range.
        /// </summary>
        public async Task PostTravelOtherExpense(string InsertOrUpdate, string travelOtherExpenseID)
        {
            try
            {


                // TourOtherId matches the picker text against DicOtherType_F's values and sends
                // the key. Because it uses FirstOrDefault, unmatched text sends the key type's
                // default instead of failing.
                ServiceClasses.ServiceClasses.TravelOther
                    objPostTraveModel = new ServiceClasses.ServiceClasses.TravelOther()
                    {
                        OperationFlag = InsertOrUpdate,
                        PTourOtherExpenseID = travelOtherExpenseID,
                        TravelApplicationID = AppFindObj.ApplicationID,
                        TravelExpenseApplicationID = strExpenseId1,
                        ExpenseDate = App.GetDate(DpckrExpense_F.Date),
                        TourOtherId = DicOtherType_F.FirstOrDefault(X => X.Value == OtherType_F.Items[OtherType_F.SelectedIndex]).Key,
                        TourOtherExpenseAmount = TxtExpenseAmount_F.Text.Trim(),
                        TourOtherDetails = EditorDetails_F.Text.Trim()
                    };

                // With no file and no photo on tab F, the attachment fields are sent as "N" and
                // empty strings.
                if (AttachedFile_F == null && AttachedImage_F == null)
                {

                    objPostTraveModel.HasAttachmentFile = "N";
                    objPostTraveModel.AttachFileName = "";
                    objPostTraveModel.AttachFileExt = "";
                    objPostTraveModel.AttachmentFileBytes = "";

                }
                else if (AttachedFile_F != null)
                {
                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The name and extension are split at the last dot. For example, "toll.png"
                    // gives "toll" and "png".
                    string[] AttyName = { Path.GetFileNameWithoutExtension(AttachedFile_F.FileName), Path.GetExtension(AttachedFile_F.FileName).TrimStart('.') };
                    objPostTraveModel.AttachFileExt = AttyName[1];
                    objPostTraveModel.AttachFileName = AttyName[0];
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(AttachedFile_F.DataArray, 0, AttachedFile_F.DataArray.Length);
                }
                else if (AttachedImage_F != null)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    // The photo extension is sent with its leading dot, while the file branch
                    // strips it.
                    objPostTraveModel.AttachFileExt = Path.GetExtension(AttachedImage_F.Path);
                    objPostTraveModel.AttachFileName = Path.GetFileNameWithoutExtension(AttachedImage_F.Path);

                    MemoryStream memory = new MemoryStream();
                    AttachedImage_F.GetStream().CopyTo(memory);
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(memory.ToArray(), 0, memory.ToArray().Length);
                    memory.Dispose();

                }

                // A non-empty edit image replaces tab F's own attachment, as in every other tab.
                if (EditAttachedImage != null && EditAttachedImage.Length > 0)
                {

                    objPostTraveModel.HasAttachmentFile = "Y";
                    objPostTraveModel.AttachFileName = EditImageName;
                    objPostTraveModel.AttachFileExt = EditImageExt;
                    objPostTraveModel.AttachmentFileBytes = Convert.ToBase64String(EditAttachedImage, 0, EditAttachedImage.Length);

                }


                // The stored name and extension are cleared only after the server accepts the
                // post.
                string ObjData = JsonConvert.SerializeObject(objPostTraveModel);

                // Posts to ServiceURL.PostTravelOther and reads the reply as RootObjectTravelForm.
                ServiceClasses.ServiceClasses.RootObjectTravelForm Obj = await GetResponseFromWebService.GetResponsePostData<ServiceClasses.ServiceClasses.RootObjectTravelForm>(ServiceURL.PostTravelOther, ObjData);

                if (Obj != null)
                {


                    if (Obj.Flag)
                    {
                        HelperToast.ShortMessage(Obj.Message);
                        // The other-expense list and the summary are reloaded before tab F is
                        // cleared.
                        await GetTravelOtherExpense();
                        await GetTravelSummary();
                        ClearFContent();
                        if (GrandLstF.IsVisible)
                        {
                            GrandLstF.IsVisible = false;
                            SeperatorF.IsVisible = false;
                        }
                        // Clearing here keeps the edit image from leaking into the next post on
                        // any tab.
                        EditAttachedImage = new Byte[0];
                        EditImageName = "";
                        EditImageExt = "";
                    }
                    else
                    {

                        // The server's message explains the rejection, and tab F keeps what the
                        // user entered.
                        await DisplayAlert(AppResources.LMessage, Obj.Message, AppResources.LOK);

                        return;
                    }
                }
                else
                {
                    // A null reply shows the same localized server error as the other five posts.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception Ex) { System.Console.WriteLine(Ex.Message); }
        }
    }
}
