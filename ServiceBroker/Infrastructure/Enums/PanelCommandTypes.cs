/*
 * Lists panel command kinds; only one exists, valued 1.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum PanelCommandTypes
    {
        ModifyPanelTimeZoneDataCommand = 1
    }
}
