using HRMS.Interface;
using HRMS.Droid.DependencyServices;
using Android.Content;
using Android.App;

[assembly: Xamarin.Forms.Dependency(typeof(CloseApp))]
namespace HRMS.Droid.DependencyServices
{
	/// <summary>
	/// Class for close app
	/// </summary>
	public class CloseApp:ICloseApp
	{
		/// <summary>
		/// To close the app
		/// </summary>
		void ICloseApp.CloseApp()
		{
			var intent = new Intent(Intent.ActionMain);
			intent.AddCategory(Intent.CategoryHome);
			// Starting an activity from the application context rather than an activity requires
			// NewTask. Without it Android throws.
			intent.AddFlags(ActivityFlags.NewTask);
		
			Android.App.Application.Context.ApplicationContext.StartActivity(intent);
		}
	}
}
