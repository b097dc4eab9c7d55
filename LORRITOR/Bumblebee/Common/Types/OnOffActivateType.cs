/*
 * Activate, On and Off are 0, 1 and 2, so Activate is the default value.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum OnOffActivateType
    {
        Activate = 0x00,
        On = 0x01,
        Off = 0x02
    }
}
