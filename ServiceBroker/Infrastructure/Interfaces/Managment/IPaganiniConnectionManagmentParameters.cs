/*
 * Two settings: an int WaitBetweenAttemptsMinutes and a TimeSpan StopGraceTime.
 */
using System;

namespace ServiceBroker.Infrastructure.Interfaces.Managment
{
    public interface IPaganiniConnectionManagmentParameters
    {
        int WaitBetweenAttemptsMinutes { get; set; }

        TimeSpan StopGraceTime { get; set; }
    }
}
