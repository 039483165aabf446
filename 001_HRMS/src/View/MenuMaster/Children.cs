/*
 * Holds one sub-entry's icon, title, font size and target type, and tells bound views when its
 * background colour changes. Only bgcolor raises PropertyChanged, so later changes to the other
 * properties are not announced.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace HRMS.View.MenuMaster
{
    public class Children : INotifyPropertyChanged
    {
        public ImageSource Icon { get; set; }
        public string Title { get; set; }
        public Type TargetType { get; set; }
        public int TitleFontSize { get; set; }

        /// <summary>
        /// Backing store for bgcolor. Assigning it directly changes the colour without any
        /// notification.
        /// </summary>
        public Color _bgcolor { get; set; }
        public Color bgcolor
        {
            get
            {
                return _bgcolor;
            }
            set
            {
                // Equal values are skipped, so reassigning an unchanged colour raises no event.
                if (_bgcolor != value)
                {
                    _bgcolor = value;
                    OnPropertyChanged(nameof(bgcolor));
                }
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
