using System;
using Xamarin.Forms;

namespace HRMS.CustomControl
{
    public enum ImageAlignment { Left, Right }

    /// <summary>An entry with an icon at its left or right (drawn by a platform renderer).</summary>
    public class ImageEntry : Entry
    {
        public static readonly BindableProperty LImageSourceProperty = BindableProperty.Create(nameof(LImageSource), typeof(string), typeof(ImageEntry), string.Empty);
        public static readonly BindableProperty RImageSourceProperty = BindableProperty.Create(nameof(RImageSource), typeof(string), typeof(ImageEntry), string.Empty);
        public static readonly BindableProperty ImageAlignmentProperty = BindableProperty.Create(nameof(ImageAlignment), typeof(ImageAlignment), typeof(ImageEntry), ImageAlignment.Left);
        public string LImageSource { get => (string)GetValue(LImageSourceProperty); set => SetValue(LImageSourceProperty, value); }
        public string RImageSource { get => (string)GetValue(RImageSourceProperty); set => SetValue(RImageSourceProperty, value); }
        public ImageAlignment ImageAlignment { get => (ImageAlignment)GetValue(ImageAlignmentProperty); set => SetValue(ImageAlignmentProperty, value); }

        /// <summary>Raised with this entry as sender whenever its text changes.</summary>
        public event EventHandler EntryTextChanged;
        /// <summary>Raised with this entry as sender when the user completes the entry.</summary>
        public event EventHandler EntryCompleted;

        public ImageEntry()
        {
            TextChanged += (s, e) => EntryTextChanged?.Invoke(this, e);
            Completed += (s, e) => EntryCompleted?.Invoke(this, e);
        }
    }

    public class CustomButton : Button { }
}
