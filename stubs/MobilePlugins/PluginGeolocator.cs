// Stand-in for the Xam.Plugin.Geolocator package (the device's GPS fix), not served here.
// The fix is the position the host gives (GeolocatorImplementation.DevicePosition); with none given, GetPositionAsync
// waits out its timeout and answers null, as the plugin does when no fix comes.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position() { }
        public Position(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }

        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
        public double Speed { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    public class GeolocatorImplementation : IGeolocator
    {
        // Set by the host: where the device is.
        public static Position DevicePosition { get; set; }

        public double DesiredAccuracy { get; set; } = 100;

        public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            var fix = DevicePosition;
            if (fix == null)
            {
                if (timeout.HasValue) await Task.Delay(timeout.Value, token ?? CancellationToken.None);
                return null;
            }
            return new Position(fix.Latitude, fix.Longitude)
            {
                Altitude = fix.Altitude, Speed = fix.Speed, Accuracy = DesiredAccuracy, Timestamp = DateTimeOffset.Now
            };
        }
    }

    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GeolocatorImplementation();
    }
}
