using HRMS.Interface;
using HRMS.Droid.DependencyServices;
using Android;
using Android.Hardware;
using Android.Provider;
using Java.Lang;
using Xamarin.Forms;
using Android.Util;

[assembly: Xamarin.Forms.Dependency(typeof(DeviceIdentifier))]
namespace HRMS.Droid.DependencyServices
{
    /// <summary>
    /// Default service declarations
    /// </summary>
    public class DeviceIdentifier : IDevice
    {
		/// <summary>
		/// To get device height
		/// </summary>
		/// <returns></returns>
		public int GetHeight()
        {
			var displaymetrics = Forms.Context.Resources.DisplayMetrics;
			return displaymetrics.HeightPixels;			
        }

		/// <summary>
		/// To get device identifier
		/// </summary>
		/// <returns></returns>
        public string GetIdentifier()
        {
		  	// ANDROID_ID is read twice, once for the log and once for the return value. On Android
		  	// 8.0 and later it differs per app signing key and user, and a factory reset changes
		  	// it.
		  	Android.Util.Log.Info("DeviceID Service", "Device ID: " + Settings.Secure.GetString(Forms.Context.ContentResolver, Settings.Secure.AndroidId));
		return Settings.Secure.GetString(Forms.Context.ContentResolver, Settings.Secure.AndroidId);		 
        }

		/// <summary>
		/// To get device width
		/// </summary>
		/// <returns></returns>
		public int GetWidth()
        {
			var displaymetrics = Forms.Context.Resources.DisplayMetrics;
			return displaymetrics.WidthPixels;
        }       
     }
}
