/*
 * Holds the port and description for one device row, raising PropertyChanged through
 * RaisePropertyChanged whenever either property is set so that bound views refresh.
 */
using System.ComponentModel;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Row model for one device in the connect window.
    /// </summary>
    public class ConnectModel : INotifyPropertyChanged
    {
        private string _port;
        public string Port
        {
            get { return _port; }
            set
            {
                // There is no equality check, so every assignment raises the notification, even
                // when the value is unchanged.
                _port = value;
                RaisePropertyChanged("Port");
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
