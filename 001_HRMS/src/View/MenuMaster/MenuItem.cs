/*
 * Holds one menu entry's display data plus a collection of Children sub-entries. The bgcolor,
 * IconDown and vis setters raise PropertyChanged only when the value actually changes, while the
 * other properties and the chChildren reference do not notify.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;

namespace HRMS.View.MenuMaster
{
    public class MenuItem : INotifyPropertyChanged
    {
        private bool _vis;
       
        public string Id { get; set; }
        /// <summary>
        /// Backing store for bgcolor. Setting it directly skips the notification.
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
                if(_bgcolor != value)
                {
                    _bgcolor = value;
                    OnPropertyChanged(nameof(bgcolor));
                }
            }
        }
        public ImageSource Icon { get; set; }
        public String Title { get; set; }
        public string Tap { get; set; }
        public double IsSelected { get; set; }
        public Type TargetType { get; set; }
        public int TitleFontSize { get; set; }


        public string _IconDown { get; set; }
        /// <summary>
        /// Announces only a differing string, so assigning the same value twice raises one event.
        /// </summary>
        public string IconDown 
        {
            get 
            {
                return _IconDown; 
            }
            set
            {
                if(_IconDown != value)
                {
                    _IconDown = value;
                    OnPropertyChanged(nameof(IconDown));
                }
            }
        }
        public bool vis
        {
            get 
            { 
                return _vis; 
            }
            set
            {
                if(_vis != value)
                {
                    _vis = value;
                    OnPropertyChanged(nameof(vis));
                }
            }
        }
        


        /// <summary>
        /// The collection itself announces items being added or removed, but replacing the whole
        /// collection raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<Children> chChildren { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes nameof explicitly, so the CallerMemberName default is not relied on.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
