/*
 * Smart plug problem codes 1 to 5 as plain integers; 0 has no member.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum SmartPlugTechnicalProblemType
    {
        VoltageOverload= 1,
        VoltageUnderload = 2,
        CurrentOverload = 3,
        TemperatureOverMaximum = 4,
        SurgeProtectionBlown = 5
    }
}
