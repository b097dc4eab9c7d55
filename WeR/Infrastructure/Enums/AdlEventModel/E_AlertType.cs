namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The type of a stored alert, as the alert state handlers close them.
    /// </summary>
    public enum E_AlertType
    {
        EHS_MOBILE_APPLICATION_LOCATION_SERVICES_OFF,
        EHS_MOBILE_BLE_OFF,
        EHS_PAIRED_DEVICE_BATTERY_OK,
        EHS_PAIRED_DEVICE_COMMUNICATION_OK
    }
}
