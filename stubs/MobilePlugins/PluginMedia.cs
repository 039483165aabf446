// Stand-in for the Xam.Plugin.Media package (camera and photo library), not served here.
// The host's camera works only when the host names the picture it takes (MediaImplementation.CameraFile); else
// IsCameraAvailable and IsTakePhotoSupported are false and TakePhotoAsync gives null (as a cancelled shot does).
// Picking works only when the host names a photo file (MediaImplementation.PhotoLibraryFile).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public enum CameraDevice { Rear, Front }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public DateTime Timestamp { get; set; }
        public double Speed { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public CameraDevice DefaultCamera { get; set; }
        public bool SaveMetaData { get; set; } = true;
        public bool SaveToAlbum { get; set; }
        public Location Location { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
    }

    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path) { Path = path; }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        public void Dispose() { }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public class MediaImplementation : IMedia
    {
        // The photo the library "holds" for a pick; null: the library offers nothing.
        public static string PhotoLibraryFile { get; set; }

        // The picture the camera "takes"; null: the host has no camera.
        public static string CameraFile { get; set; }

        public Task<bool> Initialize() => Task.FromResult(true);
        public bool IsCameraAvailable => CameraFile != null;
        public bool IsTakePhotoSupported => CameraFile != null;
        public bool IsPickPhotoSupported => PhotoLibraryFile != null;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) =>
            Task.FromResult(CameraFile != null && File.Exists(CameraFile) ? new MediaFile(CameraFile) : null);

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) =>
            Task.FromResult(PhotoLibraryFile != null && File.Exists(PhotoLibraryFile) ? new MediaFile(PhotoLibraryFile) : null);
    }

    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }
}
