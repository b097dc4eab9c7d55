/*
 * Off is 0 and On is 1, the reverse of OnOffType.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum OffOnType
    {
        Off = 0x00,
        On = 0x01
    }
}
