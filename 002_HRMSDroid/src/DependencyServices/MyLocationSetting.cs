/*
 * Opens Android's system location-settings screen so the user can turn location on, and is
 * registered as the IMoveToLocationSetting dependency.
 */
using Android.Content;
using HRMS.Droid.DependencyServices;
using HRMS.Interface;
using Xamarin.Forms;

[assembly: Dependency(typeof(MyLocationSetting))]
namespace HRMS.Droid.DependencyServices
{
    public class MyLocationSetting : IMoveToLocationSetting
    {
        public MyLocationSetting() { }

        public void MoveToLocationSetting()
        {
            Intent intentSettings = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            Forms.Context.StartActivity(intentSettings);
        }
    }
}
