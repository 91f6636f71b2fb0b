namespace Thorlabs.WPF.S4FC.MessengerArgs
{
    /// <summary>
    /// Messenger args for apply the copyed settings to specified driver
    /// </summary>
    public class ApplySettingsArgs
    {
    }
}
