using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HRMS.ServiceClasses;
using Xamarin.Forms;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Team
{
    /// <summary>
    /// Month view of one team member's leave or on-duty days (TeamCalendar). The member, endpoint
    /// and kind come from CallOnMemberChange; days with an application take the leave or OD colour.
    /// </summary>
    public class LeaveODCalendar : Attendance.Calendar
    {
        string empCd, url, type;

        /// <summary>Shows empCd's days of kind type ("Leave" or "OD"), read from url.</summary>
        public async Task CallOnMemberChange(string empCd, string url, string type)
        {
            this.empCd = empCd; this.url = url; this.type = type;
            await Reload();
        }

        protected override async Task<List<LstAttendanceDtlDA>> LoadMonth(DateTime first)
        {
            if (string.IsNullOrEmpty(url)) return null;
            var result = await GetResponseFromWebService.GetResponse<RootObjectLeaveODCal>(url + "EmpCd=" + empCd + "&Month=" + first.Month + "&Year=" + first.Year + "&Type=" + type);
            return result != null && result.Flag ? result.lstAttendanceDtl : null;
        }

        protected override Color ColorOf(LstAttendanceDtlDA day)
        {
            if (day.EmpLeaveList != null && day.EmpLeaveList.Count > 0)
                return Color.FromHex(type == "OD" ? "#556B2F" : "#FF5F31");
            return RemarkColor(day.Remark);
        }
    }
}
