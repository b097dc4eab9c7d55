/*
 * Panel event carrying the BLE services status of a mobile device as a BluetoothStatusTypes value.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_MOBILE_BLE_STATUS_RESULT panel event.
    /// </summary>
    public interface IEHCP_MOBILE_BLE_STATUS_RESULT : IEHCP_EVENT_MESSAGE
    {
        BluetoothStatusTypes BleServicesStatus { get; set; }
    }
}
