/*
 * A plain implementation of IOutOfHomeRecord with settable properties and no logic.
 */
using System;
using LORRITOR.Zeus.Core.Model.Enums;

namespace WeR.Infrastructure.Interfaces.Panel
{
    public class PanelOutOfHomeRecord : IOutOfHomeRecord
    {
        public int CpId { get; set; }

        public int DeviceId { get; set; }

        public DateTime Started { get; set; }

        public DateTime StartedUtc { get; set; }

        public DateTime? Ended { get; set; }

        public DateTime? EndedUtc { get; set; }

        /// <summary>
        /// Nothing here ties Duration to Started or Ended, or checks that an end comes after a
        /// start; each value is stored as given.
        /// </summary>
        public float? Duration { get; set; }

        public OutOfHomeStatusTypes StatusId { get; set; }
    }
}
