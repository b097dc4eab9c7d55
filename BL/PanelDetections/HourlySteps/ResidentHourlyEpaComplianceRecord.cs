/*
 * Plain data holder implementing IResidentHourlyEpaComplianceRecord; it has only settable
 * auto-properties and no logic, so callers set and read every value.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.HourlySteps
{
	public class ResidentHourlyEpaComplianceRecord : IResidentHourlyEpaComplianceRecord
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public DateTime DailyHour { get; set; }
        /// <summary>
        /// Nullable, so null is a third state distinct from true and false.
        /// </summary>
        public bool? Worn { get; set; }
        public DateTime? AlertRaised { get; set; }
        public DateTime CreatedUTC { get; set; }
        public DateTime UpdatedUTC { get; set; }

    }
}
