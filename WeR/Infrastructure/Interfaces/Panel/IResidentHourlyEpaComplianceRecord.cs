using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Whether a resident wore the activity tracker (EPA) in one hour.
    /// </summary>
    public interface IResidentHourlyEpaComplianceRecord
    {
        int Id { get; set; }

        int DeviceId { get; set; }

        DateTime DailyHour { get; set; }

        bool? Worn { get; set; }

        DateTime? AlertRaised { get; set; }

        DateTime CreatedUTC { get; set; }

        DateTime UpdatedUTC { get; set; }
    }
}
