using System.Collections.Generic;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.ServiceClasses
{
    // Responses of UserPersonalInfoURL (profile page): the two shapes its two callers read.
    public class RootobjectPersonalInfo
    {
        public bool Flag { get; set; }
        public string Message { get; set; }
        public string TxtEmpCode { get; set; }
        public string TxtFullName { get; set; }
        public string TxtDesignation { get; set; }
        public string Photo { get; set; }
        public List<PersonalTabData> SbEmployeePersonalInfo { get; set; }
        public List<RootObjectUserLeave> SbEmpLeaveBalance { get; set; }
    }

    public class RootobjectPersonalInfos : RootobjectPersonalInfo { }

    /// <summary>One leave balance of the profile's leave tab.</summary>
    public class RootObjectUserLeave
    {
        public string LeaveType { get; set; }
        public string LeaveBalance { get; set; }
    }
}
