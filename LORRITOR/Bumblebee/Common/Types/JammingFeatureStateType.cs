/*
 * Three jamming feature requests with implicit values 0, 1 and 2, so member order fixes the
 * numbers.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum JammingFeatureStateType
    {
        Consult,
        DisableJammingFeature,
        EnableJammingFeature
    }
}
