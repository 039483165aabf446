/*
 * Implements part of a leave-application approval page: it posts an approve or reject decision for
 * the selected applications, updates local data, and handles select-all, control locking, back
 * navigation and the favourites toolbar icon. FunctionForPostData reads the picker index to choose
 * which of five selection lists to send (tempobj through tempobj4). After the server confirms, it
 * deletes each posted AppNo from the local approval repository, then reloads the page data while
 * DisableAllControl keeps the user from acting. CheckUnCheckAll and the reload both branch on the
 * shared Key and App.pname, while the favourite methods share isExists and the repository's
 * StatusMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave
{
    public partial class ApplicationApproval : ContentPage
    {
        /// <summary>
        /// Sends the selected applications of the currently picked type with the given Status. On
        /// server success it clears them from local storage and refreshes the lists. Nothing
        /// happens when the picker has no selection, which is index -1.
        /// </summary>
        private async Task FunctionForPostData(string Status)
        {
            try
            {
                // The picker index, not Key, decides which selection list is posted. Both should
                // refer to the same application type, because the reload after a successful post
                // uses Key.
                if (PckrApplicationType.SelectedIndex != -1)
                {
                    // UserId and EmpCd both carry the current employee code. RoleType goes with
                    // the request so the server can tell which approval level is acting.
                    var objApplicationPostData = new ApplicationPostData
                    {
                        UserId = _EmpCode,
                        EmpCd = _EmpCode,
                        Status = Status,
                        RoleType = RoleType
                    };

                    // Each index maps to one application code and fills exactly one list, setting
                    // the other four to null so only that list is serialized with content. For
                    // example, index 2 yields Application "COFF", with COFFLst built from
                    // tempobj2. An index outside 0–4 leaves the payload without an application
                    // code or list.
                    switch (PckrApplicationType.SelectedIndex)
                    {
                        case 0:
                            objApplicationPostData.Application = "LA";
                            // ToList runs the lambda on every selected item, so each posted leave
                            // entry carries Status in AprvStatus. Leave is the only case that also
                            // blanks Reason before sending.
                            objApplicationPostData.LeaveLst = tempobj.Select(c => { c.AprvStatus = Status; c.Reason = string.Empty; return c; }).ToList();
                            objApplicationPostData.LCEGLst = null;
                            objApplicationPostData.MissPunchLst = null;
                            objApplicationPostData.OnDutyLst = null;
                            objApplicationPostData.COFFLst = null;
                            break;
                        case 1:
                            objApplicationPostData.Application = "OD";
                            objApplicationPostData.LeaveLst = null;
                            objApplicationPostData.LCEGLst = null;
                            objApplicationPostData.MissPunchLst = null;
                            // On-duty and compensatory-off items hold their status in AppStatus.
                            // Missed-punch and LCEG items use AprvStatus instead.
                            objApplicationPostData.OnDutyLst = tempobj1.Select(c => { c.AppStatus = Status; return c; }).ToList();
                            objApplicationPostData.COFFLst = null;
                            break;
                        case 2:
                            objApplicationPostData.Application = "COFF";
                            objApplicationPostData.LeaveLst = null;
                            objApplicationPostData.LCEGLst = null;
                            objApplicationPostData.MissPunchLst = null;
                            objApplicationPostData.OnDutyLst = null;
                            objApplicationPostData.COFFLst = tempobj2.Select(c => { c.AppStatus = Status; return c; }).ToList();
                            break;
                        case 3:
                            objApplicationPostData.Application = "MP";
                            objApplicationPostData.LeaveLst = null;
                            objApplicationPostData.LCEGLst = null;
                            objApplicationPostData.MissPunchLst = tempobj3.Select(c => { c.AprvStatus = Status; return c; }).ToList();
                            objApplicationPostData.OnDutyLst = null;
                            objApplicationPostData.COFFLst = null;
                            break;
                        case 4:
                            objApplicationPostData.Application = "LCEG";
                            objApplicationPostData.LeaveLst = null;
                            objApplicationPostData.LCEGLst = tempobj4.Select(c => { c.AprvStatus = Status; return c; }).ToList();
                            objApplicationPostData.MissPunchLst = null;
                            objApplicationPostData.OnDutyLst = null;
                            objApplicationPostData.COFFLst = null;
                            break;
                    }

                    // The whole payload, including the null lists, is serialized with Newtonsoft
                    // defaults and posted as the request body.
                    string Json = JsonConvert.SerializeObject(objApplicationPostData);


                    // A null result is treated below as a server error. A non-null result whose
                    // Flag is false is treated as the request being refused.
                    RootObject objRootObject = await GetResponseFromWebService.GetResponsePostData<RootObject>(ServiceURL.PostApproveApplication, Json);

                    if (objRootObject != null)
                    {
                        if (objRootObject.Flag)
                        {


                            // One LeaveApproval instance is reused as a delete key. Only AppNo
                            // changes on each pass, so DeleteData matches rows by application
                            // number.
                            var objLeaveApproval = new LeaveApproval();
                            // This switch uses the code set above, so it walks the same list that
                            // was just posted. The lists set to null are never touched.
                            switch (objApplicationPostData.Application)
                            {
                                case "LA":
                                    // Each posted leave application is removed from the local
                                    // approval table, so it will not appear again if the page
                                    // reads local data before the server does.
                                    for (int i = 0; i < objApplicationPostData.LeaveLst.Count; i++)
                                    {
                                        objLeaveApproval.AppNo = objApplicationPostData.LeaveLst[i].AppNo;
                                        
                                        MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                                    }
                                        break;
                                case "OD":
                                    for (int i = 0; i < objApplicationPostData.OnDutyLst.Count; i++)
                                    {
                                        objLeaveApproval.AppNo = objApplicationPostData.OnDutyLst[i].AppNo;
                                        
                                        MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                                    }
                                    break;
                                case "COFF":
                                    for (int i = 0; i < objApplicationPostData.COFFLst.Count; i++)
                                    {
                                        objLeaveApproval.AppNo = objApplicationPostData.COFFLst[i].AppNo;
                                        
                                        MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                                    }
                                    break;
                                case "MP":
                                    for (int i = 0; i < objApplicationPostData.MissPunchLst.Count; i++)
                                    {
                                        objLeaveApproval.AppNo = objApplicationPostData.MissPunchLst[i].AppNo;
                                        
                                        MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                                    }
                                    break;
                                case "LCEG":
                                    for (int i = 0; i < objApplicationPostData.LCEGLst.Count; i++)
                                    {
                                        objLeaveApproval.AppNo = objApplicationPostData.LCEGLst[i].AppNo;
                                        
                                        MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                                    }
                                    break;
                                default:
                                    break;
                            }




                            // The server's own message is shown as a toast after the local cleanup
                            // and before the reload.
                            HelperToast.LongMessage(objRootObject.Message);

                            // Reloading needs a connection. Without one, the local rows are
                            // already deleted but the lists on screen are not refreshed.
                            if (App.CheckInternetConnection())
                            {
                                // Controls are turned off for the duration of the reload, so
                                // Approve, Reject and select-all cannot start a second post on
                                // stale selections.
                                DisableAllControl(false);
                                // Three App.pname values use the newer data call, which also takes
                                // RoleType. Every other value uses the older call, which takes
                                // only Key.
                                if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                                {
                                    await CallGetServiceForGetApplicationDataNew(Key, RoleType);
                                }
                                else
                                {
                                    await CallGetServiceForGetApplicationData(Key);
                                }
                                // Controls are turned back on only when the awaited reload returns
                                // normally.
                                DisableAllControl(true);
                            }
                            else
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                            }

                        }
                        else
                        {
                            // This branch runs when the server answered with Flag false.
                            await DisplayAlert(AppResources.LMessage, "You cannot approve/reject leave at moment. Please try again later.", AppResources.LOK);
                        }
                    }
                    else
                    {
                        // This branch runs when the call returned no object at all.
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks every item of the list chosen by Key as selected or unselected. It sets the
        /// selection image and the row background colour, then rebinds that list to its ListView.
        /// </summary>
        private void CheckUnCheckAll(bool isChecked)
        {
            switch (Key)
            {
                case "LA":
                    if (isChecked)
                    {
                        // The list is rebuilt with ToList, and the field is reassigned so later
                        // reads of objLstLeaveLst see the updated selection state. Orange marks a
                        // selected row and grey marks an unselected one.
                        objLstLeaveLst = objLstLeaveLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionTrue; c.BgMainStackColor = Color.FromHex("#f15a23"); return c; }).ToList();
                    }
                    else
                    {
                        objLstLeaveLst = objLstLeaveLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionFalse; c.BgMainStackColor = Color.FromHex("#dddddd"); return c; }).ToList();
                    }


                    // The same three App.pname values that pick the newer data call also pick the
                    // newer set of ListViews, so the rebind must target whichever view is visible.
                    if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                    {
                        // The ItemsSource is cleared before the rebuilt list is assigned, so the
                        // ListView drops its old binding and redraws every row with the new image
                        // and colour.
                        lstLeaveNotificationDetailsNew.ItemsSource = null;
                        lstLeaveNotificationDetailsNew.ItemsSource = objLstLeaveLst;
                    }
                    else
                    {
                        lstLeaveNotificationDetails.ItemsSource = null;
                        lstLeaveNotificationDetails.ItemsSource = objLstLeaveLst;
                    }

                    break;
                case "OD":
                    if (isChecked)
                    {
                        objLstOnDutyLst = objLstOnDutyLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionTrue; c.BgMainStackColor = Color.FromHex("#f15a23"); return c; }).ToList();
                    }
                    else
                    {
                        objLstOnDutyLst = objLstOnDutyLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionFalse; c.BgMainStackColor = Color.FromHex("#dddddd"); return c; }).ToList();
                    }

                    if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                    {
                        lstODNotificationDetailsNew.ItemsSource = null;
                        lstODNotificationDetailsNew.ItemsSource = objLstOnDutyLst;
                    }
                    else
                    {
                        lstODNotificationDetails.ItemsSource = null;
                        lstODNotificationDetails.ItemsSource = objLstOnDutyLst;
                    }
                    break;
                case "COFF":
                    if (isChecked)
                    {
                        objLstCOFFLst = objLstCOFFLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionTrue; c.BgMainStackColor = Color.FromHex("#f15a23"); return c; }).ToList();
                    }
                    else
                    {
                        objLstCOFFLst = objLstCOFFLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionFalse; c.BgMainStackColor = Color.FromHex("#dddddd"); return c; }).ToList();
                    }

                    if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                    {
                        lstCOFFNotificationDetailsNew.ItemsSource = null;
                        lstCOFFNotificationDetailsNew.ItemsSource = objLstCOFFLst;
                    }
                    else
                    {
                        lstCOFFNotificationDetails.ItemsSource = null;
                        lstCOFFNotificationDetails.ItemsSource = objLstCOFFLst;
                    }
                    break;
                case "MP":
                    if (isChecked)
                    {
                        objLstMissPunchLst = objLstMissPunchLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionTrue; c.BgMainStackColor = Color.FromHex("#f15a23"); return c; }).ToList();
                    }
                    else
                    {
                        objLstMissPunchLst = objLstMissPunchLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionFalse; c.BgMainStackColor = Color.FromHex("#dddddd"); return c; }).ToList();
                    }

                    // Missed-punch has a single ListView for every App.pname value, so no branch
                    // is needed here.
                    lstMissPunchNotificationDetails.ItemsSource = null;
                    lstMissPunchNotificationDetails.ItemsSource = objLstMissPunchLst;
                    break;
                case "LCEG":
                    if (isChecked)
                    {
                        objLstLCEGLst = objLstLCEGLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionTrue; c.BgMainStackColor = Color.FromHex("#f15a23"); return c; }).ToList();
                    }
                    else
                    {
                        objLstLCEGLst = objLstLCEGLst.Select(c => { c.CheckSelect = AppResources.ImgNotificationSelectionFalse; c.BgMainStackColor = Color.FromHex("#dddddd"); return c; }).ToList();
                    }

                    if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                    {
                        lstLCEGNotificationDetailsNew.ItemsSource = null;
                        lstLCEGNotificationDetailsNew.ItemsSource = objLstLCEGLst;
                    }
                    else
                    {
                        lstLCEGNotificationDetails.ItemsSource = null;
                        lstLCEGNotificationDetails.ItemsSource = objLstLCEGLst;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Enables or disables the approve and reject buttons and the main layout. It also attaches
        /// or detaches the select-all tap handlers on the image and the label.
        /// </summary>
        private void DisableAllControl(bool VisibilityFlag)
        {
            btnApprove.IsEnabled = VisibilityFlag;
            btnReject.IsEnabled = VisibilityFlag;
            AbsMain.IsEnabled = VisibilityFlag;

            if (VisibilityFlag)
            {
                // The Contains checks make repeated calls harmless. Calling with true twice does
                // not subscribe the Tapped handler twice, which would otherwise fire select-all
                // twice per tap and cancel itself out.
                if (!imgSelectAll.GestureRecognizers.Contains(tapGestureRecognizerForSelectAllImage))
                {
                    tapGestureRecognizerForSelectAllImage.Tapped += imgNorNotification_Tapped;
                    imgSelectAll.GestureRecognizers.Add(tapGestureRecognizerForSelectAllImage);
                }
                if (!lblSelectAll.GestureRecognizers.Contains(tapGestureRecognizerForSelectAllLabel))
                {
                    tapGestureRecognizerForSelectAllLabel.Tapped += lblNorNotification_Tapped;
                    lblSelectAll.GestureRecognizers.Add(tapGestureRecognizerForSelectAllLabel);
                }
            }
            else
            {
                if (imgSelectAll.GestureRecognizers.Contains(tapGestureRecognizerForSelectAllImage))
                {
                    // The handler is unsubscribed as well as the recognizer removed, so re-adding
                    // it later starts from a single subscription.
                    tapGestureRecognizerForSelectAllImage.Tapped -= imgNorNotification_Tapped;
                    imgSelectAll.GestureRecognizers.Remove(tapGestureRecognizerForSelectAllImage);
                }
                if (lblSelectAll.GestureRecognizers.Contains(tapGestureRecognizerForSelectAllLabel))
                {
                    tapGestureRecognizerForSelectAllLabel.Tapped -= lblNorNotification_Tapped;
                    lblSelectAll.GestureRecognizers.Remove(tapGestureRecognizerForSelectAllLabel);
                }
            }
        }


        /// <summary>
        /// Decides whether the hardware back button pops this page or sends the user to the menu.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // With more than one page on the stack, returning false lets Xamarin.Forms perform its
            // normal pop.
            if(Navigation.NavigationStack !=null && Navigation.NavigationStack.Count > 1)
            {
                return false;
            }
            else
            {
                // When this page is the root, a new MenuMaster becomes the main page. Returning
                // true consumes the press so the app does not close.
                Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
                return true;
            }
        }


        /// <summary>
        /// Adds a favourite star to the toolbar whose starting icon reflects the stored favourite
        /// state. Clicking the star toggles that state.
        /// </summary>
        private void AddFavoriteImage()
        {
            // isExists is cleared first so a stale value cannot survive if the repository does not
            // set StatusMessage.
            isExists = string.Empty;
            CheckFavorite();

            ToolbarItem tbi = null;

            // The item starts with the normal icon and an empty command. The click handler
            // attached below does the real work.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {

            }, ToolbarItemOrder.Default, 1);

            ToolbarItems.Add(tbi);

            // The stored state is applied only after the item is added, so the icon shown comes
            // from CheckFavorite's result.
            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // The current icon is the only record of the toggle state. The normal icon means
                // the page is not yet a favourite, so a click adds it and switches to the hover
                // icon.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(Title + " removed from favorite.");
                }
            };
        }

        /// <summary>
        /// Only a StatusMessage of exactly "1" counts as an existing favourite. Any other value,
        /// including empty, shows the normal icon.
        /// </summary>
        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }


        /// <summary>
        /// Stores this page as a favourite for the current employee under its Title, along with the
        /// string form of the topmost page on the navigation stack.
        /// </summary>
        public void SetFavorite()
        {
            // LastOrDefault returns the most recently pushed page, which is normally this page
            // itself.
            Page objLastMenu = (Page)Navigation.NavigationStack.LastOrDefault();

            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, objLastMenu.ToString(), App.MyEmployeeId);
            // The repository's StatusMessage after the insert is kept in favoriteStatus.
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// Removes the favourite by Title and employee id, which mirrors the key used when adding.
        /// </summary>
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// Asks the repository whether this Title is a favourite for the employee. The answer is
        /// read from StatusMessage into isExists, which SetFavoriteImage compares with "1".
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

    }
}
