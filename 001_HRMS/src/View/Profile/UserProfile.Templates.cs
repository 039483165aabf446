using HRMS.Controls;

namespace HRMS.View.Profile
{
    // The row templates UserProfile.2 names (personal, leave, leave balance, asset): plain rows.
    public partial class UserProfile
    {
        private class lj { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => PlainRow.Create("Title", "Value"); }
        private class lk { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => PlainRow.Create("LeaveType", "LeaveBalance"); }
        private class ll { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => PlainRow.Create("LeaveType", "LeaveBalance"); }
        // The asset row is UserProfile.7's.
        private class lm { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => root.LoadDataTemplate(); }
    }
}
