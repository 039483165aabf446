using HRMS.Interface;
using Android.Content.PM;
using Xamarin.Forms;
using HRMS.Droid.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(GetAppVersion))]
namespace HRMS.Droid.DependencyServices
{
	/// <summary>
	/// To get application version
	/// </summary>
	public class GetAppVersion : IGetAppVersion
	{
		/// <summary>
		/// To get app version
		/// </summary>
		/// <returns></returns>
		public string GetMyAppVersion()
        {
            // Flags 0 request only basic package info, which includes VersionName.
            string strVersion = Forms.Context.PackageManager.GetPackageInfo(Forms.Context.PackageName,0).VersionName;

            // VersionName is null when the manifest sets none. Callers get an empty string
            // instead.
            if (strVersion == null)
            {
                return string.Empty;
            }
            return strVersion;
        }
	}
}
