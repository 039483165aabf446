// Stand-in for the Stormlion.ImageCropper package (take or pick a photo, then crop it), not served here.
// Show asks the media stand-in for a photo (camera first, then library) and hands its file to Success; with no
// image tools here the picture is passed on uncropped.
using System;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace Stormlion.ImageCropper
{
    public class ImageCropper
    {
        public enum CropShapeType { Rectangle, Oval }

        public CropShapeType CropShape { get; set; } = CropShapeType.Rectangle;
        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }
        public Action<string> Success { get; set; }

        public async void Show(Page page)
        {
            MediaFile file = null;
            await CrossMedia.Current.Initialize();
            if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
                file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions());
            if (file == null && CrossMedia.Current.IsPickPhotoSupported)
                file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null) Success?.Invoke(file.Path);
        }
    }
}
