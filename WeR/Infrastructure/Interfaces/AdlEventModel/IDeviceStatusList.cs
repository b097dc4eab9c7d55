using System.Collections.Generic;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The device records of a devices status report, with the report's log type.
    /// </summary>
    public interface IDeviceStatusList : IList<IDeviceStatusLog>
    {
        EventLogType LogType { get; set; }

        /// <summary> Fills the list from the report's text. </summary>
        void FromMessage(string msg);
    }
}
