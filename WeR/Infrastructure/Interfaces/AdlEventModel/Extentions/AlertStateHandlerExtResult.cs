using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel.Extentions
{
    /// <summary>
    /// What an alert state handler decided: the alert's state, and whether its severity text is
    /// cleared.
    /// </summary>
    public class AlertStateHandlerExtResult
    {
        public EventState EventState { get; private set; }

        public bool ResetSeverityString { get; set; }

        public static AlertStateHandlerExtResult GetNewInstace(EventState eventState)
        {
            return new AlertStateHandlerExtResult { EventState = eventState };
        }
    }
}
