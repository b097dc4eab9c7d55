/*
 * One-member enum whose DefaultValue is zero, so default(StringValueOptions) yields it.
 */
namespace LORRITOR.Bumblebee.Common.Types.StringEnum
{
    public enum StringValueOptions
    {
        DefaultValue
    }
}
