/*
 * Reports whether Android currently has an active network that is connected or still connecting.
 */
using HRMS.Droid.DependencyServices;
using HRMS.Interface;

using Xamarin.Forms;
namespace HRMS.Droid.DependencyServices
{
    public class InternetConnectivity : IInternetConnectivity
    {
        public bool IsInternetConnected()
        {
            var activeConnection = ((Android.Net.ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.App.Application.ConnectivityService)).ActiveNetworkInfo;
            // ActiveNetworkInfo is null when no network is active, which reads as offline; a
            // network still connecting already counts as online here.
            return (activeConnection != null) && activeConnection.IsConnectedOrConnecting;
        }
    }
}
