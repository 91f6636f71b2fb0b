/*
 * Step interval choices; each value is its length in milliseconds.
 */
namespace Thorlabs.WPF.S4FC.Common
{
    public enum Interval
    {
        Interval200ms = 200,
        Interval500ms = 500,
        Interval1s = 1000
    }
}
