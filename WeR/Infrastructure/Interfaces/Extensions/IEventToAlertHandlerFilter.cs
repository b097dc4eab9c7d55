using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Extensions
{
    /// <summary>
    /// Drops alerts before they reach the real-time alert handler.
    /// </summary>
    public interface IEventToAlertHandlerFilter
    {
        bool IsNeedToFilter(IAlertMsg alertMsg);
    }
}
