using System;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The input of the data provider of a batch of panels.
    /// </summary>
    public interface IAdlConfigFileBuilderDataProviderInitDataBatch : IAdlConfigFileBuilderDataProviderInitData
    {
        Guid BatchId { get; set; }

        int BatchIdentifier { get; set; }

        PanelServicePackages PanelServicePackages { get; set; }

        PanelDeviceTypes PanelDeviceType { get; set; }

        PanelConfigurationAttributes PanelConfigurationAttributes { get; set; }
    }
}
