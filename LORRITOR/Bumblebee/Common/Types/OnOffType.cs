/*
 * On is 0 and Off is 1, the opposite of OffOnType, so a cast between the two flips the meaning.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
	public enum OnOffType
	{
		On = 0x00,
		Off = 0x01
	}
}
