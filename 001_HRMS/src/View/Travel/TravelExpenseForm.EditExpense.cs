/*
 * Loads a saved expense row back into one of six collapsible entry forms, lettered A to F, so the
 * user can edit it. The tapped image's ClassId holds the form letter and row id, for example
 * "C_7". The handler opens and scrolls to the matching form and finds the row in that form's
 * in-memory list. It then fills the pickers and text fields, relabels the submit button "Update"
 * with the row id in its ClassId, and loads the attachment bytes. The attachment bytes, name and
 * extension go into page fields shared by all six forms, so each edit overwrites what the last one
 * left there.
 */
using HRMS.AppResource;
using HRMS.Interface;
using static HRMS.ServiceClasses.ServiceClasses;
using Newtonsoft.Json.Linq;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Stormlion.ImageCropper;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{ 
	public partial class TravelExpenseForm : Xamarin.Forms.ContentPage
	{
        /// <summary>
        /// Declared async void to fit the tap event signature, so nothing can await it. The busy
        /// check below is the only thing that stops two loads from overlapping.
        /// </summary>
        public async void EditTapped(object sender, EventArgs args)
        {
            // A running indicator means a load is already under way, and the tap is dropped. Each
            // case sets the indicator before its first await, so a second tap that arrives during
            // the awaits is also ignored.
            if (!MainIndicator.IsRunning)
            {
                // The sender must be an Image. Its ClassId is expected as letter, underscore, row
                // id, and needs at least two parts after the split or indexing Temp[1] throws.
                string EditExpenseID = ((Image)sender).ClassId;
                string[] Temp = EditExpenseID.Split('_');

                // Rebuilds only the first two parts, so "A_12" and "A_12_x" both become "A_12".
                // The lists' own ids carry the letter prefix, and lookups compare against this
                // full string.
                string checkExpenseID = Temp[0] + "_" + Temp[1];

                // The match is case-sensitive. "A" selects travel-mode rows (TravelExpensetemp),
                // "B" LocalConvayance, "C" LodgingExpense, "D" TravelMeal, "E" PersonalConvayance
                // and "F" TravelTour. Any other letter falls to default and changes nothing, not
                // even the indicator.
                switch (Temp[0])
                {
                    case "A":
                        MainIndicator.IsRunning = true;
                        // Called with false before any await and with true once the form is
                        // filled. This brackets the whole load.
                        DisableButtons(false);

                        // Expands form A only if it is collapsed, and swaps its toggle icon to the
                        // minus image so the icon matches the open state.
                        if (!FormA.IsVisible)
                        {
                            FormA.IsVisible = true;
                            MaxImage_A.Source = AppResources.ImgMinus;
                        }
                        // The date picker and attachment preview are shown, and the placeholder is
                        // hidden for now. The attachment branch further down shows the placeholder
                        // again when the row has no link.
                        DpckrTravelDate_A.IsVisible = true;
                        ImgAttachment_A.IsVisible = true;
                        ImgAttachment_A_PlaceHolder.IsVisible = false;
                        // Only Android and iOS scroll. Both branches make the same call, and any
                        // other platform stays where it is.
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            await MainScroll.ScrollToAsync(AMainStack, ScrollToPosition.Start, true);
                        }
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            await MainScroll.ScrollToAsync(AMainStack, ScrollToPosition.Start, true);
                        }

                        // First needs a row whose TravelModeExpenseID equals the rebuilt id. It
                        // throws InvalidOperationException when none exists.
                        SbTravelExpenseList ModeExpenseRow = TravelExpensetemp.First(x => x.TravelModeExpenseID == checkExpenseID);

                        // ExpenseDate must be in day/month/year form with two-digit day and month
                        // and a four-digit year. Any other shape makes ParseExact throw
                        // FormatException.
                        DpckrTravelDate_A.Date = DateTime.ParseExact(ModeExpenseRow.ExpenseDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);


                        // Picks the first picker item whose text appears inside the stored
                        // TravelMode string. Stored "X Y" matches an item "X", so an earlier,
                        // shorter item wins over a later exact one. If nothing matches, the mode
                        // picker and the class list keep their current state.
                        for (int i = 0; i < PckrTravelMode_A.Items.Count; i++)
                        {
                            if (ModeExpenseRow.TravelMode.Contains(PckrTravelMode_A.Items[i]))
                            {
                                // The change handler is detached while SelectedIndex is set in
                                // code, so PckrTravelMode_A_SelectedIndexChanged does not run for
                                // this change. It is reattached right after, and the class list is
                                // reloaded here instead.
                                PckrTravelMode_A.SelectedIndexChanged -= PckrTravelMode_A_SelectedIndexChanged;
                                PckrTravelMode_A.SelectedIndex = i;
                                PckrTravelMode_A.SelectedIndexChanged += PckrTravelMode_A_SelectedIndexChanged;

                                // Maps the selected item's text to its mode id through
                                // DicTravelMode. A missing key gives the default pair, whose Value
                                // is null, and that skips the reload.
                                string TravelModeId = DicTravelMode.FirstOrDefault(x => x.Key == PckrTravelMode_A.Items[PckrTravelMode_A.SelectedIndex]).Value;
                                 if (TravelModeId != null)
                                 {
                                     // Both the class dictionary and the picker items are emptied
                                     // before the reload. That makes the Count check below always
                                     // true, so GetTravelClass is always awaited for a known mode.
                                     DicTraveClass_A.Clear();
                                     pckrTravelClass_A.Items.Clear();
                                     if (DicTraveClass_A.Count <= 0)
                                         await GetTravelClass(TravelModeId);


                                 }

                                break;
                            }
                        }

                        // This loop reads pckrTravelClass_A.Items, which were cleared above. The
                        // reload is awaited first so the loop sees the items for the newly
                        // selected mode. A match needs the stored TravelClass to contain the item
                        // text; with no match, SelectedIndex is left as it was.
                        for (int i = 0; i < pckrTravelClass_A.Items.Count; i++)
                        {
                            if (ModeExpenseRow.TravelClass.Contains(pckrTravelClass_A.Items[i]))
                            {                               
                                pckrTravelClass_A.SelectedIndex = i;
                                break;
                            }
                        } 


                        // Amount and Details are copied as stored strings, with no formatting or
                        // parsing.
                        TxtAmount_A.Text = ModeExpenseRow.Amount;
                        EditorDetails_A.Text = ModeExpenseRow.Details;

                        // The caption switches to "Update". ClassId keeps only the row part of the
                        // id, for example "12" from "A_12", since the letter is implied by which
                        // form's button it is.
                        btnSubmit_A.Text = "Update";
                        btnSubmit_A.ClassId = Temp[1];

                        // A non-empty AttachementLink counts as having an attachment. The label
                        // shows name and extension joined with nothing added between them.
                        if (!string.IsNullOrEmpty(ModeExpenseRow.AttachementLink))
                        {
                            ImgAttachment_A_PlaceHolder.IsVisible = false;
                            ImgAttachment_A_Name.IsVisible = true;
                            ImgAttachment_A_Name.Text = ModeExpenseRow.AttachFileName + ModeExpenseRow.AttachFileExt;

                            // The PDF test lowercases the extension and looks for "pdf" anywhere
                            // in it, so "PDF" and ".pdf" both qualify. A PDF shows the "pdf" image
                            // source as its preview and reads its bytes from PdfAttachMent.
                            // Anything else is shown straight from AttachementLink and read from
                            // that same link.
                            if (!string.IsNullOrEmpty(ModeExpenseRow.AttachFileExt) && ModeExpenseRow.AttachFileExt.ToLower().Contains("pdf"))
                            {                               
                                ImgAttachment_A.Source = "pdf";
                                EditImageExt = ModeExpenseRow.AttachFileExt;
                                EditImageName = ModeExpenseRow.AttachFileName;
                                // The bytes come from the IGetImageBytes implementation that
                                // DependencyService resolves for the current platform.
                                // EditImageExt and EditImageName are set just before, so all three
                                // shared fields describe the same file.
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(ModeExpenseRow.PdfAttachMent);
                            }
                            else
                            {                                
                                ImgAttachment_A.Source = ModeExpenseRow.AttachementLink;
                                EditImageExt = ModeExpenseRow.AttachFileExt;
                                EditImageName = ModeExpenseRow.AttachFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(ModeExpenseRow.AttachementLink);
                            }

                        }
                        else
                        {
                            // With no link, the placeholder comes back and the name label hides.
                            // Only the bytes are reset to an empty array, not null, while
                            // EditImageName and EditImageExt keep whatever an earlier edit stored.
                            ImgAttachment_A_PlaceHolder.IsVisible = true;
                            ImgAttachment_A_Name.IsVisible = false;

                            EditAttachedImage = new byte[0];
                        }

                        // The busy state ends only here, after all awaits in this case have
                        // completed.
                        MainIndicator.IsRunning = false;
                        DisableButtons(true);


                        break;
                    case "B":
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);

                        // Form B scrolls before it is expanded, the reverse of form A's order.
                        // Unlike form A, this case does not hide the placeholder up front.
                        DpckrTravelDate_B.IsVisible = true;
                        ImgAttachment_B.IsVisible = true;
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            await MainScroll.ScrollToAsync(BMainStack, ScrollToPosition.Start, true);
                        }
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            await MainScroll.ScrollToAsync(BMainStack, ScrollToPosition.Start, true);
                        }
                        if (!FormB.IsVisible)
                        {
                            FormB.IsVisible = true;
                            MaxImage_B.Source = AppResources.ImgMinus;
                        }
                        // Looks the row up in LocalConvayance by the same full-id rule. First
                        // throws if no row matches.
                        SbTravelExpenseList LocalConvayanceExpenseRow1 = LocalConvayance.First(x => x.TravelModeExpenseID == checkExpenseID);

                        DpckrTravelDate_B.Date = DateTime.ParseExact(LocalConvayanceExpenseRow1.ExpenseDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                        int local_index = 0;


                        // The containment test runs the other way from form A: the picker item
                        // must contain the stored TravelClass. A null TravelClass or no match
                        // leaves local_index at 0, so the first item is selected rather than the
                        // old selection kept.
                        for (int i = 0; i < pckrTravelClass_B.Items.Count; i++)
                        {
                            if (LocalConvayanceExpenseRow1.TravelClass != null && pckrTravelClass_B.Items[i].Contains(LocalConvayanceExpenseRow1.TravelClass))
                            {
                                local_index = i;
                                break;
                            }
                        }

                        pckrTravelClass_B.SelectedIndex = local_index;



                        TxtAmount_B.Text = LocalConvayanceExpenseRow1.Amount;
                        EditorDetails_B.Text = LocalConvayanceExpenseRow1.Details;
                        btnSubmit_B.Text = "Update";
                        // The button carries the row id without its letter, as in form A.
                        btnSubmit_B.ClassId = Temp[1];

                        // The same attachment rules as form A apply, using this row's
                        // AttachementLink, AttachFileName, AttachFileExt and PdfAttachMent.
                        if (!string.IsNullOrEmpty(LocalConvayanceExpenseRow1.AttachementLink))
                        {
                            ImgAttachment_B_PlaceHolder.IsVisible = false;
                            ImgAttachment_B_Name.IsVisible = true;
                            ImgAttachment_B_Name.Text = LocalConvayanceExpenseRow1.AttachFileName + LocalConvayanceExpenseRow1.AttachFileExt;

                            if (!string.IsNullOrEmpty(LocalConvayanceExpenseRow1.AttachFileExt) && LocalConvayanceExpenseRow1.AttachFileExt.ToLower().Contains("pdf"))
                            {
                                ImgAttachment_B.Source = "pdf";
                                EditImageExt = LocalConvayanceExpenseRow1.AttachFileExt;
                                EditImageName = LocalConvayanceExpenseRow1.AttachFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(LocalConvayanceExpenseRow1.PdfAttachMent);
                            }
                            else
                            {
                                ImgAttachment_B.Source = LocalConvayanceExpenseRow1.AttachementLink;
                                EditImageExt = LocalConvayanceExpenseRow1.AttachFileExt;
                                EditImageName = LocalConvayanceExpenseRow1.AttachFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(LocalConvayanceExpenseRow1.AttachementLink);
                            }

                        }
                        else
                        {
                            ImgAttachment_B_PlaceHolder.IsVisible = true;
                            ImgAttachment_B_Name.IsVisible = false;

                            EditAttachedImage = new byte[0];
                        }

                        MainIndicator.IsRunning = false;
                        DisableButtons(true);

                        break;
                    case "C":
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);


                        // Lodging rows have three dates: the expense date and a from/to range. All
                        // three pickers are made visible before being set.
                        DpckrExpense_C.IsVisible = true;
                        DPckrToDate_C.IsVisible = true;
                        DPckrFromDate_C.IsVisible = true;
                        ImgAttachment_C.IsVisible = true;
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            await MainScroll.ScrollToAsync(CMainStack, ScrollToPosition.Start, true);
                        }
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            await MainScroll.ScrollToAsync(CMainStack, ScrollToPosition.Start, true);
                        }
                        if (!FormC.IsVisible)
                        {
                            FormC.IsVisible = true;
                            MaxImage_C.Source = AppResources.ImgMinus;
                        }


                        // Lodging rows are SbTravelLoadgingExpenseList items, matched on
                        // TravelLoadgingExpenseID.
                        SbTravelLoadgingExpenseList LocalConvayanceExpenseRow2 = LodgingExpense.First(x => x.TravelLoadgingExpenseID == checkExpenseID);

                        // All three strings must use the day/month/year pattern, or ParseExact
                        // throws before any field of this form is filled.
                        DpckrExpense_C.Date = DateTime.ParseExact(LocalConvayanceExpenseRow2.ExpenseDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DPckrFromDate_C.Date = DateTime.ParseExact(LocalConvayanceExpenseRow2.ExpenseFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DPckrToDate_C.Date = DateTime.ParseExact(LocalConvayanceExpenseRow2.ExpenseToDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // The day count is To minus From, in whole days, because picker dates
                        // carry no time. From day 10 to day 13 of a month gives "3", the same day
                        // gives "0", and a To before From gives a negative number.
                        TxtLodgingDays_C.Text = ((DPckrToDate_C.Date - DPckrFromDate_C.Date).TotalDays).ToString();

                        // SelectedTravelCity is one object shared with form D. Editing a lodging
                        // row replaces whatever city a meal edit left there.
                        SelectedTravelCity.Value = LocalConvayanceExpenseRow2.CityID;
                        SelectedTravelCity.Text = LocalConvayanceExpenseRow2.CityName;
                        // The city name goes on lblCity only when the page is in "Travel Lodging
                        // Expense" mode and the row has a city name. Otherwise the label shows the
                        // select-city prompt from AppResources.
                        if (!string.IsNullOrEmpty(SelectedTravelCity.Text) && lblExpenseType.Text.Equals("Travel Lodging Expense"))
                        {
                            lblCity.Text = SelectedTravelCity.Text;
                        }
                        else
                        {
                            lblCity.Text = AppResources.LSelectCity;
                        }

                        // Lodging rows store their amount as ExpenseAmount, not Amount, and it is
                        // copied without conversion.
                        TxtExpenseAmount_C.Text = LocalConvayanceExpenseRow2.ExpenseAmount;
                        EditorDetails_C.Text = LocalConvayanceExpenseRow2.Details;
                        btnSubmit_C.Text = "Update";
                        btnSubmit_C.ClassId = Temp[1];

                        // Same attachment rules as form A, but lodging rows spell the fields
                        // AttachmentLink, AttachmentFileName and AttachmentFileExt.
                        if (!string.IsNullOrEmpty(LocalConvayanceExpenseRow2.AttachmentLink))
                        {
                            ImgAttachment_C_PlaceHolder.IsVisible = false;
                            ImgAttachment_C_Name.IsVisible = true;
                            ImgAttachment_C_Name.Text = LocalConvayanceExpenseRow2.AttachmentFileName + LocalConvayanceExpenseRow2.AttachmentFileExt;

                            if (!string.IsNullOrEmpty(LocalConvayanceExpenseRow2.AttachmentFileExt) && LocalConvayanceExpenseRow2.AttachmentFileExt.ToLower().Contains("pdf"))
                            {
                                ImgAttachment_C.Source = "pdf";
                                EditImageExt = LocalConvayanceExpenseRow2.AttachmentFileExt;
                                EditImageName = LocalConvayanceExpenseRow2.AttachmentFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(LocalConvayanceExpenseRow2.PdfAttachMent);
                            }
                            else
                            {
                                ImgAttachment_C.Source = LocalConvayanceExpenseRow2.AttachmentLink;
                                EditImageExt = LocalConvayanceExpenseRow2.AttachmentFileExt;
                                EditImageName = LocalConvayanceExpenseRow2.AttachmentFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(LocalConvayanceExpenseRow2.AttachmentLink);
                            }

                        }
                        else
                        {
                            ImgAttachment_C_PlaceHolder.IsVisible = true;
                            ImgAttachment_C_Name.IsVisible = false;

                            EditAttachedImage = new byte[0];
                        }

                        MainIndicator.IsRunning = false;
                        DisableButtons(true);

                        break;

                    case "D":
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);


                        DpckrExpense_D.IsVisible = true;
                        ImgAttachment_D.IsVisible = true;
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            await MainScroll.ScrollToAsync(DMainStack, ScrollToPosition.Start, true);
                        }
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            await MainScroll.ScrollToAsync(DMainStack, ScrollToPosition.Start, true);
                        }
                        if (!FormD.IsVisible)
                        {
                            FormD.IsVisible = true;
                            MaxImage_D.Source = AppResources.ImgMinus;
                        }
                        // Meal rows are SbTravelMealExpenseList items, matched on
                        // TravelMealExpenseID.
                        SbTravelMealExpenseList MealExpenseRow1 = TravelMeal.First(x => x.TravelMealExpenseID == checkExpenseID);

                        DpckrExpense_D.Date = DateTime.ParseExact(MealExpenseRow1.ExpenseDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                        // A null withBill leaves the picker as it was. Otherwise any value
                        // containing "false" selects index 1 and everything else selects index 0.
                        // The test is case-sensitive, so "False" selects 0.
                        if (MealExpenseRow1.withBill != null)
                        {
                            if (MealExpenseRow1.withBill.Contains("false"))
                            {
                                PckrIsBill_D.SelectedIndex = 1;
                            }
                            else
                            {
                                PckrIsBill_D.SelectedIndex = 0;
                            }
                        }

                        // Text is set before Value here, the opposite order from form C. Both are
                        // set before the label check reads Text.
                        SelectedTravelCity.Text = MealExpenseRow1.CityName;
                        SelectedTravelCity.Value = MealExpenseRow1.CityID;

                        // Mirrors form C's label rule, but requires "Travel Meals Expense" mode
                        // and writes to lblCity_D.
                        if (!string.IsNullOrEmpty(SelectedTravelCity.Text) && lblExpenseType.Text.Equals("Travel Meals Expense"))
                        {
                            lblCity_D.Text = SelectedTravelCity.Text;
                        }
                        else
                        {
                            lblCity_D.Text = AppResources.LSelectCity;
                        }

                        TxtExpenseAmount_D.Text = MealExpenseRow1.ExpenseAmount;
                        EditorDetails_D.Text = MealExpenseRow1.Details;
                        btnSubmit_D.Text = "Update";
                        btnSubmit_D.ClassId = Temp[1];

                        // Same attachment rules as form A, with meal fields AttachementLink,
                        // AttachementFileName and AttachementFileExt.
                        if (!string.IsNullOrEmpty(MealExpenseRow1.AttachementLink))
                        {
                            ImgAttachment_D_PlaceHolder.IsVisible = false;
                            ImgAttachment_D_Name.IsVisible = true;
                            ImgAttachment_D_Name.Text = MealExpenseRow1.AttachementFileName + MealExpenseRow1.AttachementFileExt;

                            if (!string.IsNullOrEmpty(MealExpenseRow1.AttachementFileExt) && MealExpenseRow1.AttachementFileExt.ToLower().Contains("pdf"))
                            {
                                ImgAttachment_D.Source = "pdf";
                                EditImageExt = MealExpenseRow1.AttachementFileExt;
                                EditImageName = MealExpenseRow1.AttachementFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(MealExpenseRow1.PdfAttachMent);
                            }
                            else
                            {
                                ImgAttachment_D.Source = MealExpenseRow1.AttachementLink;
                                EditImageExt = MealExpenseRow1.AttachementFileExt;
                                EditImageName = MealExpenseRow1.AttachementFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(MealExpenseRow1.AttachementLink);
                            }

                        }
                        else
                        {
                            ImgAttachment_D_PlaceHolder.IsVisible = true;
                            ImgAttachment_D_Name.IsVisible = false;

                            EditAttachedImage = new byte[0];
                        }

                        MainIndicator.IsRunning = false;
                        DisableButtons(true);

                        break;
                    case "E":
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);

                        DpckrExpense_E.IsVisible = true;
                        ImgAttachment_E.IsVisible = true;
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            await MainScroll.ScrollToAsync(EMainStack, ScrollToPosition.Start, true);
                        }
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            await MainScroll.ScrollToAsync(EMainStack, ScrollToPosition.Start, true);
                        }
                        if (!FormE.IsVisible)
                        {
                            FormE.IsVisible = true;
                            MaxImage_E.Source = AppResources.ImgMinus;
                        }

                        // Personal conveyance rows are SbTravelOtherExpenseList items, matched on
                        // TravelOtherlExpenseID.
                        SbTravelOtherExpenseList PersonalConvayanceExpenseRow = PersonalConvayance.First(x => x.TravelOtherlExpenseID == checkExpenseID);

                        DpckrExpense_E.Date = DateTime.ParseExact(PersonalConvayanceExpenseRow.ExpenseDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        int index = 0;
                        // The lookup compares dictionary keys with the stored VehicleTypeID and
                        // returns the key itself. So PCVehicle equals that id when present and is
                        // null otherwise, because a default pair's string key is null.
                        string PCVehicle = DicVehichleType.FirstOrDefault(x => x.Key == PersonalConvayanceExpenseRow.VehicleTypeID).Key;
                        // Selects the first item containing PCVehicle. A null PCVehicle or no
                        // match leaves index 0, so the first vehicle type is chosen.
                        for (int i = 0; i < PckVehicalType_E.Items.Count; i++)
                        {
                            if (PCVehicle != null && PckVehicalType_E.Items[i].Contains(PCVehicle))
                            {
                                index = i;
                                break;
                            }
                        }
                        PckVehicalType_E.SelectedIndex = index;

                        TxtAmount_E.Text = PersonalConvayanceExpenseRow.ExpenseAmount;
                        EditorDetails_E.Text = PersonalConvayanceExpenseRow.Details;
                        // Distance is specific to this form and is copied as a string next to
                        // amount and details.
                        TxtDistance_E.Text = PersonalConvayanceExpenseRow.Distance;
                        btnSubmit_E.Text = "Update";
                        btnSubmit_E.ClassId = Temp[1];

                        // Same attachment rules as form A, using this row's AttachementLink,
                        // AttachementFileName, AttachementFileExt and PdfAttachMent.
                        if (!string.IsNullOrEmpty(PersonalConvayanceExpenseRow.AttachementLink))
                        {
                            ImgAttachment_E_PlaceHolder.IsVisible = false;
                            ImgAttachment_E_Name.IsVisible = true;
                            ImgAttachment_E_Name.Text = PersonalConvayanceExpenseRow.AttachementFileName + PersonalConvayanceExpenseRow.AttachementFileExt;

                            if (!string.IsNullOrEmpty(PersonalConvayanceExpenseRow.AttachementFileExt) && PersonalConvayanceExpenseRow.AttachementFileExt.ToLower().Contains("pdf"))
                            {
                                ImgAttachment_E.Source = "pdf";
                                EditImageExt = PersonalConvayanceExpenseRow.AttachementFileExt;
                                EditImageName = PersonalConvayanceExpenseRow.AttachementFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(PersonalConvayanceExpenseRow.PdfAttachMent);
                            }
                            else
                            {
                                ImgAttachment_E.Source = PersonalConvayanceExpenseRow.AttachementLink;
                                EditImageExt = PersonalConvayanceExpenseRow.AttachementFileExt;
                                EditImageName = PersonalConvayanceExpenseRow.AttachementFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(PersonalConvayanceExpenseRow.AttachementLink);
                            }

                        }
                        else
                        {
                            ImgAttachment_E_PlaceHolder.IsVisible = true;
                            ImgAttachment_E_Name.IsVisible = false;

                            EditAttachedImage = new byte[0];
                        }

                        MainIndicator.IsRunning = false;
                        DisableButtons(true);

                        break;

                    case "F":
                        MainIndicator.IsRunning = true;
                        DisableButtons(false);

                        DpckrExpense_F.IsVisible = true;
                        // Only form F's date picker is explicitly enabled as well as shown here.
                        // The other forms set visibility only.
                        DpckrExpense_F.IsEnabled = true;
                        ImgAttachment_F.IsVisible = true;
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            await MainScroll.ScrollToAsync(FMainStack, ScrollToPosition.Start, true);
                        }
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            await MainScroll.ScrollToAsync(FMainStack, ScrollToPosition.Start, true);
                        }
                        if (!FormF.IsVisible)
                        {
                            FormF.IsVisible = true;
                            MaxImage_F.Source = AppResources.ImgMinus;
                        }

                        // Tour rows are SbTravelTourExpenseLst items, matched on
                        // TourOtherlExpenseID.
                        SbTravelTourExpenseLst OtherConvayanceExpenseRow = TravelTour.First(x => x.TourOtherlExpenseID == checkExpenseID);

                        DpckrExpense_F.Date = DateTime.ParseExact(OtherConvayanceExpenseRow.ExpenseDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                        int OCindex = 0;
                        // Selects the first item containing the stored OtherTypeID. A null id or
                        // no match leaves OCindex at 0, the first type.
                        for (int i = 0; i < OtherType_F.Items.Count; i++)
                        {
                            if (OtherConvayanceExpenseRow.OtherTypeID != null && OtherType_F.Items[i].Contains(OtherConvayanceExpenseRow.OtherTypeID))
                            {
                                OCindex = i;
                                break;
                            }
                        }
                        OtherType_F.SelectedIndex = OCindex;

                        TxtExpenseAmount_F.Text = OtherConvayanceExpenseRow.ExpenseAmount;
                        EditorDetails_F.Text = OtherConvayanceExpenseRow.Details;
                        btnSubmit_F.Text = "Update";
                        btnSubmit_F.ClassId = Temp[1];

                        // Same attachment rules as form A, with this row's AttachementLink,
                        // AttachementFileName, AttachementFileExt and PdfAttachMent.
                        if (!string.IsNullOrEmpty(OtherConvayanceExpenseRow.AttachementLink))
                        {
                            ImgAttachment_F_PlaceHolder.IsVisible = false;
                            ImgAttachment_F_Name.IsVisible = true;
                            ImgAttachment_F_Name.Text = OtherConvayanceExpenseRow.AttachementFileName + OtherConvayanceExpenseRow.AttachementFileExt;

                            if (!string.IsNullOrEmpty(OtherConvayanceExpenseRow.AttachementFileExt) && OtherConvayanceExpenseRow.AttachementFileExt.ToLower().Contains("pdf"))
                            {
                                ImgAttachment_F.Source = "pdf";
                                EditImageExt = OtherConvayanceExpenseRow.AttachementFileExt;
                                EditImageName = OtherConvayanceExpenseRow.AttachementFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(OtherConvayanceExpenseRow.PdfAttachMent);
                            }
                            else
                            {
                                ImgAttachment_F.Source = OtherConvayanceExpenseRow.AttachementLink;
                                EditImageExt = OtherConvayanceExpenseRow.AttachementFileExt;
                                EditImageName = OtherConvayanceExpenseRow.AttachementFileName;
                                EditAttachedImage = await DependencyService.Get<IGetImageBytes>().GetImageByte(OtherConvayanceExpenseRow.AttachementLink);
                            }

                        }
                        else
                        {
                            ImgAttachment_F_PlaceHolder.IsVisible = true;
                            ImgAttachment_F_Name.IsVisible = false;

                            EditAttachedImage = new byte[0];
                        }

                        MainIndicator.IsRunning = false;
                        DisableButtons(true);

                        break;
                    // Unknown letters land here without touching the indicator, buttons or any
                    // form.
                    default:
                        break;
                }
            }
        }
	}
}
