using System;
using LORRITOR.Zeus.Core.Model.Enums;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// An out-of-home period of a panel; open while Ended is null. Duration is in seconds.
    /// </summary>
    public interface IOutOfHomeRecord
    {
        int CpId { get; set; }

        int DeviceId { get; set; }

        DateTime Started { get; set; }

        DateTime StartedUtc { get; set; }

        DateTime? Ended { get; set; }

        DateTime? EndedUtc { get; set; }

        float? Duration { get; set; }

        OutOfHomeStatusTypes StatusId { get; set; }
    }
}
