namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// Decides whether an alert is kept from the event uploader.
    /// </summary>
    public interface IAlertMsgEventUploaderFilter
    {
        bool IsFiltered(IAlertMsg alertMsg);
    }
}
