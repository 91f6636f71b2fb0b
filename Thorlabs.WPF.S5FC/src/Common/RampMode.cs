/*
 * Ramp modes with explicit integer values 0, 1 and 2.
 */
namespace Thorlabs.WPF.S5FC.Common
{
    public enum RampMode
    {
        Rate = 0,
        Time = 1,
        Immediately = 2,
    }
}
