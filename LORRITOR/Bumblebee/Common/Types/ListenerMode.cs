/*
 * Listener modes whose implicit values, 0 to 2, are set by member order.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ListenerMode
    {
        POSESOOrder,
        SignalSend,
        PeriodicTest
    }
}
