/*
 * Members take implicit values by their order, UNKNOWN being 0 and XTSecure 40, so inserting or
 * reordering a member changes the number of every later one.
 */
namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The type of the device an event comes from.
    /// </summary>
    public enum DEVICE_TYPE
    {
        /// <summary>
        /// UNKNOWN is also the value of an unset DEVICE_TYPE field, and GetDeviceFamily treats it
        /// as a regular device.
        /// </summary>
        UNKNOWN,
        Blackville,
        CP,
        Cell,
        Convert,
        DC_SENSOR,
        DEVICE_TYPE_CONNECTIVITY,
        DEVICE_TYPE_PANEL,
        EP,
        EPA,
        EngagerPendant,
        EngagerStatic,
        FLOOD_SENSOR,
        Finex,
        Fire,
        Fob,
        GAS,
        GATEWAY,
        IPD,
        IonGps,
        LogicOnly,
        MDsenseFall,
        MGLS,
        MOTION_SENSOR_E,
        Mobile,
        NEED_V3_TO_IDENTIFY_DEVICE_TYPE,
        OUTDOOR_SIREN,
        PIR_SENSOR_E,
        Panic,
        Red,
        SIREN_INDOOR,
        SK2,
        Sm,
        VOICE_PANIC_BUTTON_EPP_N,
        VPD,
        Voice,
        Vr,
        Winmate,
        XTBasic,
        XTCell,
        XTSecure
    }
}
