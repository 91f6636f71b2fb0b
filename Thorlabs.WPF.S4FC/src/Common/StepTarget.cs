namespace Thorlabs.WPF.S4FC.Common
{
    /// <summary>
    /// The kind of a sequence step: set laser output, set temperature, or wait. LDOutput is the
    /// second name of LaserOutput.
    /// </summary>
    public enum StepTarget
    {
        LaserOutput = 0,
        Temperature = 1,
        Wait = 2,
        LDOutput = LaserOutput
    }
}
