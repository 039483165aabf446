/*
 * Fetches the pending approval applications of one kind for the current employee from the web
 * service, copies them into the local approval repository and binds them to the matching list view
 * on the approval page. The caller passes a key ("LA", "OD", "COFF", "MP" or "LCEG"), which sets
 * the Application parameter of the request and also picks the branch that handles the reply. Every
 * branch follows the same order: it deletes the locally stored rows for that key and creates a new
 * list field. It then either turns on the controls and fills the list from the response, or hides
 * them and shows the no-record panel. The page fields it writes (the per-kind list fields, the
 * current row fields and the controls) belong to the same partial class, so other handlers on the
 * page see what this method leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Plugin.Media;
using Plugin.Media.Abstractions;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using HRMS.AppResource;
using static HRMS.ServiceClasses.ServiceClasses;
// using HRMS.CustomView;
using HRMS.TableAttributes;

using Newtonsoft.Json;

namespace HRMS.View.Leave
{
    public partial class ApplicationApproval : ContentPage
    {
        #region Get Service For Application Data 
        /// <summary>
        /// Builds the request URL, awaits the typed response and updates the page. It returns
        /// nothing and reports its result only through the controls, the local repository and the
        /// list fields. Every exception is caught at the end, so callers never see a failure.
        /// </summary>
        private async Task CallGetServiceForGetApplicationData(string key)
        {
            try
            {
                // Starts empty; both branches below assign a complete URL.
                string url = string.Empty;
                // App.N_flag is compared as text, so only the exact string "True" takes this
                // branch. Any other value, including null, builds the shorter URL.
                if (App.N_flag == "True")
                {
                    // Same query as the else branch plus an AppNo parameter carrying App.N_AppId.
                    // For example, with _EmpCode "E1" and key "LA", the query reads
                    // UserId=E1&EmpCd=E1&Application=LA&Status=P&AppNo= followed by that id. The
                    // employee code fills both UserId and EmpCd, and Status is always P.
                    url = ServiceClasses.ServiceURL.GetLeaveApplication + "UserId=" + _EmpCode + "&EmpCd=" + _EmpCode + "&Application=" + key + "&Status=P&AppNo=" + App.N_AppId;
                }
                else
                {
                    // Without the flag the request has no AppNo, e.g.
                    // UserId=E1&EmpCd=E1&Application=OD&Status=P for key "OD".
                    url = ServiceClasses.ServiceURL.GetLeaveApplication + "UserId=" + _EmpCode + "&EmpCd=" + _EmpCode + "&Application=" + key + "&Status=P";
                }
                // The reply is read as RootObject_ApprovalList, whose Flag and per-kind lists
                // (LeaveLst, OnDutyLst, COFFLst, MissPunchLst, LCEGLst) drive the branches below.
                // Each branch reads only the list that matches the key.
                RootObject_ApprovalList objApplication = await ServiceClasses.GetResponseFromWebService.GetResponse<RootObject_ApprovalList>(url);
                // A null response goes to the error alert below and leaves the page, the list
                // fields and the repository as they were.
                if (objApplication != null)
                {
                    // The key must match a case exactly. For an unknown key with a non-null reply,
                    // nothing is deleted, saved or shown, because the switch has no default.
                    switch (key)
                    {
                        case "LA":

                            // Deletes every stored row for this key before anything else, so the
                            // local copy holds only what this reply brings. This runs ahead of the
                            // Flag check, so a reply with Flag false also empties the stored rows
                            // for the key. The stored rows are enumerated as LeaveApproval for
                            // every kind.
                            foreach (LeaveApproval objLeaveApproval in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                            }

                            // A new list is created on every call, even when Flag is false, so
                            // rows from an earlier request never carry over.
                            objLstLeaveLst = new List<LeaveLst>();

                            // When Flag is true the branch fills and shows the list; when it is
                            // false the page switches to its no-record state.
                            if (objApplication.Flag)
                            {
                                // Enables approve, reject and select-all, and shows the leave list
                                // view while hiding the other four, so only one of the five list
                                // views is visible. If LeaveLst is empty, these controls are still
                                // shown over an empty list view rather than the no-record panel.
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;
                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;
                                lstLeaveNotificationDetails.IsVisible = true;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                
                                // Reads objApplication.LeaveLst directly. If Flag is true but the
                                // list is null, the Count access throws here; the catch at the end
                                // then stops the method after the controls above have already been
                                // turned on.
                                for (int i = 0; i < objApplication.LeaveLst.Count; i++)
                                {
                                    // Each display row mixes reply values with local ones. TapId
                                    // is the zero-based loop index, so it equals the row's
                                    // position in objLstLeaveLst. Every row starts unselected,
                                    // enabled and with the same two fixed background colours. The
                                    // approver is the current employee, the approval date is today
                                    // through App.GetDate, and the remark is empty. LastUpdate is
                                    // DateTime.Now.ToString(), so its text follows the device
                                    // culture.
                                    objLeaveLst = new LeaveLst()
                                    {
                                        TapId = i,
                                        EmpNm = objApplication.LeaveLst[i].EmpNm,
                                        FromDate = objApplication.LeaveLst[i].FromDate,
                                        ToDate = objApplication.LeaveLst[i].ToDate,
                                        NoOfLeave = objApplication.LeaveLst[i].NoOfLeave,
                                        Reason = objApplication.LeaveLst[i].Reason,
                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResource.AppResources.ImgNotificationSelectionFalse,
                                        AppNo = objApplication.LeaveLst[i].AppNo,
                                        Aprvby = _EmpCode,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvRemark = string.Empty,
                                        AprvStatus = objApplication.LeaveLst[i].AprvStatus,
                                        ChkEmp = objApplication.LeaveLst[i].ChkEmp,
                                        CompCd = objApplication.LeaveLst[i].CompCd,
                                        IpAddress = objApplication.LeaveLst[i].IpAddress,
                                        LeaveCd = objApplication.LeaveLst[i].LeaveCd,
                                        LocCd = objApplication.LeaveLst[i].LocCd,
                                        LastUpdate = DateTime.Now.ToString(),
                                        EmpCd = objApplication.LeaveLst[i].EmpCd,
                                        PendingAt = objApplication.LeaveLst[i].PendingAt,
                                        Enable = true
                                    };
                                    // Each row is saved before it is added, so the repository and
                                    // the bound list hold the same rows in the same order.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objLeaveLst);
                                    objLstLeaveLst.Add(objLeaveLst);
                                }

                                // The list is bound once, after the loop. It is a plain List, so
                                // later additions to it are not pushed to the view without
                                // rebinding.
                                lstLeaveNotificationDetails.ItemsSource = objLstLeaveLst;
                            }
                            else
                            {
                                // With no data, this disables the three controls, hides all five
                                // list views and leaves only the no-record panel visible.
                                // ItemsSource is not cleared; the list view is only hidden.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;

                                
                            }

                            break;

                        // "OD" applications take the same steps as "LA", reading OnDutyLst and
                        // binding lstODNotificationDetails.
                        case "OD":


                            // Clears the stored "OD" rows before the reply's Flag is checked, so
                            // they are removed in both outcomes.
                            foreach (LeaveApproval objLeaveApproval in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                            }

                            // The list is replaced on every call, even when Flag is false.
                            objLstOnDutyLst = new List<OnDutyLst>();

                            if (objApplication.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;
                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                // Only the OD list view is made visible; the other four are
                                // hidden.
                                lstODNotificationDetails.IsVisible = true;
                                lstLCEGNotificationDetails.IsVisible = false;
                                
                                // Loops over OnDutyLst by index. If Flag is true and the list is
                                // null, the exception ends in the catch below.
                                for (int i = 0; i < objApplication.OnDutyLst.Count; i++)
                                {
                                    // OD rows take their period from AppFromDt, AppTodt and
                                    // NoOfDays and carry place, branch and location fields.
                                    // LeaveCd is set to null explicitly. As with leave rows, the
                                    // approver is the current employee and the approval date is
                                    // today.
                                    objOnDutyLst = new OnDutyLst()
                                    {
                                        TapId = i,
                                        EmpNm = objApplication.OnDutyLst[i].EmpNm,
                                        AppFromDt = objApplication.OnDutyLst[i].AppFromDt,
                                        AppTodt = objApplication.OnDutyLst[i].AppTodt,
                                        NoOfDays = objApplication.OnDutyLst[i].NoOfDays,
                                        Reason = objApplication.OnDutyLst[i].Reason,
                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResource.AppResources.ImgNotificationSelectionFalse,
                                        AppNo = objApplication.OnDutyLst[i].AppNo,
                                        AppEmpCd = objApplication.OnDutyLst[i].AppEmpCd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvRemark = string.Empty,
                                        AppStatus = objApplication.OnDutyLst[i].AppStatus,
                                        Aprvby = _EmpCode,
                                        ChkEmp = objApplication.OnDutyLst[i].ChkEmp,
                                        Loc_Cd = objApplication.OnDutyLst[i].Loc_Cd,
                                        Branch_Cd = objApplication.OnDutyLst[i].Branch_Cd,
                                        Ip_Address = objApplication.OnDutyLst[i].Ip_Address,
                                        LeaveCd = null,
                                        PlaceNm = objApplication.OnDutyLst[i].PlaceNm,
                                        Enable = true,
                                        PendingAt = objApplication.OnDutyLst[i].PendingAt
                                    };
                                    // Each row is saved, then appended, so the repository and the
                                    // list stay in step.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objOnDutyLst);
                                    objLstOnDutyLst.Add(objOnDutyLst);
                                }
                                // Binds the rebuilt OD list after all rows exist.
                                lstODNotificationDetails.ItemsSource = objLstOnDutyLst;
                            }
                            else
                            {
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                            }
                            break;
                        // "COFF" applications take the same steps. Here the approver field is
                        // named AprvEmpCd and the remark field AppRemarks.
                        case "COFF":

                            // Clears the stored "COFF" rows ahead of the Flag check.
                            foreach (LeaveApproval objLeaveApproval in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                            }

                            objLstCOFFLst = new List<COFFLst>();

                            if (objApplication.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;
                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                // Only the COFF list view is made visible.
                                lstCOFFNotificationDetails.IsVisible = true;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                
                                // Reads COFFLst by index, so each row's TapId again equals its
                                // position in objLstCOFFLst.
                                for (int i = 0; i < objApplication.COFFLst.Count; i++)
                                {
                                    // COFF rows copy AppFromDt, TotlOTHrs and NoofCoff from the
                                    // reply. The current employee goes into AprvEmpCd, today's
                                    // date into AprvDt, and AppRemarks starts empty.
                                    objCOFFLst = new COFFLst()
                                    {
                                        TapId = i,
                                        Emp_Nm = objApplication.COFFLst[i].Emp_Nm,
                                        AppFromDt = objApplication.COFFLst[i].AppFromDt,
                                        TotlOTHrs = objApplication.COFFLst[i].TotlOTHrs,
                                        NoofCoff = objApplication.COFFLst[i].NoofCoff,
                                        Reason = objApplication.COFFLst[i].Reason,
                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResource.AppResources.ImgNotificationSelectionFalse,
                                        AppNo = objApplication.COFFLst[i].AppNo,
                                        AppEmpCd = objApplication.COFFLst[i].AppEmpCd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AppRemarks = string.Empty,
                                        AppStatus = objApplication.COFFLst[i].AppStatus,
                                        AprvEmpCd = _EmpCode,
                                        ChkEmp = objApplication.COFFLst[i].ChkEmp,
                                        Loc_Cd = objApplication.COFFLst[i].Loc_Cd,
                                        Branch_Cd = objApplication.COFFLst[i].Branch_Cd,
                                        Ip_Address = objApplication.COFFLst[i].Ip_Address,
                                        User_Id = objApplication.COFFLst[i].User_Id,
                                        Enable = true,
                                        PendingAt = objApplication.COFFLst[i].PendingAt
                                    };
                                    // Each row is saved, then appended, so both collections match.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objCOFFLst);
                                    objLstCOFFLst.Add(objCOFFLst);
                                }
                                // Binds the rebuilt COFF list to its view.
                                lstCOFFNotificationDetails.ItemsSource = objLstCOFFLst;
                            }
                            else
                            {
                                // Same no-record state as the other branches: controls disabled,
                                // all list views hidden.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                            }

                            break;

                        // "MP" applications take the same steps, reading MissPunchLst.
                        case "MP":

                            // Clears the stored "MP" rows before the reply is checked.
                            foreach (LeaveApproval objLeaveApproval in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                            }

                            objLstMissPunchLst = new List<MissPunchLst>();

                            if (objApplication.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;
                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;
                                lstLeaveNotificationDetails.IsVisible = false;
                                // Only the MP list view is made visible.
                                lstMissPunchNotificationDetails.IsVisible = true;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                
                                // With Flag true, a null MissPunchLst throws here into the catch
                                // below.
                                for (int i = 0; i < objApplication.MissPunchLst.Count; i++)
                                {
                                    // The initializer fills the fields shown in the list.
                                    // PunchTime always starts as an empty string, not a reply
                                    // value, and InOutTime is copied from the reply further down.
                                    objMissPunchLst = new MissPunchLst()
                                    {
                                        TapId = i,
                                        Emp_Nm = objApplication.MissPunchLst[i].Emp_Nm,
                                        AttnDt = objApplication.MissPunchLst[i].AttnDt,
                                        PunchTime = "",
                                        AppFor = objApplication.MissPunchLst[i].AppFor,
                                        Reason = objApplication.MissPunchLst[i].Reason,
                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResource.AppResources.ImgNotificationSelectionFalse,
                                        AppNo = objApplication.MissPunchLst[i].AppNo,
                                        Emp_Cd = objApplication.MissPunchLst[i].Emp_Cd
                                    };
                                    objMissPunchLst.AttnDt = objApplication.MissPunchLst[i].AttnDt;
                                    // The approval fields are set after construction: the approver
                                    // is the current employee, the date is today through
                                    // App.GetDate, and the remark is empty. The remaining values
                                    // are copied from the same reply entry.
                                    objMissPunchLst.AprvDt = App.GetDate(DateTime.Now);
                                    objMissPunchLst.AprvRemark = string.Empty;
                                    objMissPunchLst.AprvStatus = objApplication.MissPunchLst[i].AprvStatus;
                                    objMissPunchLst.AprvBy = _EmpCode;
                                    objMissPunchLst.ChkEmp = objApplication.MissPunchLst[i].ChkEmp;
                                    objMissPunchLst.CompCd = objApplication.MissPunchLst[i].CompCd;
                                    objMissPunchLst.LocCd = objApplication.MissPunchLst[i].LocCd;
                                    objMissPunchLst.IP_Address = objApplication.MissPunchLst[i].IP_Address;
                                    // Last_Update is the current time as culture-dependent text
                                    // from DateTime.ToString().
                                    objMissPunchLst.Last_Update = DateTime.Now.ToString();
                                    objMissPunchLst.User_Id = objApplication.MissPunchLst[i].User_Id;
                                    objMissPunchLst.InOutTime = objApplication.MissPunchLst[i].InOutTime;
                                    objMissPunchLst.Enable = true;


                                    // Each MP row is saved before it is added, so the stored rows
                                    // and the list keep the same order.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objMissPunchLst);
                                    objLstMissPunchLst.Add(objMissPunchLst);

                                }

                                // Binds the rebuilt MP list once the loop has finished.
                                lstMissPunchNotificationDetails.ItemsSource = objLstMissPunchLst;
                            }
                            else
                            {
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                
                            }

                            break;

                        // "LCEG" applications follow the same sequence, reading LCEGLst.
                        case "LCEG":

                            // Clears the stored "LCEG" rows ahead of the Flag check.
                            foreach (LeaveApproval objLeaveApproval in MenuMaster.MenuMaster.repoApplicationApproval.GetData(key))
                            {
                                MenuMaster.MenuMaster.repoApplicationApproval.DeleteData(objLeaveApproval);
                            }

                            objLstLCEGLst = new List<LCEGLst>();

                            if (objApplication.Flag)
                            {
                                btnReject.IsEnabled = true;
                                btnApprove.IsEnabled = true;
                                imgSelectAll.IsEnabled = true;
                                stkForApproveReject.IsVisible = true;
                                grdButtons.IsVisible = true;
                                stkForNoRecordFound.IsVisible = false;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                // Only the LCEG list view is made visible.
                                lstLCEGNotificationDetails.IsVisible = true;
                                
                                for (int i = 0; i < objApplication.LCEGLst.Count; i++)
                                {
                                    // LCEG rows carry an application date (AppDt) and an
                                    // attendance date (AttnDt) from the reply. The approver and
                                    // approval date are set locally from the current employee and
                                    // today.
                                    objLCEGLst = new LCEGLst()
                                    {
                                        TapId = i,
                                        Emp_Nm = objApplication.LCEGLst[i].Emp_Nm,
                                        AppDt = objApplication.LCEGLst[i].AppDt,
                                        AttnDt = objApplication.LCEGLst[i].AttnDt,
                                        AppFor = objApplication.LCEGLst[i].AppFor,
                                        Reason = objApplication.LCEGLst[i].Reason,
                                        BgMainStackColor = Color.FromHex("#DDDDDD"),
                                        BgColor = Color.FromHex("#FFFFFF"),
                                        CheckSelect = AppResource.AppResources.ImgNotificationSelectionFalse,
                                        AppNo = objApplication.LCEGLst[i].AppNo,
                                        Emp_Cd = objApplication.LCEGLst[i].Emp_Cd,
                                        AprvDt = App.GetDate(DateTime.Now),
                                        AprvStatus = objApplication.LCEGLst[i].AprvStatus,
                                        AprvBy = _EmpCode,
                                        ChkEmp = objApplication.LCEGLst[i].ChkEmp,
                                        Loc_Cd = objApplication.LCEGLst[i].Loc_Cd,
                                        Branch_Cd = objApplication.LCEGLst[i].Branch_Cd,
                                        IP_Address = objApplication.LCEGLst[i].IP_Address,
                                        User_Id = objApplication.LCEGLst[i].User_Id,
                                        Enable = true,
                                        PendingAt = objApplication.LCEGLst[i].PendingAt
                                    };
                                    // Each row is saved, then appended, so the repository and the
                                    // list match.
                                    MenuMaster.MenuMaster.repoApplicationApproval.Save(objLCEGLst);
                                    objLstLCEGLst.Add(objLCEGLst);
                                }

                                lstLCEGNotificationDetails.ItemsSource = objLstLCEGLst;
                            }
                            else
                            {
                                // Same no-record state as the other kinds.
                                btnReject.IsEnabled = false;
                                btnApprove.IsEnabled = false;
                                imgSelectAll.IsEnabled = false;
                                stkForApproveReject.IsVisible = false;
                                grdButtons.IsVisible = false;
                                stkForNoRecordFound.IsVisible = true;
                                lstLeaveNotificationDetails.IsVisible = false;
                                lstMissPunchNotificationDetails.IsVisible = false;
                                lstCOFFNotificationDetails.IsVisible = false;
                                lstODNotificationDetails.IsVisible = false;
                                lstLCEGNotificationDetails.IsVisible = false;
                                
                            }

                            break;
                    }
                }
                else
                {
                    // Shown only for a null reply. The await keeps the method from finishing until
                    // the user dismisses the alert.
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request, the deserialisation or the list loops is only
                // written to the console. No alert is shown, and the controls, repository and list
                // fields stay in whatever state they had reached.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
    }
}
