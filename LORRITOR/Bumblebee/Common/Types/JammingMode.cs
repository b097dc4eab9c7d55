/*
 * Selects radio or GSM jamming; no member has the value 0.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum JammingMode 
    {
        Radio = 0x01,
        GSM = 0x02
    }
}
