/*
 * Starts and stops location tracking by handing off to LocationGPSService, catching any exception
 * so none reaches the shared code that calls it.
 */
using System;
using HRMS.Interface;
using HRMS.Droid.Service;
using HRMS.Droid.DependencyServices;
using Android.Util;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(GeoFencingService))]
namespace HRMS.Droid.DependencyServices
{
    /// <summary>
    /// Geo Fencing Service
    /// </summary>
    public class GeoFencingService : IGeoFencingService
    {
        /// <summary>
        /// To start Geo Fencing Service
        /// </summary>
        public void StartGeoFenceService()
        {
            try

            {
            
               // A new LocationGPSService is created on each call; no instance is kept between
               // start and stop.
               var lgs = new LocationGPSService();
                lgs.StartLocationService();
               
            }
            catch (Exception ex)
            {
                string exeMsg = ex.Message;
            }

        }


        /// <summary>
        /// To stop Geo Fencing Service
        /// </summary>
        public void StopGeoFencingService()
        {
            try
            {
                // Stopping goes through its own fresh instance, not the one created in
                // StartGeoFenceService.
                var lgs = new LocationGPSService();
                lgs.StopLocationService();
            }
            catch (Exception ex)
            {

                string exeMsg = ex.Message;
            }
        }
    }

}
