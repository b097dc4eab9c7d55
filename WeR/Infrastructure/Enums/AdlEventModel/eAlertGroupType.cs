/*
 * Declares no members, so any value is a bare number, defaulting to 0.
 */
namespace WeR.Infrastructure.Enums.AdlEventModel
{
    public enum eAlertGroupType
    {
    }
}
