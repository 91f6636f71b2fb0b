namespace Thorlabs.WPF.S4FC.Common
{
    /// <summary>
    /// How a laser output step moves to its target: at a rate per second, over a time, or at once.
    /// </summary>
    public enum RampMode
    {
        LaserOutput = 0,
        Time = 1,
        Immediately = 2,
    }
}
