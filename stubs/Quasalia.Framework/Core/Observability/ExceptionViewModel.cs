// Stand-in for the maker's application framework (Quasalia.Framework): an error to show in a popup,
// with a close command and a link to mail support.
using System;
using System.Diagnostics;

namespace Quasalia.Framework.Core.Observability
{
    public class ExceptionViewModel : ViewModelBase
    {
        public static string DefaultSupportEmailUri { get; set; }

        public ExceptionViewModel(Exception exception) : this("An error occurred", exception)
        {
        }

        public ExceptionViewModel(string message, Exception exception)
        {
            Message = message;
            Details = exception != null ? exception.Message : null;
            SupportEmailUri = DefaultSupportEmailUri;
            IsOpen = true;
            CloseCommand = new ActionCommand(() => IsOpen = false);
            SupportCommand = new ActionCommand(OpenSupportEmail, () => !string.IsNullOrEmpty(SupportEmailUri));
        }

        private void OpenSupportEmail()
        {
            try
            {
                Process.Start(SupportEmailUri);
            }
            catch
            {
                // No mail client: the address stays shown in the popup.
            }
        }

        public string Message { get; private set; }
        public string Details { get; private set; }
        public string SupportEmailUri { get; private set; }
        public ActionCommand CloseCommand { get; private set; }
        public ActionCommand SupportCommand { get; private set; }

        public bool IsOpen
        {
            get { return GetDynamicValue<bool>(); }
            set { SetDynamicValue(value); }
        }
    }
}
