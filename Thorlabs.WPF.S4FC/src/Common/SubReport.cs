namespace Thorlabs.WPF.S4FC.Common
{
    /// <summary>
    /// Ids of the feature reports read by id.
    /// </summary>
    public enum SubReport : byte
    {
        System_Calibration_Specs = 38
    }
}
