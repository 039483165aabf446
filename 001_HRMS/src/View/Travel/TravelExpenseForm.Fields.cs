using System.Collections.Generic;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Travel
{
    // The page state the expense parts (TravelExpenseForm.PostExpenses, .ExpenseLists, .SummaryDeletesTaps,
    // .BrowseAttachment, .EditExpense, .DeleteAmountsCamera, .PdfAndGallery, .ExpenseSelection, .SubmitAndCancel,
    // .SubmitFAndChecks and .FlagsAndHandlers) share and no part declares.
    public partial class TravelExpenseForm
    {
        // The expense lines of each kind, as last read from the service.
        List<SbTravelExpenseList> TravelExpensetemp, LocalConvayance;
        List<SbTravelLoadgingExpenseList> LodgingExpense;
        List<SbTravelMealExpenseList> TravelMeal;
        List<SbTravelOtherExpenseList> PersonalConvayance;
        List<SbTravelTourExpenseLst> TravelTour;
        // The attachment picked for each kind A to F: a document or a photo.
        Interface.FileData AttachedFile_A, AttachedFile_B, AttachedFile_C, AttachedFile_D, AttachedFile_E, AttachedFile_F;
        MediaFile AttachedImage_A, AttachedImage_B, AttachedImage_C, AttachedImage_D, AttachedImage_E, AttachedImage_F;
        // The attachment of the line being edited.
        byte[] EditAttachedImage;
        string EditImageName, EditImageExt;
        bool FromGallery, GrandTotal;
        // The claim's id: strExpenseId as read, strExpenseId1 as posted with the lines.
        string strExpenseId, strExpenseId1;
        ExpensePickerPopup _ExpensePickerPopup;
    }
}
