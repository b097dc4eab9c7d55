/*
 * Holds five batch values behind read-write properties that satisfy an interface, storing whatever
 * each setter receives without checks or conversion.
 */
using System;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Enums;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilderDataProviderInitDataBatch : IAdlConfigFileBuilderDataProviderInitDataBatch
    {

        /// <summary>
        /// Each property reads and writes its own backing field directly, so any field never
        /// assigned keeps its type's default value.
        /// </summary>
        private Guid _BatchId;
        private int _BatchIdentifier;
        private PanelServicePackages _PanelServicePackages;
        private PanelDeviceTypes _PanelDeviceType;
        private PanelConfigurationAttributes _PanelConfigurationAttributes;

        public Guid BatchId { get => _BatchId; set => _BatchId = value; }
        /// <summary>
        /// Accepts any int, including zero and negatives, because no range is enforced.
        /// </summary>
        public int BatchIdentifier { get => _BatchIdentifier; set => _BatchIdentifier = value; }
        public PanelServicePackages PanelServicePackages { get => _PanelServicePackages; set => _PanelServicePackages = value; }
        public PanelDeviceTypes PanelDeviceType { get => _PanelDeviceType; set => _PanelDeviceType = value; }
        /// <summary>
        /// Like the other enum setters, this accepts undefined numeric values cast to the enum
        /// type.
        /// </summary>
        public PanelConfigurationAttributes PanelConfigurationAttributes { get => _PanelConfigurationAttributes; set => _PanelConfigurationAttributes = value; }
    }
}
