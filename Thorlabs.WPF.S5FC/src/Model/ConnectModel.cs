/*
 * Holds the port, description and serial number shown for one connectable device, and raises
 * PropertyChanged on each property set so bound views refresh; Id is a plain field and raises
 * nothing.
 */
using System.ComponentModel;

namespace Thorlabs.WPF.S5FC.Model
{
    public class ConnectModel : INotifyPropertyChanged
    {
        public string Id;
        private string _port;
        public string Port
        {
            get { return _port; }
            set
            {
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

        private string _serialNo;
        public string SerialNo
        {
            get { return _serialNo; }
            set
            {
                _serialNo = value;
                RaisePropertyChanged("SerialNo");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only when a handler is attached; the setters call it even when the new value
        /// equals the old one.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
