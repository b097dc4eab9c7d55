using System;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A period in which a panel's data was lost; open while Ended is null. Duration is in seconds.
    /// </summary>
    public interface IDataLostPeriod
    {
        int Id { get; set; }

        int PanelId { get; set; }

        DateTime Started { get; set; }

        DateTime StartedUtc { get; set; }

        DateTime? Ended { get; set; }

        DateTime? EndedUtc { get; set; }

        float Duration { get; set; }

        DataLostPeriodTypes RowType { get; set; }
    }
}
