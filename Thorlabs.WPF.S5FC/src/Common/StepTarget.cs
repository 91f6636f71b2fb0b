/*
 * Kind of sequence step: a current or temperature setting, or a wait.
 */
namespace Thorlabs.WPF.S5FC.Common
{
    public enum StepTarget
    {
        Current,
        Temperature,
        Wait
    }


}
