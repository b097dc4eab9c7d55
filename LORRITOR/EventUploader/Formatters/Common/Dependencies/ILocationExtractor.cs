/*
 * Looks up the details of one device from its logical type, device number and panel id.
 */
using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using WeR.Infrastructure.Interfaces.Panel;

namespace LORRITOR.EventUploader.Formatters.Common.Dependencies
{
    public interface ILocationExtractor
    {
        IDeviceDetails GetDeviceDetails(LogicalDeviceTypes deviceType, int deviceNumber, int panelId);
    }
}
