using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel.Extentions
{
    /// <summary>
    /// Decides the state of a real-time alert of the events it runs for, closing stored events
    /// where the new one ends them.
    /// </summary>
    public interface IAlertStateHandler
    {
        bool ShouldRun(IAlertMsg message);

        AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId);
    }
}
