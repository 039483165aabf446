/*
 * Loads pending approval records of one application kind from the local repository and shows them
 * in the page's matching list. GetDataFromLocalDB asks MenuMaster.repoApplicationApproval for rows
 * under a key. When rows come back, it converts each shared LeaveApproval record into the row type
 * that kind's list binds to, with the same default colours, disabled state and unselected check
 * image, and makes only that list visible. When the result is null or empty, it hides every list
 * and the action area and shows the no-record panel. The lists it builds are fields of the partial
 * page class, so they remain set after the call returns.
 */
using System.Collections.Generic;
using HRMS.TableAttributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;
// using HRMS.CustomControls;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;

namespace HRMS.View.Leave
{
    public partial class ApplicationApproval : ContentPage
    {
        #region Methods 
        #region GetLocalData
        /// <summary>
        /// The key picks the branch. Only "LA", "OD", "COFF", "MP" and "LCEG" are handled. For any
        /// other key that returns rows, the action area is shown and the no-record panel hidden,
        /// but no list's visibility or ItemsSource is changed.
        /// </summary>
        void GetDataFromLocalDB(string key)
        {
            // The empty list is replaced at once by the repository result on the next line, which
            // may be null; the check below covers both null and an empty list.
            lstCommanApproval = new List<LeaveApproval>();
            lstCommanApproval = MenuMaster.MenuMaster.repoApplicationApproval.GetData(key,null);
           
            // Both conditions are needed: the null test must come first so Count is never read on
            // a null result.
            if (lstCommanApproval != null && lstCommanApproval.Count > 0)
            {
                // When rows exist, the button grid and approve/reject area are shown, but
                // select-all stays disabled at this point.
                grdButtons.IsVisible = true;
                stkForNoRecordFound.IsVisible = false;
                imgSelectAll.IsEnabled = false;
                stkForApproveReject.IsVisible = true;
                
                DisableAllControl(false);
                // Each case turns the same LeaveApproval fields into a differently named row type,
                // so a given source field lands under another name per kind. FromDate becomes
                // FromDate, AppFromDt, AttnDt or AppDt depending on the case.
                switch (key)
                {
                    case "LA":
                        // A fresh list per call drops rows left from an earlier load of the same
                        // kind.
                        objLstLeaveLst = new List<LeaveLst>();
                        lstLeaveNotificationDetails.IsVisible = true;
                        lstMissPunchNotificationDetails.IsVisible = false;
                        lstCOFFNotificationDetails.IsVisible = false;
                        lstODNotificationDetails.IsVisible = false;
                        lstLCEGNotificationDetails.IsVisible = false;
                        // TapId is the record's index in lstCommanApproval, so a row maps back to
                        // its source record by position. For example, three records get TapId 0, 1
                        // and 2.
                        for (int i = 0; i < lstCommanApproval.Count; i++)
                        {
                            // Every row starts unselected: grey outer background, white inner
                            // background, Enable false and the not-selected check image.
                            objLeaveLst = new LeaveLst
                            {
                                TapId = i,
                                AppNo = lstCommanApproval[i].AppNo,
                                EmpNm = lstCommanApproval[i].EmpNm,
                                FromDate = lstCommanApproval[i].FromDate,
                                ToDate = lstCommanApproval[i].ToDate,
                                NoOfLeave = lstCommanApproval[i].NoOfleave,
                                Reason = lstCommanApproval[i].Reason,
                                PendingAt = lstCommanApproval[i].PendingAt,
                                BgMainStackColor = Color.FromHex("#DDDDDD"),
                                BgColor = Color.FromHex("#FFFFFF"),
                                Enable = false,
                                CheckSelect = AppResources.ImgNotificationSelectionFalse
                            };
                            objLstLeaveLst.Add(objLeaveLst);
                        }
                        // Binding happens only after the loop has filled the list. A plain List
                        // does not raise change notifications, so rows added after this line would
                        // not appear.
                        lstLeaveNotificationDetails.ItemsSource = objLstLeaveLst;
                        break;
                    case "OD":
                        objLstOnDutyLst = new List<OnDutyLst>();
                        stkForNoRecordFound.IsVisible = false;
                        lstLeaveNotificationDetails.IsVisible = false;
                        lstMissPunchNotificationDetails.IsVisible = false;
                        lstCOFFNotificationDetails.IsVisible = false;
                        lstODNotificationDetails.IsVisible = true;
                        lstLCEGNotificationDetails.IsVisible = false;
                        for (int i = 0; i < lstCommanApproval.Count; i++)
                        {
                            // For on-duty rows, NoOfDays takes its value from the record's
                            // NoOfleave field, and the dates go to AppFromDt and AppTodt.
                            objOnDutyLst = new OnDutyLst
                            {
                                TapId = i,
                                AppNo = lstCommanApproval[i].AppNo,
                                EmpNm = lstCommanApproval[i].EmpNm,
                                AppFromDt = lstCommanApproval[i].FromDate,
                                AppTodt = lstCommanApproval[i].ToDate,
                                NoOfDays = lstCommanApproval[i].NoOfleave,
                                Reason = lstCommanApproval[i].Reason,
                                PendingAt = lstCommanApproval[i].PendingAt,
                                BgMainStackColor = Color.FromHex("#DDDDDD"),
                                BgColor = Color.FromHex("#FFFFFF"),
                                Enable = false,
                                CheckSelect = AppResources.ImgNotificationSelectionFalse
                            };
                            objLstOnDutyLst.Add(objOnDutyLst);
                        }
                        lstODNotificationDetails.ItemsSource = objLstOnDutyLst;
                        break;
                    case "COFF":
                        objLstCOFFLst = new List<COFFLst>();
                        stkForNoRecordFound.IsVisible = false;
                        lstLeaveNotificationDetails.IsVisible = false;
                        lstMissPunchNotificationDetails.IsVisible = false;
                        lstCOFFNotificationDetails.IsVisible = true;
                        lstODNotificationDetails.IsVisible = false;
                        lstLCEGNotificationDetails.IsVisible = false;
                        for (int i = 0; i < lstCommanApproval.Count; i++)
                        {
                            // Compensatory-off rows carry no AppNo. TotalTime fills TotlOTHrs and
                            // NoOfleave fills NoofCoff, so only TapId links a row back to its
                            // record.
                            objCOFFLst = new COFFLst
                            {
                                TapId = i,
                                Emp_Nm = lstCommanApproval[i].EmpNm,
                                AppFromDt = lstCommanApproval[i].FromDate,
                                TotlOTHrs = lstCommanApproval[i].TotalTime,
                                NoofCoff = lstCommanApproval[i].NoOfleave,
                                Reason = lstCommanApproval[i].Reason,
                                PendingAt = lstCommanApproval[i].PendingAt,
                                BgMainStackColor = Color.FromHex("#DDDDDD"),
                                BgColor = Color.FromHex("#FFFFFF"),
                                Enable = false,
                                CheckSelect = AppResources.ImgNotificationSelectionFalse
                            };
                            objLstCOFFLst.Add(objCOFFLst);
                        }
                        lstCOFFNotificationDetails.ItemsSource = objLstCOFFLst;
                        break;
                    // Miss-punch rows use FromDate as the attendance date and TotalTime as
                    // InOutTime. Unlike the other kinds, they copy AppFor but not PendingAt.
                    case "MP":
                        objLstMissPunchLst = new List<MissPunchLst>();
                        stkForNoRecordFound.IsVisible = false;
                        lstLeaveNotificationDetails.IsVisible = false;
                        lstMissPunchNotificationDetails.IsVisible = true;
                        lstCOFFNotificationDetails.IsVisible = false;
                        lstODNotificationDetails.IsVisible = false;
                        lstLCEGNotificationDetails.IsVisible = false;
                        for (int i = 0; i < lstCommanApproval.Count; i++)
                        {
                            objMissPunchLst = new MissPunchLst
                            {
                                TapId = i,
                                AppNo = lstCommanApproval[i].AppNo,
                                Emp_Nm = lstCommanApproval[i].EmpNm,
                                AttnDt = lstCommanApproval[i].FromDate,
                                AppFor = lstCommanApproval[i].AppFor,
                                Reason = lstCommanApproval[i].Reason,
                                InOutTime = lstCommanApproval[i].TotalTime,
                                BgMainStackColor = Color.FromHex("#DDDDDD"),
                                BgColor = Color.FromHex("#FFFFFF"),
                                Enable = false,
                                CheckSelect = AppResources.ImgNotificationSelectionFalse
                            };
                            objLstMissPunchLst.Add(objMissPunchLst);
                        }
                        lstMissPunchNotificationDetails.ItemsSource = objLstMissPunchLst;
                        break;
                    // LCEG rows use both dates differently from leave rows: FromDate becomes AppDt
                    // and ToDate becomes AttnDt.
                    case "LCEG":
                        objLstLCEGLst = new List<LCEGLst>();
                        stkForNoRecordFound.IsVisible = false;
                        lstLeaveNotificationDetails.IsVisible = false;
                        lstMissPunchNotificationDetails.IsVisible = false;
                        lstCOFFNotificationDetails.IsVisible = false;
                        lstODNotificationDetails.IsVisible = false;
                        lstLCEGNotificationDetails.IsVisible = true;
                        for (int i = 0; i < lstCommanApproval.Count; i++)
                        {
                            objLCEGLst = new LCEGLst
                            {
                                TapId = i,
                                AppNo = lstCommanApproval[i].AppNo,
                                Emp_Nm = lstCommanApproval[i].EmpNm,
                                AppDt = lstCommanApproval[i].FromDate,
                                AttnDt = lstCommanApproval[i].ToDate,
                                AppFor = lstCommanApproval[i].AppFor,
                                Reason = lstCommanApproval[i].Reason,
                                PendingAt = lstCommanApproval[i].PendingAt,
                                BgMainStackColor = Color.FromHex("#DDDDDD"),
                                BgColor = Color.FromHex("#FFFFFF"),
                                Enable = false,
                                CheckSelect = AppResources.ImgNotificationSelectionFalse
                            };
                            objLstLCEGLst.Add(objLCEGLst);
                        }
                        // As with the other kinds, this list alone stays visible, and its source
                        // is set after all rows are built.
                        lstLCEGNotificationDetails.ItemsSource = objLstLCEGLst;
                        break;
                }
                
            }
            else
            {
                // On a null or empty result, both action buttons and select-all are disabled. The
                // action areas are hidden so nothing can be approved or rejected.
                btnReject.IsEnabled = false;
                btnApprove.IsEnabled = false;
                imgSelectAll.IsEnabled = false;
                stkForApproveReject.IsVisible = false;
                grdButtons.IsVisible = false;
                stkForNoRecordFound.IsVisible = true;
                // All five lists are hidden regardless of key, so rows from a previous load of any
                // kind are not left on screen beside the no-record panel.
                lstLeaveNotificationDetails.IsVisible = false;
                lstMissPunchNotificationDetails.IsVisible = false;
                lstCOFFNotificationDetails.IsVisible = false;
                lstODNotificationDetails.IsVisible = false;
                lstLCEGNotificationDetails.IsVisible = false;
            }
        }

        #endregion
        #endregion
    }
}
