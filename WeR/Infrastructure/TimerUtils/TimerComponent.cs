/*
 * Wraps a System.Timers.Timer with AutoReset on, so Elapsed fires every interval; handlers attach
 * straight to the timer's own event.
 */
using System.Timers;

namespace WeR.Infrastructure.TimerUtils
{
    /// <summary>
    /// A repeating System.Timers.Timer.
    /// </summary>
    public class TimerComponent : ITimerComponent
    {
        private readonly System.Timers.Timer _timer = new System.Timers.Timer { AutoReset = true };

        public event ElapsedEventHandler Elapsed
        {
            add => _timer.Elapsed += value;
            remove => _timer.Elapsed -= value;
        }

        public void Init(int intervalMilliseconds, bool autoStart)
        {
            _timer.Interval = intervalMilliseconds;
            // With autoStart false the timer stays stopped. An interval of zero or less makes the
            // Interval setter throw.
            _timer.Enabled = autoStart;
        }
    }
}
