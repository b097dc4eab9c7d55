/*
 * Panel event carrying the location services status of a mobile application as a
 * LocationStatusTypes value.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_MOBILE_APPLICATION_LOCATION_SERVICES panel event.
    /// </summary>
    public interface IEHCP_MOBILE_APPLICATION_LOCATION_SERVICES : IEHCP_EVENT_MESSAGE
    {
        LocationStatusTypes LocationsServicesStatus { get; set; }
    }
}
