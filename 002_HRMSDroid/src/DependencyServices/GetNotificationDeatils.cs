/*
 * Hands shared code the notification details held in MainActivity's static GetNotificationDetails,
 * and is registered as the IGetNotificationDetail dependency.
 */
using HRMS.Droid.DependencyServices;
using HRMS.Interface;
using HRMS.ServiceClasses;
using Xamarin.Forms;

[assembly: Dependency(typeof(GetNotificationDeatils))]
namespace HRMS.Droid.DependencyServices
{
    public class GetNotificationDeatils:IGetNotificationDetail
    {
        public string GetAllNotificationDetail()
        {
            // An empty string is returned as null, so callers have one value that means there are
            // no details.
            if (!string.IsNullOrEmpty(MainActivity.GetNotificationDetails))
            {
                return MainActivity.GetNotificationDetails;
            }
            else
            {
                return null;
            }
        }
    }
}
