/*
 * The user caps of one service package, known both by code and by PanelServicePackages value.
 */
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;

namespace WeR.Infrastructure.Interfaces.Settings.Adl
{
    public interface IVendorConfigurationUsersLimitation
    {
        string ServicePackageCode { get; set; }

        PanelServicePackages PanelServicePackage { get; set; }

        List<IVendorConfigurationUsersLimitationItem> UserLimitation { get; set; }

        /// <summary>
        /// Clone lets a caller copy the caps before changing them.
        /// </summary>
        IVendorConfigurationUsersLimitation Clone();
    }
}
