// Stand-in for the Xam.Plugin.Connectivity package (network state), not served here.
// IsConnected is what the host says (on unless it sets it off).
namespace Plugin.Connectivity
{
    public class ConnectivityImplementation
    {
        public static bool DeviceConnected { get; set; } = true;

        public bool IsConnected => DeviceConnected;
    }

    public static class CrossConnectivity
    {
        public static ConnectivityImplementation Current { get; } = new ConnectivityImplementation();
    }
}
