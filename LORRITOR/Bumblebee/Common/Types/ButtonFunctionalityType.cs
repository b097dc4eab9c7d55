/*
 * Maps button functions to two-character codes through StringValue. The first digit is the button
 * number, and the second is the mode: 1 to 3 for the partial modes, 4 for perimeter and 5 for
 * annex. The code 99 means not in use.
 */
using LORRITOR.Bumblebee.Common.Types.StringEnum;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ButtonFunctionalityType
    {
        /// <summary>
        /// The numeric values are implicit, running 0 to 10, so the two-character codes come only
        /// from the StringValue text.
        /// </summary>
        [EnumMember, StringValue("11")]
        Button1Partial1,

		[EnumMember, StringValue("12")]
        Button1Partial2,

		[EnumMember, StringValue("13")]
        Button1Partail3,

		[EnumMember, StringValue("14")]
        Button1Perimetral,

		[EnumMember, StringValue("15")]
        Button1Annex,


		[EnumMember, StringValue("21")]
        Button2Partial1,

		[EnumMember, StringValue("22")]
        Button2Partial2,

		[EnumMember, StringValue("23")]
        Button2Partial3,

		[EnumMember, StringValue("24")]
        Button2Perimetral,

		[EnumMember, StringValue("25")]
        Button2Annex,

        [EnumMember, StringValue("99")]
        NotInUse
    }
}
