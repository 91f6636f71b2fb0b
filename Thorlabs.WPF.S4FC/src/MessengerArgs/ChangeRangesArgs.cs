namespace Thorlabs.WPF.S4FC.MessengerArgs
{
    /// <summary>
    /// Messenger args for change the view ranges
    /// </summary>
    public class ChangeRangesArgs
    {
    }
}
