using System.Threading.Tasks;

namespace HRMS.Interface
{
    // Contracts the app asks DependencyService for. The Android head (002_HRMSDroid/src/DependencyServices)
    // implements them; a host registers its own implementations.
    public interface IDevice
    {
        string GetIdentifier();
        int GetHeight();
        int GetWidth();
    }

    public interface IGetAppVersion
    {
        string GetMyAppVersion();
    }

    public interface IGetTokenID
    {
        Task GetTokenID();
    }

    public interface IGPSConnectivity
    {
        bool CheckGPSConnection();
        // Only the iOS path calls it; the Android service does not implement it.
        Plugin.Geolocator.Abstractions.Position GetCurrentPossition();
    }

    public interface IInternetConnectivity
    {
        bool IsInternetConnected();
    }

    public interface INotification
    {
        void ShowNotification(bool IsAdd);
    }

    public interface IMoveToLocationSetting
    {
        void MoveToLocationSetting();
    }

    public interface IGeoFencingService
    {
        void StartGeoFenceService();
        void StopGeoFencingService();
    }

    public interface IGetImageBytes
    {
        Task<byte[]> GetImageByte(string Imagelink);
    }

    public interface ICloseApp
    {
        void CloseApp();
    }

    public interface IGetLocPermission
    {
        bool Has(PermissionObject permission);
        void RequestPermissionsReason(PermissionObject permission);
    }

    public interface ISaveException
    {
        Task SaveTextAsync(string filename, string text);
    }

    // Picks a document (the Android head has only its FilePickerActivity for PDFs); null when cancelled.
    public interface IFilePicker
    {
        Task<FileData> PickFile();
    }

    public class FileData
    {
        public string FileName { get; set; }
        public byte[] DataArray { get; set; }
    }

    // A permission request: the platform side completes Result with the user's answer.
    public class PermissionObject
    {
        public string[] Permissions { get; set; }
        public string PermissionToTest { get; set; }
        public string Reason { get; set; }
        public bool AsPopup { get; set; }
        public TaskCompletionSource<bool> Result { get; set; } = new TaskCompletionSource<bool>();
    }
}
