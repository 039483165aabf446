/*
 * Handles selecting items on an approval page and sending approve or reject actions for the
 * selected ones. Tapping an item's image or row calls ItemSelectionChanged, which uses the string
 * field Key to pick one of five item lists. It flips that item's CheckSelect image and its
 * background color, updates the shared select-all image and label, and rebinds the matching
 * ListView. The approve and reject handlers call IsAnyItemSelected, which decides which list to
 * check from the picker's SelectedIndex, not from Key. They then post the action through
 * FunctionForPostData with "A" or "R" while the page's controls are disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using FFImageLoading.Forms;
using HRMS.AppResource;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave
{
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationApproval : ContentPage
    {
        /// <summary>
        /// Toggles one item, identified by a ClassId, in the list chosen by Key. The ClassId is
        /// compared with each item's TapId as a string. The image source wins when it is non-null,
        /// and the StackLayout's ClassId is used only when source is null, so a caller passes one
        /// of the two and leaves the other null. A Key other than the five handled cases does
        /// nothing.
        /// </summary>
        public void ItemSelectionChanged(CachedImage source, StackLayout lstView)
        {
            string objClassId = "";
            if (source != null)
            {
                objClassId = source.ClassId;
            }
            else
            {
                objClassId = lstView.ClassId;
            }

            // Each case repeats the same steps on its own list type and ListViews: find the item,
            // flip CheckSelect, update select-all, flip the color, rebind, and on iOS scroll to
            // the item.
            switch (Key)
            {
                case "LA":
                    if (objLstLeaveLst != null)
                    {
                        // Find returns the first item whose TapId text equals the tapped ClassId,
                        // and IndexOf then gives its position so the item can be changed in place.
                        LeaveLst duplicate = objLstLeaveLst.Find(s => s.TapId.ToString() == objClassId);
                        int indexOfDuplicate = objLstLeaveLst.IndexOf(duplicate);
                        // CheckSelect holds an image resource name, not a bool. The selected state
                        // is read by comparing it with the "selection false" and "selection true"
                        // resource strings.
                        if (objLstLeaveLst[indexOfDuplicate].CheckSelect.ToString() == AppResources.ImgNotificationSelectionFalse)
                        {
                            objLstLeaveLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionTrue;
                            // After marking this item, every item's state is rebuilt into a bool
                            // list so ChangeSelectionImage can tell whether all items are now
                            // selected. For example, if two of three items were already selected
                            // and the third is tapped, the list is [true, true, true] and
                            // select-all turns on.
                            List<bool> list = objLstLeaveLst.Select(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                            ChangeSelectionImage(list);
                        }
                        else
                        {
                            // Unselecting one item means the whole list can no longer be fully
                            // selected. Select-all is therefore switched off directly, with no
                            // scan. Its image and both ClassIds are set to "false" so they stay in
                            // step.
                            objLstLeaveLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.ClassId = "false";
                            lblSelectAll.ClassId = "false";
                        }
                        // The background toggles between "#dddddd" and "#f15a23". Any color other
                        // than "#dddddd" is treated as the other state and turns back to
                        // "#dddddd". This toggle runs apart from the CheckSelect toggle, so the
                        // two stay paired only if they started paired.
                        Color ss = objLstLeaveLst[indexOfDuplicate].BgMainStackColor;
                        if (ss.Equals(Color.FromHex("#dddddd")))
                        {
                            objLstLeaveLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#f15a23");
                        }
                        else
                        {
                            objLstLeaveLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#dddddd");
                        }
                        // For these three App.pname values the page shows the items in the "New"
                        // ListView. For any other value it uses the plain one, and both are bound
                        // to the same list.
                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            // The same list object is assigned back to ItemsSource. Setting it to
                            // null first forces the ListView to rebind, so the changed CheckSelect
                            // and color values are shown.
                            lstLeaveNotificationDetailsNew.ItemsSource = null;
                            lstLeaveNotificationDetailsNew.ItemsSource = objLstLeaveLst;

                            // On iOS only, the rebound list is scrolled so the tapped item sits in
                            // the center, with animation.
                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstLeaveNotificationDetailsNew.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                        else
                        {
                            lstLeaveNotificationDetails.ItemsSource = null;
                            lstLeaveNotificationDetails.ItemsSource = objLstLeaveLst;

                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstLeaveNotificationDetails.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                    }
                    break;

                // Same steps as the "LA" case, applied to the on-duty list and its two ListViews.
                case "OD":
                    if (objLstOnDutyLst != null)
                    {
                        OnDutyLst duplicate = objLstOnDutyLst.Find(s => s.TapId.ToString() == objClassId);
                        int indexOfDuplicate = objLstOnDutyLst.IndexOf(duplicate);
                        if (objLstOnDutyLst[indexOfDuplicate].CheckSelect.ToString() == AppResources.ImgNotificationSelectionFalse)
                        {
                            objLstOnDutyLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionTrue;
                            List<bool> list = objLstOnDutyLst.Select(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                            ChangeSelectionImage(list);
                        }
                        else
                        {
                            objLstOnDutyLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.ClassId = "false";
                            lblSelectAll.ClassId = "false";
                        }
                        Color ss = objLstOnDutyLst[indexOfDuplicate].BgMainStackColor;
                        if (ss.Equals(Color.FromHex("#dddddd")))
                        {
                            objLstOnDutyLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#f15a23");
                        }
                        else
                        {
                            objLstOnDutyLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#dddddd");
                        }

                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            lstODNotificationDetailsNew.ItemsSource = null;
                            lstODNotificationDetailsNew.ItemsSource = objLstOnDutyLst;
                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstODNotificationDetailsNew.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                        else
                        {
                            lstODNotificationDetails.ItemsSource = null;
                            lstODNotificationDetails.ItemsSource = objLstOnDutyLst;
                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstODNotificationDetails.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                    }
                    break;

                // Same steps as the "LA" case, applied to the COFF list and its two ListViews.
                case "COFF":
                    if (objLstCOFFLst != null)
                    {
                        COFFLst duplicate = objLstCOFFLst.Find(s => s.TapId.ToString() == objClassId);
                        int indexOfDuplicate = objLstCOFFLst.IndexOf(duplicate);
                        if (objLstCOFFLst[indexOfDuplicate].CheckSelect.ToString() == AppResources.ImgNotificationSelectionFalse)
                        {
                            objLstCOFFLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionTrue;
                            List<bool> list = objLstCOFFLst.Select(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                            ChangeSelectionImage(list);
                        }
                        else
                        {
                            objLstCOFFLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.ClassId = "false";
                            lblSelectAll.ClassId = "false";
                        }
                        Color ss = objLstCOFFLst[indexOfDuplicate].BgMainStackColor;
                        if (ss.Equals(Color.FromHex("#dddddd")))
                        {
                            objLstCOFFLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#f15a23");
                        }
                        else
                        {
                            objLstCOFFLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#dddddd");
                        }

                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            lstCOFFNotificationDetailsNew.ItemsSource = null;
                            lstCOFFNotificationDetailsNew.ItemsSource = objLstCOFFLst;
                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstCOFFNotificationDetailsNew.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                        else
                        {
                            lstCOFFNotificationDetails.ItemsSource = null;
                            lstCOFFNotificationDetails.ItemsSource = objLstCOFFLst;

                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstCOFFNotificationDetails.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                    }
                    break;

                // Unlike the other cases, this list has a single ListView, so no App.pname check
                // is made before rebinding.
                case "MP":
                    if (objLstMissPunchLst != null)
                    {
                        MissPunchLst duplicate = objLstMissPunchLst.Find(s => s.TapId.ToString() == objClassId);
                        int indexOfDuplicate = objLstMissPunchLst.IndexOf(duplicate);
                        if (objLstMissPunchLst[indexOfDuplicate].CheckSelect.ToString() == AppResources.ImgNotificationSelectionFalse)
                        {
                            objLstMissPunchLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionTrue;
                            List<bool> list = objLstMissPunchLst.Select(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                            ChangeSelectionImage(list);
                        }
                        else
                        {
                            objLstMissPunchLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.ClassId = "false";
                            lblSelectAll.ClassId = "false";
                        }
                        Color ss = objLstMissPunchLst[indexOfDuplicate].BgMainStackColor;
                        if (ss.Equals(Color.FromHex("#dddddd")))
                        {
                            objLstMissPunchLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#f15a23");
                        }
                        else
                        {
                            objLstMissPunchLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#dddddd");
                        }
                        lstMissPunchNotificationDetails.ItemsSource = null;
                        lstMissPunchNotificationDetails.ItemsSource = objLstMissPunchLst;

                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            lstMissPunchNotificationDetails.ScrollTo(duplicate, ScrollToPosition.Center, true);
                        }
                    }
                    break;

                // Same steps as the "LA" case, applied to the LCEG list and its two ListViews.
                case "LCEG":
                    if (objLstLCEGLst != null)
                    {
                        LCEGLst duplicate = objLstLCEGLst.Find(s => s.TapId.ToString() == objClassId);
                        int indexOfDuplicate = objLstLCEGLst.IndexOf(duplicate);

                        if (objLstLCEGLst[indexOfDuplicate].CheckSelect.ToString() == AppResources.ImgNotificationSelectionFalse)
                        {
                            objLstLCEGLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionTrue;
                            List<bool> list = objLstLCEGLst.Select(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                            ChangeSelectionImage(list);
                        }
                        else
                        {
                            objLstLCEGLst[indexOfDuplicate].CheckSelect = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                            imgSelectAll.ClassId = "false";
                            lblSelectAll.ClassId = "false";
                        }
                        Color ss = objLstLCEGLst[indexOfDuplicate].BgMainStackColor;
                        if (ss.Equals(Color.FromHex("#dddddd")))
                        {
                            objLstLCEGLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#f15a23");
                        }
                        else
                        {
                            objLstLCEGLst[indexOfDuplicate].BgMainStackColor = Color.FromHex("#dddddd");
                        }

                        if (App.pname=="braleren" || App.pname == "lorrobex" || App.pname=="silver")
                        {
                            lstLCEGNotificationDetailsNew.ItemsSource = null;
                            lstLCEGNotificationDetailsNew.ItemsSource = objLstLCEGLst;
                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstLCEGNotificationDetailsNew.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                        else
                        {
                            lstLCEGNotificationDetails.ItemsSource = null;
                            lstLCEGNotificationDetails.ItemsSource = objLstLCEGLst;
                            if (Device.RuntimePlatform.Equals("iOS"))
                            {
                                lstLCEGNotificationDetails.ScrollTo(duplicate, ScrollToPosition.Center, true);
                            }
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the select-all image and the ClassIds of the image and label to "true" only when
        /// every flag is true; otherwise they are set to "false". A null list leaves them
        /// unchanged.
        /// </summary>
        private void ChangeSelectionImage(List<bool> ImageSelectionFlag)
        {
            if (ImageSelectionFlag != null)
            {
                // Starting at false means an empty list never enters the loop and leaves
                // select-all off.
                bool isSelected = false;
                // Scans the flags in order and keeps isSelected true while each flag is true. For
                // [true, false, true], the loop sets true at index 0, sets false at index 1 and
                // stops there.
                for (int count = 0; count < ImageSelectionFlag.Count; count++)
                {
                    if (ImageSelectionFlag[count])
                    {
                        isSelected = true;
                    }
                    else
                    {
                        // The first unselected item settles the answer, so the loop breaks without
                        // checking the rest.
                        isSelected = false;
                        break;
                    }
                }
                if (isSelected)
                {
                    imgSelectAll.Source = AppResources.ImgNotificationSelectionTrue;
                    imgSelectAll.ClassId = "true";
                    lblSelectAll.ClassId = "true";
                }
                else
                {
                    imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                    imgSelectAll.ClassId = "false";
                    lblSelectAll.ClassId = "false";
                }
            }
        }

        /// <summary>
        /// Rejects the selected items of the current picker type. An internet check comes first,
        /// then a selection check, and only then the post with "R".
        /// </summary>
        private async void btnReject_Clicked(object sender, EventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                // IsAnyItemSelected also stores the selected items in the matching tempobj field
                // for the current type.
                if (IsAnyItemSelected())
                {
                    // The activity indicator runs and the controls are disabled before the await.
                    // The page therefore cannot be changed or tapped again while the post is in
                    // progress.
                    actIndicator2.IsRunning = true;
                    DisableAllControl(false);
                    // Controls are re-enabled and the indicator stopped only after this await
                    // completes.
                    await FunctionForPostData("R");
                    DisableAllControl(true);
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    // Shown when the current type's list has no item whose CheckSelect equals the
                    // "selection true" image. Nothing is posted in that case.
                    await DisplayAlert(AppResources.LMessage, "Please select atleast one application for rejection", AppResources.LOK);
                }
            }
            else
            {
                // Shown when App.CheckInternetConnection reports no connection. The selection is
                // then not checked at all.
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
        }

        /// <summary>
        /// Mirrors btnReject_Clicked step for step, but posts with "A". The same connection and
        /// selection checks run first.
        /// </summary>
        private async void btnApprove_Clicked(object sender, EventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                if (IsAnyItemSelected())
                {
                    actIndicator2.IsRunning = true;
                    DisableAllControl(false);
                    // The post is awaited between disabling and re-enabling the controls, the same
                    // as in the reject path.
                    await FunctionForPostData("A");
                    DisableAllControl(true);
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    // Shown when nothing is selected in the current type's list. Nothing is posted
                    // in that case.
                    await DisplayAlert(AppResources.LMessage, "Please select atleast one application for approval", AppResources.LOK);
                }
            }
            else
            {
                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
            }
        }

        /// <summary>
        /// Returns true when at least one item of the current application type has CheckSelect
        /// equal to the "selection true" image. As a side effect it sets the matching tempobj field
        /// to the selected items.
        /// </summary>
        private bool IsAnyItemSelected()
        {
            // Picker indexes 0 to 4 map to the leave, on-duty, COFF, miss-punch and LCEG lists, in
            // the same order as the Key cases "LA", "OD", "COFF", "MP" and "LCEG".
            switch (PckrApplicationType.SelectedIndex)
            {
                case 0:
                    // The field is first set to an empty list and then replaced with the filtered
                    // result. After the call it holds exactly the selected items, possibly none.
                    tempobj = new List<LeaveLst>();
                    tempobj = objLstLeaveLst.Where(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                    if (tempobj.Count != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 1:
                    // Same filtering as case 0, applied to the on-duty list and stored in
                    // tempobj1.
                    tempobj1 = new List<OnDutyLst>();
                    tempobj1 = objLstOnDutyLst.Where(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                    if (tempobj1.Count != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 2:
                    // Same filtering as case 0, applied to the COFF list and stored in tempobj2.
                    tempobj2 = new List<COFFLst>();
                    tempobj2 = objLstCOFFLst.Where(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                    if (tempobj2.Count != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 3:
                    // Same filtering as case 0, applied to the miss-punch list and stored in
                    // tempobj3.
                    tempobj3 = new List<MissPunchLst>();
                    tempobj3 = objLstMissPunchLst.Where(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                    if (tempobj3.Count != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 4:
                    // Same filtering as case 0, applied to the LCEG list and stored in tempobj4.
                    tempobj4 = new List<LCEGLst>();
                    tempobj4 = objLstLCEGLst.Where(s => s.CheckSelect.ToString() == AppResources.ImgNotificationSelectionTrue).ToList();
                    if (tempobj4.Count != 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // No item is picked, for example when SelectedIndex is -1, so the handlers show
                // the "select at least one" message. No tempobj field is changed.
                default:
                    return false;
            }
        }

    }
}
