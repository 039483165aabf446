/*
 * Supplies the row templates for the profile lists. Three of the four call PlainRow.Create with
 * two field names. The asset template defers to its owning UserProfile.
 */
using HRMS.Controls;

namespace HRMS.View.Profile
{
    // The row templates UserProfile.Layout names (personal, leave, leave balance, asset): plain rows.
    public partial class UserProfile
    {
        /// <summary>
        /// Passes the Title and Value field names. root and parentValues are not read here.
        /// </summary>
        private class PersonalRowTemplate { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => PlainRow.Create("Title", "Value"); }
        private class LeaveRowTemplate { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => PlainRow.Create("LeaveType", "LeaveBalance"); }
        /// <summary>
        /// Makes the same PlainRow.Create call as LeaveRowTemplate.
        /// </summary>
        private class LeaveNewRowTemplate { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => PlainRow.Create("LeaveType", "LeaveBalance"); }
        // The asset row is UserProfile.AssetRow's.
        private class AssetRowTemplate { public UserProfile root; public object[] parentValues; public object LoadDataTemplate() => root.LoadDataTemplate(); }
    }
}
