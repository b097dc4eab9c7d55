/*
 * Names three notification kinds, valued 0 to 2 by order.
 */
namespace WeR.Infrastructure.Enums.AdlEventModel
{
    public enum NotificationTypes
    {
        SMS,
        Email,
        Push
    }
}
