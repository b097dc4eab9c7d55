using System.Collections.Generic;

namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// Which of a panel's devices to read.
    /// </summary>
    public class AdlDevicesFilter
    {
        /// <summary> The device families to read. </summary>
        public List<int> DeviceFamilyTypes { get; set; }
    }
}
