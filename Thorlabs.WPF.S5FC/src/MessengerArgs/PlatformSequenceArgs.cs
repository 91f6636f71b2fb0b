/*
 * Carries one settable flag, IsStart, telling receivers whether a sequence starts.
 */
using System;

namespace Thorlabs.WPF.S5FC.MessengerArgs
{
    public class PlatformSequenceArgs
    {
        public Boolean IsStart { get; set; }
    }
}
