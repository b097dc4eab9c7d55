/*
 * One-member enum whose DefaultValue is zero, so default(CharValueOptions) yields it.
 */
namespace LORRITOR.Bumblebee.Common.Types.CharEnum
{
    public enum CharValueOptions
    {
        DefaultValue
    }
}
