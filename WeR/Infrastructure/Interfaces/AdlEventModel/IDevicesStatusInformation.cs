using System.Collections.Generic;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The device records of a V3 devices status report, with the report's log type.
    /// </summary>
    public interface IDevicesStatusInformation : IList<IDeviceStatusInfoIt3>
    {
        EventLogType LogType { get; set; }
    }
}
