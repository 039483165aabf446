/*
 * Reports to shared Xamarin.Forms code whether Android's GPS location provider is switched on, and
 * is registered so DependencyService can resolve it for IGPSConnectivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using HRMS.Droid.DependencyServices;
using HRMS.Interface;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;

[assembly: Dependency(typeof(GPSConnectivity))]
namespace HRMS.Droid.DependencyServices
{
    public class GPSConnectivity : IGPSConnectivity
    {
        bool isGPSOn;

        public bool CheckGPSConnection()
        {
			try
			{
                LocationManager lm = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
                isGPSOn = lm.IsProviderEnabled(LocationManager.GpsProvider);
            }
            catch (Exception ex)
			{
                // Any failure while getting the location service or querying the provider counts
                // as GPS off, so callers get false rather than an exception.
                isGPSOn = false;
                string errorMessage = ex.Message;
			}
            return isGPSOn;
        }
	}
}
