/*
 * Loads the pending applications of one kind from the leave-application web service. It replaces
 * that kind's locally saved rows with the new ones and shows them in one list view. The kind is
 * given by the key "LA", "OD", "COFF", "MP" or "LCEG". The approve, reject and select-all controls
 * are enabled or hidden according to whether the response reports records. The tap handlers keep
 * the select-all state in a control's ClassId string and pass the rest of the work to
 * CheckUnCheckAll. Per-item taps go to ItemSelectionChanged. The method and handlers share
 * _EmpCode, the objLst* list fields and the list views, and they read App.N_flag and App.pname.
 */
using FFImageLoading;
using FFImageLoading.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;

using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
// using HRMS.View.Popup;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using System.Net.Http;
using System.Net.Http.Headers;
// using HRMS.Rules;
using CarouselView.FormsPlugin.Abstractions;
using Stormlion.ImageCropper;
using Xamarin.Essentials;
// using HRMS.Component;

namespace HRMS.View.Leave
{
    public partial class ApplicationApproval : ContentPage
    {
        #region --Set Local Notification Details--
        /// <summary>
        /// Fetches pending ("Status=P") applications for one key and rebuilds both the repository
        /// rows and the on-screen list for that key. The role is used only when App.N_flag is not
        /// the string "True". The method returns after the UI has been updated. Failures do not
        /// reach the caller: a null response shows an alert, and an exception is only written to
        /// the console.
        /// </summary>
        async Task CallGetServiceForGetApplicationDataNew(string key, string role)
        {
            try
            {
                string Url = string.Empty;
                // App.N_flag is compared as a string, so only the exact text "True" picks this
                // branch. In that case the query asks for a single application by App.N_AppId, and
                // the role argument is ignored. For example, key "OD" adds
                // "&Application=OD&Status=P&AppNo=" followed by App.N_AppId. Otherwise it ends
                // with "&RoleType=" followed by the role.
                if (App.N_flag == "True")
                {
                    // The user id and the employee code in the query are both _EmpCode.
                    Url = ServiceClasses.ServiceURL.GetLeaveApplication + "UserId=" + _EmpCode + "&EmpCd=" + _EmpCode + "&Application=" + key + "&Status=P&AppNo=" + App.N_AppId;
                }
                else
                {
                    Url = ServiceClasses.ServiceURL.GetLeaveApplication + "UserId=" + _EmpCode + "&EmpCd=" + _EmpCode + "&Application=" + key + "&Status=P&RoleType=" + role;
                }
                
                // A null result is the only case handled as a server error. A non-null result with
                // Flag false is treated as "no records", not as an error.
                var GetLeaveApplicationNotificationList = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_ApprovalList>(Url);
                if(GetLeaveApplicationNotificationList != null)
                {
                    // A key that matches none of the five cases does nothing at all. No alert is
                    // shown, the repository is not changed and the visible list stays as it was.
                    switch (key)
                    {
                        // The leave case, and every case after it, clears the saved rows, then
                        // either fills a new list or shows the empty state.
                        case "LA":
                            // The saved rows for this key are deleted before Flag is checked. So
                            // when the server reports no records, the repository ends up holding
                            // nothing for this key. When it reports records, the repository holds
                            // exactly the rows saved in the loop below.
                            foreach (var del in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key, null))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(del);
                            }

                            // Replaces the shared leave list field with a new list on every call.
                            // A list view keeps showing the old list until its ItemsSource is
                            // assigned the new one further down.
                            objLstLeaveLst = new List<ServiceClasses.ServiceClasses.LeaveLst>();

                            // Flag true means the response carries records to approve. It turns on
                            // the approve, reject and select-all controls and hides the "no
                            // record" panel.
                            if (GetLeaveApplicationNotificationList.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;

                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;

                                // Every list view is hidden first, so after the switch at most one
                                // of them is visible: the one matching this key and the layout
                                // chosen from App.pname.
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;

                                // Copies each server row into a new item. TapId is the row's
                                // position, so the third row gets TapId 2. This matches the item's
                                // index in objLstLeaveLst, because items are added in the same
                                // order.
                                for (int i = 0; i < GetLeaveApplicationNotificationList.LeaveLst.Count; i++)
                                {
                                    // Each item starts unselected, with the "false" selection
                                    // image and grey and white background colours, and with Enable
                                    // true. The approver fields are filled with the current user
                                    // (_EmpCode), today's date from App.GetDate and an empty
                                    // remark. The remaining fields are copied from the server row.
                                    objLeaveLst = new ServiceClasses.ServiceClasses.LeaveLst()
                                    {
                                        TapId = i,
                                        EmpNm = GetLeaveApplicationNotificationList.LeaveLst[i].EmpNm,
                                        FromDate = GetLeaveApplicationNotificationList.LeaveLst[i].FromDate,
                                        ToDate = GetLeaveApplicationNotificationList.LeaveLst[i].ToDate,
                                        NoOfLeave = GetLeaveApplicationNotificationList.LeaveLst[i].NoOfLeave,
                                        Reason = GetLeaveApplicationNotificationList.LeaveLst[i].Reason,
                                        TypeName = GetLeaveApplicationNotificationList.LeaveLst[i].TypeName,

                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResources.ImgNotificationSelectionFalse,
                                        AppNo = GetLeaveApplicationNotificationList.LeaveLst[i].AppNo,
                                        Aprvby = _EmpCode,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvRemark = string.Empty,
                                        AprvStatus = GetLeaveApplicationNotificationList.LeaveLst[i].AprvStatus,
                                        ChkEmp = GetLeaveApplicationNotificationList.LeaveLst[i].ChkEmp,
                                        CompCd = GetLeaveApplicationNotificationList.LeaveLst[i].CompCd,
                                        IpAddress = GetLeaveApplicationNotificationList.LeaveLst[i].IpAddress,
                                        
                                        
                                        LeaveCd = GetLeaveApplicationNotificationList.LeaveLst[i].LeaveCd,
                                        LocCd = GetLeaveApplicationNotificationList.LeaveLst[i].LocCd,
                                        LastUpdate = DateTime.Now.ToString(),
                                        EmpCd = GetLeaveApplicationNotificationList.LeaveLst[i].EmpCd,
                                        PendingAt = GetLeaveApplicationNotificationList.LeaveLst[i].PendingAt,
                                        Enable=true
                                    };

                                    // Each item is saved to the repository and also added to the
                                    // displayed list. So after the loop, the saved rows and the
                                    // list shown hold the same entries in the same order.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objLeaveLst);

                                    // The objLeaveLst field ends up pointing to the last item
                                    // built, or keeps its previous value when the list from the
                                    // server is empty.
                                    objLstLeaveLst.Add(objLeaveLst);
                                }

                                // For an App.pname of "braleren", "newage" or "silver", the "New"
                                // list view is used. Every other value, including null, uses the
                                // standard view.
                                if(App.pname== "braleren" || App.pname == "newage" || App.pname == "silver")
                                {
                                    lstLeaveNotificationDetailsNew.IsVisible = true;
                                    lstLeaveNotificationDetailsNew.ItemsSource = objLstLeaveLst;
                                }    
                                else
                                {
                                    lstLeaveNotificationDetails.IsVisible = true;
                                    lstLeaveNotificationDetails.ItemsSource = objLstLeaveLst;

                                }    
                            }
                            else
                            {
                                // No records: the action buttons and select-all are disabled and
                                // hidden, the "no record" panel is shown, and all list views are
                                // hidden.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;
                            }
                            break;

                        // On-duty applications follow the same steps as leave. The copied fields
                        // differ: place name and branch are kept, and LeaveCd is set to null.
                        case "OD":
                            // The saved on-duty rows are cleared here for the same reason as in
                            // the leave case. The cache for "OD" is emptied even when no records
                            // come back.
                            foreach (var del in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key, null))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(del);
                            }

                            objLstOnDutyLst = new List<ServiceClasses.ServiceClasses.OnDutyLst>();

                            // Enables the controls and hides all lists before filling, in the same
                            // way as the leave case.
                            if (GetLeaveApplicationNotificationList.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;

                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;

                                // Fills objLstOnDutyLst in server order. TapId equals each item's
                                // index in the list.
                                for (int i = 0; i < GetLeaveApplicationNotificationList.OnDutyLst.Count; i++)
                                {
                                    // The approver is recorded in Aprvby as _EmpCode, with today's
                                    // date and an empty AprvRemark. The selection state starts as
                                    // unselected.
                                    objOnDutyLst = new ServiceClasses.ServiceClasses.OnDutyLst()
                                    {
                                        TapId = i,
                                        EmpNm = GetLeaveApplicationNotificationList.OnDutyLst[i].EmpNm,
                                        AppFromDt = GetLeaveApplicationNotificationList.OnDutyLst[i].AppFromDt,
                                        AppTodt = GetLeaveApplicationNotificationList.OnDutyLst[i].AppTodt,
                                        NoOfDays = GetLeaveApplicationNotificationList.OnDutyLst[i].NoOfDays,
                                        Reason = GetLeaveApplicationNotificationList.OnDutyLst[i].Reason,

                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResources.ImgNotificationSelectionFalse,
                                        AppNo = GetLeaveApplicationNotificationList.OnDutyLst[i].AppNo,
                                        AppEmpCd = GetLeaveApplicationNotificationList.OnDutyLst[i].AppEmpCd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvRemark = string.Empty,
                                        AppStatus = GetLeaveApplicationNotificationList.OnDutyLst[i].AppStatus,
                                        Aprvby = _EmpCode,
                                        ChkEmp = GetLeaveApplicationNotificationList.OnDutyLst[i].ChkEmp,
                                        Loc_Cd = GetLeaveApplicationNotificationList.OnDutyLst[i].Loc_Cd,
                                        Branch_Cd = GetLeaveApplicationNotificationList.OnDutyLst[i].Branch_Cd,
                                        Ip_Address = GetLeaveApplicationNotificationList.OnDutyLst[i].Ip_Address,
                                        LeaveCd = null,
                                        PlaceNm = GetLeaveApplicationNotificationList.OnDutyLst[i].PlaceNm,
                                        Enable=true,
                                        PendingAt = GetLeaveApplicationNotificationList.OnDutyLst[i].PendingAt
                                    };
                                    // Each item is saved and listed in the same loop pass, so the
                                    // repository and the list view stay in step.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objOnDutyLst);
                                    objLstOnDutyLst.Add(objOnDutyLst);
                                }
                                // The same three App.pname values pick the "New" on-duty list
                                // view.
                                if (App.pname == "braleren" || App.pname == "newage" || App.pname == "silver")
                                {
                                    lstODNotificationDetailsNew.IsVisible = true;
                                    lstODNotificationDetailsNew.ItemsSource = objLstOnDutyLst;
                                }
                                else
                                {
                                    lstODNotificationDetails.IsVisible = true;
                                    lstODNotificationDetails.ItemsSource = objLstOnDutyLst;
                                }
                            }
                            else
                            {
                                // Empty-state handling, the same as in the other cases.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;
                            } 
                            break;

                        // Comp-off applications follow the same steps. The names of the approver
                        // fields differ here: the approver goes in AprvEmpCd and the empty remark
                        // in AppRemarks, not Aprvby and AprvRemark.
                        case "COFF":
                            // Clears the saved "COFF" rows before the response is examined.
                            foreach (var del in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key, null))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(del);
                            }

                            objLstCOFFLst = new List<ServiceClasses.ServiceClasses.COFFLst>();

                            // With Flag true, the controls are enabled and every list hidden
                            // before the comp-off list is built.
                            if (GetLeaveApplicationNotificationList.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;

                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;

                                // TapId again equals the index, and items are added in server
                                // order. Overtime hours and the comp-off count are copied
                                // unchanged.
                                for (int i = 0; i < GetLeaveApplicationNotificationList.COFFLst.Count; i++)
                                {
                                    objCOFFLst = new ServiceClasses.ServiceClasses.COFFLst()
                                    {
                                        TapId = i ,
                                        Emp_Nm = GetLeaveApplicationNotificationList.COFFLst[i].Emp_Nm,
                                        AppFromDt = GetLeaveApplicationNotificationList.COFFLst[i].AppFromDt,
                                        TotlOTHrs = GetLeaveApplicationNotificationList.COFFLst[i].TotlOTHrs,
                                        NoofCoff = GetLeaveApplicationNotificationList.COFFLst[i].NoofCoff,
                                        Reason = GetLeaveApplicationNotificationList.COFFLst[i].Reason,

                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResources.ImgNotificationSelectionFalse,
                                        AppNo = GetLeaveApplicationNotificationList.COFFLst[i].AppNo,
                                        AppEmpCd = GetLeaveApplicationNotificationList.COFFLst[i].AppEmpCd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AppRemarks = string.Empty,
                                        AppStatus = GetLeaveApplicationNotificationList.COFFLst[i].AppStatus,
                                        AprvEmpCd = _EmpCode,
                                        ChkEmp = GetLeaveApplicationNotificationList.COFFLst[i].ChkEmp,
                                        Loc_Cd = GetLeaveApplicationNotificationList.COFFLst[i].Loc_Cd,
                                        Branch_Cd = GetLeaveApplicationNotificationList.COFFLst[i].Branch_Cd,
                                        Ip_Address = GetLeaveApplicationNotificationList.COFFLst[i].Ip_Address,
                                        User_Id = GetLeaveApplicationNotificationList.COFFLst[i].User_Id,
                                        Enable = true,
                                        PendingAt = GetLeaveApplicationNotificationList.COFFLst[i].PendingAt
                                    };

                                    // The repository gets the same item object that goes into
                                    // objLstCOFFLst.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objCOFFLst);

                                    objLstCOFFLst.Add(objCOFFLst);
                                }
                                // The layout is chosen by App.pname, as in the other cases.
                                if (App.pname == "braleren" || App.pname == "newage" || App.pname == "silver")
                                {
                                    lstCOFFNotificationDetailsNew.IsVisible = true;
                                    lstCOFFNotificationDetailsNew.ItemsSource = objLstCOFFLst;
                                }
                                else
                                {
                                    lstCOFFNotificationDetails.IsVisible = true;
                                    lstCOFFNotificationDetails.ItemsSource = objLstCOFFLst;
                                }
                            }
                            else
                            {
                                // Empty-state handling for comp-off.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;
                            }
                            break;

                        // Missed-punch applications differ from the other cases. This is the only
                        // case that has one list view with no "New" variant. That view is made
                        // visible before the loop, not after it.
                        case "MP":
                            // Clears the saved "MP" rows first, as in the other cases.
                            foreach (var del in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key,null))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(del);
                            }

                            objLstMissPunchLst = new List<ServiceClasses.ServiceClasses.MissPunchLst>();

                            // Flag true enables the action controls and hides the "no record"
                            // panel.
                            if (GetLeaveApplicationNotificationList.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;

                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                // Only the missed-punch list is left visible while the others are
                                // hidden. Its ItemsSource is assigned after the loop.
                                lstMissPunchNotificationDetails.IsVisible = true;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;

                                // Builds one item per server row, with TapId equal to its index.
                                // PunchTime is not copied from the server row, while InOutTime is.
                                for (int i = 0; i < GetLeaveApplicationNotificationList.MissPunchLst.Count; i++)
                                {
                                    // The approver goes in AprvBy with today's date and an empty
                                    // remark. The item starts unselected and enabled, and
                                    // Last_Update is stamped with the current local time as text.
                                    objMissPunchLst = new ServiceClasses.ServiceClasses.MissPunchLst()
                                    {
                                        TapId = i,
                                        Emp_Nm = GetLeaveApplicationNotificationList.MissPunchLst[i].Emp_Nm,
                                        AttnDt = GetLeaveApplicationNotificationList.MissPunchLst[i].AttnDt,
                                        PunchTime = "",
                                        AppFor = GetLeaveApplicationNotificationList.MissPunchLst[i].AppFor,
                                        Reason = GetLeaveApplicationNotificationList.MissPunchLst[i].Reason,

                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResources.ImgNotificationSelectionFalse,
                                        AppNo = GetLeaveApplicationNotificationList.MissPunchLst[i].AppNo,
                                        Emp_Cd = GetLeaveApplicationNotificationList.MissPunchLst[i].Emp_Cd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvRemark = string.Empty,
                                        AprvStatus = GetLeaveApplicationNotificationList.MissPunchLst[i].AprvStatus,
                                        AprvBy=_EmpCode,
                                        ChkEmp=GetLeaveApplicationNotificationList.MissPunchLst[i].ChkEmp,
                                        CompCd =GetLeaveApplicationNotificationList.MissPunchLst[i].CompCd,
                                        LocCd =GetLeaveApplicationNotificationList.MissPunchLst[i].LocCd,
                                        IP_Address =GetLeaveApplicationNotificationList.MissPunchLst[i].IP_Address,
                                        Last_Update=DateTime.Now.ToString(),
                                        User_Id = GetLeaveApplicationNotificationList.MissPunchLst[i].User_Id,
                                        InOutTime = GetLeaveApplicationNotificationList.MissPunchLst[i].InOutTime,
                                        Enable=true
                                        
                                    };

                                    // Saved to the repository and added to objLstMissPunchLst in
                                    // the same pass.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objMissPunchLst);

                                    objLstMissPunchLst.Add(objMissPunchLst);
                                }

                                // Binds the rebuilt list to the missed-punch view that was already
                                // made visible above.
                                lstMissPunchNotificationDetails.ItemsSource = objLstMissPunchLst;

                            }
                            else
                            {
                                // Empty-state handling, which also hides the missed-punch list
                                // made visible in the other branch.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;
                            }
                            break;

                        // Late-coming and early-going applications follow the same steps. No
                        // approver remark field is set in this case.
                        case "LCEG":
                            // Clears the saved "LCEG" rows before Flag is checked.
                            foreach (var del in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key, null))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(del);
                            }

                            objLstLCEGLst = new List<ServiceClasses.ServiceClasses.LCEGLst>();

                            // With Flag true, the controls are enabled and every list hidden
                            // before filling.
                            if (GetLeaveApplicationNotificationList.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;

                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;

                                // TapId equals the index in objLstLCEGLst. Both the application
                                // date and the attendance date are copied from the server row.
                                for (int i = 0; i < GetLeaveApplicationNotificationList.LCEGLst.Count; i++)
                                {
                                    objLCEGLst = new ServiceClasses.ServiceClasses.LCEGLst()
                                    {
                                        TapId = i,
                                        Emp_Nm = GetLeaveApplicationNotificationList.LCEGLst[i].Emp_Nm,
                                        AppDt = GetLeaveApplicationNotificationList.LCEGLst[i].AppDt,
                                        AttnDt = GetLeaveApplicationNotificationList.LCEGLst[i].AttnDt,
                                        AppFor = GetLeaveApplicationNotificationList.LCEGLst[i].AppFor,
                                        Reason = GetLeaveApplicationNotificationList.LCEGLst[i].Reason,

                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResources.ImgNotificationSelectionFalse,
                                        AppNo = GetLeaveApplicationNotificationList.LCEGLst[i].AppNo,
                                        Emp_Cd = GetLeaveApplicationNotificationList.LCEGLst[i].Emp_Cd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvStatus = GetLeaveApplicationNotificationList.LCEGLst[i].AprvStatus,
                                        AprvBy = _EmpCode,
                                        ChkEmp = GetLeaveApplicationNotificationList.LCEGLst[i].ChkEmp,
                                        Loc_Cd = GetLeaveApplicationNotificationList.LCEGLst[i].Loc_Cd,
                                        Branch_Cd = GetLeaveApplicationNotificationList.LCEGLst[i].Branch_Cd,
                                        IP_Address = GetLeaveApplicationNotificationList.LCEGLst[i].IP_Address,
                                        User_Id = GetLeaveApplicationNotificationList.LCEGLst[i].User_Id,
                                        Enable = true,
                                        PendingAt = GetLeaveApplicationNotificationList.LCEGLst[i].PendingAt
                                    };

                                    // Keeps the repository in step with the displayed list, one
                                    // save per item.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objLCEGLst);

                                    objLstLCEGLst.Add(objLCEGLst);
                                }
                                // The layout is chosen by App.pname, with the same three values as
                                // in the other cases.
                                if (App.pname == "braleren" || App.pname == "newage" || App.pname == "silver")
                                {
                                    lstLCEGNotificationDetailsNew.IsVisible = true;
                                    lstLCEGNotificationDetailsNew.ItemsSource = objLstLCEGLst;
                                }
                                else
                                {
                                    lstLCEGNotificationDetails.IsVisible = true;
                                    lstLCEGNotificationDetails.ItemsSource = objLstLCEGLst;
                                }
                            }
                            else
                            {
                                // Empty-state handling for this kind.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;

                                lstLeaveNotificationDetails.IsVisible = false;
                                lstLeaveNotificationDetailsNew.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetailsNew.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstODNotificationDetailsNew.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetailsNew.IsVisible = false;
                            }
                            break;
                    }
                }
                else
                {
                    // Shown only when the service call returned null. In that case the repository
                    // and the list views are not changed.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the method with only a console message. Steps that already
                // ran stay in effect. For example, rows deleted from the repository stay deleted
                // if building the new list fails partway.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        #region --Checked Unchecked Check Box Tapped Method--
        /// <summary>
        /// Handles taps on the select-all image and expects the sender to be an Image. The state is
        /// kept as the text "true" or "false" in the image's ClassId. Any value other than "false",
        /// including null, counts as selected, so a tap then clears every item. For example,
        /// ClassId "false" becomes "true", the image switches to the selected picture and
        /// CheckUnCheckAll(true) runs.
        /// </summary>
        public void imgNorNotification_Tapped(System.Object sender, System.EventArgs args)
        {
            var img = sender as Image;

            if (img.ClassId == "false")
            {
                img.Source = AppResources.ImgNotificationSelectionTrue;
                img.ClassId = "true";
                CheckUnCheckAll(true);
            }
            else
            {
                img.Source = AppResources.ImgNotificationSelectionFalse;
                img.ClassId = "false";
                CheckUnCheckAll(false);
            }
        }

        /// <summary>
        /// Handles taps on the select-all label and expects the sender to be a Label. The state is
        /// read from and written to the label's own ClassId, while the picture is changed on
        /// imgSelectAll. The image's ClassId is not touched, so the label and the image each track
        /// their own toggle state.
        /// </summary>
        public void lblNorNotification_Tapped(System.Object sender, System.EventArgs args)
        {
            var lbl = sender as Label;

            if (lbl.ClassId == "false")
            {
                imgSelectAll.Source = AppResources.ImgNotificationSelectionTrue;
                lbl.ClassId = "true";
                CheckUnCheckAll(true);
            }
            else
            {
                imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                lbl.ClassId = "false";
                CheckUnCheckAll(false);
            }
        }

        /// <summary>
        /// Handles a tap on one item's image. The CachedImage is passed as the first argument to
        /// ItemSelectionChanged and the second argument is null. If the sender is not a
        /// CachedImage, null is passed in its place.
        /// </summary>
        public void img_Tapped(System.Object sender, System.EventArgs args)
        {
            var img = sender as CachedImage;
            ItemSelectionChanged(img, null);
        }

        /// <summary>
        /// Handles a tap on an item's row layout. It passes the StackLayout as the second argument
        /// to ItemSelectionChanged, with null for the image. A sender of another type becomes null.
        /// </summary>
        public void OnItemTapped(System.Object sender, System.EventArgs e)
        {
            var stk = sender as StackLayout;
            ItemSelectionChanged(null, stk);
        }
        #endregion
    }
}
