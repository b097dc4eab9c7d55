/*
 * Holds one production-information event as a plain data record. It inherits the common message
 * members from EHCP_EVENT_MESSAGE and adds eight properties, each with a private field whose
 * getter and setter store and return the value unchanged. No property checks, converts or ties its
 * value to another, so callers may set them in any order.
 */
using PostSharp.Aspects;
using System;
using System.Data.SqlClient;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums.AdlEventModel;
namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Runtime serialization also needs the base class to be serializable, and every field here
    /// must stay a serializable type.
    /// </summary>
    [Serializable]
    public class EHCP_EVENT_PRODUCTION_INFORMATION : EHCP_EVENT_MESSAGE, IEHCP_EVENT_PRODUCTION_INFORMATION
    {
        private string serialNumber;
        public string SerialNumber
        {
            get
            {
				return serialNumber;
            }
            set
            {
				serialNumber = value;
            }
        }

        /// <summary>
        /// The revision is an int here, while BomRevision below is a string, so only the latter
        /// keeps non-numeric text.
        /// </summary>
        private int pcbRevision;
        public int PcbRevision
        {
            get
            {
				return pcbRevision;
            }
            set
            {
				pcbRevision = value;
            }
        }

        private string bomRevision;
        public string BomRevision
        {
            get
            {
				return bomRevision;
            }
            set
            {
				bomRevision = value;
            }
        }

        private int productionLine;
        public int ProductionLine
        {
            get
            {
				return productionLine;
            }
            set
            {
				productionLine = value;
            }
        }

        /// <summary>
        /// Week and year are separate ints with no range check, so week 0 or 60 is kept as given.
        /// </summary>
        private int productionWeek;
        public int ProductionWeek
        {
            get
            {
				return productionWeek;
            }
            set
            {
				productionWeek = value;
            }
        }

        private int productionYear;
        public int ProductionYear
        {
            get
            {
				return productionYear;
            }
            set
            {
				productionYear = value;
            }
        }

        private int radioFrequency;
        public int RadioFrequency
        {
            get
            {
				return radioFrequency;
            }
            set
            {
				radioFrequency = value;
            }
        }

        private SupportIndicators supportIndication;
        public SupportIndicators SupportIndication
        {
            get
            {
				return supportIndication;
            }
            set
            {
				supportIndication = value;
            }
        }
    }
}
