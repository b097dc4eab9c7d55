namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// An extension the parser tells about each new event; it acts on the events it runs for.
    /// </summary>
    public interface IAdlEventHandlingNotifyExt
    {
        bool ShouldRun(IAlertMsg message);

        void Notify(IAlertMsg message);
    }
}
