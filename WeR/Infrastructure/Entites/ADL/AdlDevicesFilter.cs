using System.Collections.Generic;

namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// Selects a panel's devices by family (DeviceFamilyTypes values).
    /// </summary>
    public class AdlDevicesFilter
    {
        public List<int> DeviceFamilyTypes { get; set; }
    }
}
