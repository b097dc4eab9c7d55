/*
 * Init sets the interval in milliseconds and starts the timer that raises Elapsed only when
 * autoStart is true.
 */
using System.Timers;

namespace WeR.Infrastructure.TimerUtils
{
    /// <summary>
    /// A repeating timer.
    /// </summary>
    public interface ITimerComponent
    {
        event ElapsedEventHandler Elapsed;

        void Init(int intervalMilliseconds, bool autoStart);
    }
}
