/*
 * Each row kind supplies only its field names. The shared base hands those names, together with
 * the owning page's OnItemTapped and img_Tapped handlers, to PlainRow.Create, and every call
 * builds a new row. Two row kinds that list the same fields still display the same data columns.
 */
using HRMS.Controls;

namespace HRMS.View.Leave
{
    // The row templates ApplicationApproval.InitializeComponent names, one per application list: plain rows with the
    // selection image and the tap that opens the application.
    public partial class ApplicationApproval
    {
        private abstract class ApprovalRow
        {
            /// <summary>
            /// This must be set before LoadDataTemplate runs. Taking root.OnItemTapped from a null
            /// root throws NullReferenceException.
            /// </summary>
            public ApplicationApproval root;
            public object[] parentValues;
            /// <summary>
            /// A new array is returned on every read. The order of its names is the order passed to
            /// PlainRow.Create.
            /// </summary>
            protected abstract string[] Fields { get; }
            public object LoadDataTemplate() => PlainRow.Create(root.OnItemTapped, root.img_Tapped, Fields);
        }
        private class LeaveNotificationDetailsTemplate : ApprovalRow { protected override string[] Fields => new[] { "EmpNm", "NoOfLeaveBinding", "FromDate", "ToDate", "Reason" }; }
        /// <summary>
        /// This adds nothing, so its rows use the same five fields as
        /// LeaveNotificationDetailsTemplate. The OD, COFF and LCEG New variants likewise inherit
        /// their base fields unchanged.
        /// </summary>
        private class LeaveNotificationDetailsNewTemplate : LeaveNotificationDetailsTemplate { }
        private class ODNotificationDetailsTemplate : ApprovalRow { protected override string[] Fields => new[] { "EmpNm", "AppFromDt", "AppTodt", "PlaceNm", "Reason" }; }
        private class ODNotificationDetailsNewTemplate : ODNotificationDetailsTemplate { }
        private class COFFNotificationDetailsTemplate : ApprovalRow { protected override string[] Fields => new[] { "Emp_Nm", "AppFromDt", "TotlOTHrs", "Reason" }; }
        private class COFFNotificationDetailsNewTemplate : COFFNotificationDetailsTemplate { }
        private class MissPunchNotificationDetailsTemplate : ApprovalRow { protected override string[] Fields => new[] { "Emp_Nm", "AttnDt", "Reason" }; }
        /// <summary>
        /// The fields are identical to the miss-punch rows. The two differ only as separate types.
        /// </summary>
        private class LCEGNotificationDetailsTemplate : ApprovalRow { protected override string[] Fields => new[] { "Emp_Nm", "AttnDt", "Reason" }; }
        private class LCEGNotificationDetailsNewTemplate : LCEGNotificationDetailsTemplate { }
    }
}
