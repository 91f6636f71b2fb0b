namespace Thorlabs.WPF.S4FC.MessengerArgs
{
    /// <summary>
    /// Messenger args for start or stop the platform sequence
    /// </summary>
    public class PlatformSequenceArgs
    {
        /// <summary>
        /// True: Start sequence.
        /// False: Stop sequence.
        /// </summary>
        public bool IsStart { get; set; }
    }
}
