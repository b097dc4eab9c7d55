/*
 * Geographic position attached to a notification, with its horizontal accuracy, as floats.
 */
namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface INotificationLocation
    {
        float Longitude { get; set; }

        float Latitude { get; set; }

        float HorizontalAccuracy { get; set; }
    }
}
