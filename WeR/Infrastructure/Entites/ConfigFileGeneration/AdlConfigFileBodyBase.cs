/*
 * Builds a configuration file's text by joining the lines of every entity it holds in a fixed
 * section order. The constructor creates the panel settings entry and an empty collection for each
 * common section, so none of these properties is ever null, and callers only fill the collections.
 * GetEntities yields the common sections in order, and derived bodies append their own sections
 * after them. Serialize puts no separator between lines because each entity's line already ends
 * with LineEnd.
 */
using System.Collections.Generic;
using System.Linq;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The text of a configuration file: one line per entity, section after section (panel
    /// settings, mobile operators, dialer destinations, dialing plan, safety and SOS devices,
    /// security zones, then the sections of the file's kind).
    /// </summary>
    public abstract class AdlConfigFileBodyBase
    {
        protected AdlConfigFileBodyBase()
        {
            PanelSettings = new AdlConfigFilePanelSettings();
            MobileOperators = new AdlConfigFileCollection<AdlConfigFileMobileOperator>();
            DialingDestinations = new AdlConfigFileCollection<AdlConfigFileDialingDestination>();
            DialingPlans = new AdlConfigFileCollection<AdlConfigFileDialingPlanItem>();
            SafetyAndSos = new AdlConfigFileCollection<AdlConfigFileSafetyAndSos>();
            SecurityZones = new AdlConfigFileCollection<AdlFamilyConfigFileSecurityZone>();
        }

        public AdlConfigFilePanelSettings PanelSettings { get; }

        public AdlConfigFileCollection<AdlConfigFileMobileOperator> MobileOperators { get; }

        public AdlConfigFileCollection<AdlConfigFileDialingDestination> DialingDestinations { get; }

        public AdlConfigFileCollection<AdlConfigFileDialingPlanItem> DialingPlans { get; }

        public AdlConfigFileCollection<AdlConfigFileSafetyAndSos> SafetyAndSos { get; }

        public AdlConfigFileCollection<AdlFamilyConfigFileSecurityZone> SecurityZones { get; }

        public string Serialize()
        {
            // Empty collections add nothing, so a body whose collections are all empty gives just
            // the single "P0:" line with its fields.
            return string.Concat(GetEntities().Select(o => o.Serialize()));
        }

        /// <summary>
        /// An override should start from this base sequence so the common sections keep their place
        /// ahead of its own.
        /// </summary>
        protected virtual IEnumerable<AdlConfigFileEntityBase> GetEntities()
        {
            // Concat is deferred, so entities added before the sequence is enumerated still
            // appear.
            return new AdlConfigFileEntityBase[] { PanelSettings }
                .Concat(MobileOperators)
                .Concat(DialingDestinations)
                .Concat(DialingPlans)
                .Concat(SafetyAndSos)
                .Concat(SecurityZones);
        }
    }
}
