// Stand-in for the FFImageLoading packages (Xamarin.FFImageLoading, .Forms, .Transformations), not served here.
// CachedImage is a plain Xamarin.Forms Image; the transformations keep their values (nothing is drawn headless).
// XAML names them as clr-namespace:...;assembly=FFImageLoading.Forms / .Transformations: the XmlnsDefinition lines map those here.
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:FFImageLoading.Forms;assembly=FFImageLoading.Forms", "FFImageLoading.Forms")]
[assembly: XmlnsDefinition("clr-namespace:FFImageLoading.Transformations;assembly=FFImageLoading.Transformations", "FFImageLoading.Transformations")]

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        // No image cache is kept by the stand-in, so there is nothing to drop.
        public Task InvalidateCacheAsync(Cache.CacheType cacheType) => Task.CompletedTask;
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : Work.ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
        public string Key => "CircleTransformation,borderSize=" + BorderSize + ",borderHexColor=" + BorderHexColor;
    }

    public class RoundedTransformation : Work.ITransformation
    {
        public RoundedTransformation(double radius, double cropWidthRatio, double cropHeightRatio, double borderSize)
        {
            Radius = radius; CropWidthRatio = cropWidthRatio; CropHeightRatio = cropHeightRatio; BorderSize = borderSize;
        }

        public double Radius { get; set; }
        public double CropWidthRatio { get; set; }
        public double CropHeightRatio { get; set; }
        public double BorderSize { get; set; }
        public string Key => "RoundedTransformation,radius=" + Radius + ",cropWidthRatio=" + CropWidthRatio + ",cropHeightRatio=" + CropHeightRatio + ",borderSize=" + BorderSize;
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>
        /// Unlike the package, this stub never shows LoadingPlaceholder or ErrorPlaceholder and
        /// does no downsampling. The package shows the first while the image loads and the second
        /// when loading fails, and it decodes the image down to DownsampleWidth, DownsampleHeight
        /// or the view's size.
        /// </summary>
        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty ErrorPlaceholderProperty = BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty DownsampleWidthProperty = BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty DownsampleHeightProperty = BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(nameof(Transformations), typeof(List<Work.ITransformation>), typeof(CachedImage),
            defaultValueCreator: b => new List<Work.ITransformation>());

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        public double DownsampleWidth
        {
            get => (double)GetValue(DownsampleWidthProperty);
            set => SetValue(DownsampleWidthProperty, value);
        }

        public double DownsampleHeight
        {
            get => (double)GetValue(DownsampleHeightProperty);
            set => SetValue(DownsampleHeightProperty, value);
        }

        public List<Work.ITransformation> Transformations
        {
            get => (List<Work.ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }
}

// Namespaces the app only names in using lines.
namespace FFImageLoading.Config { class NamespaceOnly { } }
namespace FFImageLoading.Extensions { class NamespaceOnly { } }
namespace FFImageLoading.Helpers.Gif { class NamespaceOnly { } }
namespace FFImageLoading.Transform { class NamespaceOnly { } }
