/*
 * Holds a service package code, a panel service package value and a list of user limitation items,
 * and makes copies of them. Clone hands the instance to a private copy constructor, which first
 * runs the public constructor to get a fresh empty list, then copies both scalar values and adds a
 * clone of each item.
 */
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Interfaces.Settings.Adl;

namespace BL.Settings.Adl
{
    public class VendorConfigurationUsersLimitation : IVendorConfigurationUsersLimitation
    {
        #region ctor

        /// <summary>
        /// Starts with an empty list so items can be added at once, with the package set to None
        /// until assigned.
        /// </summary>
        public VendorConfigurationUsersLimitation()
        {
            UserLimitation = new List<IVendorConfigurationUsersLimitationItem>();
            PanelServicePackage = PanelServicePackages.None;
        }

        /// <summary>
        /// A null UserLimitation on the source makes the loop throw.
        /// </summary>
        VendorConfigurationUsersLimitation(IVendorConfigurationUsersLimitation userLimitation) : this()
        {
            ServicePackageCode = userLimitation.ServicePackageCode;
            PanelServicePackage = userLimitation.PanelServicePackage;

            foreach (var user in userLimitation.UserLimitation)
            {
                // Items go into the new list from this(), so adding to or removing from the copy's
                // list leaves the source's list unchanged.
                UserLimitation.Add(user.Clone());
            }
        }

        #endregion

        #region Methods

        public IVendorConfigurationUsersLimitation Clone()
        {
            return new VendorConfigurationUsersLimitation(this);
        }

        #endregion

        #region Properties

        private string _servicePackageCode;
        private PanelServicePackages _panelServicePackage;
        private List<IVendorConfigurationUsersLimitationItem> _userLimitation;

        public string ServicePackageCode { get => _servicePackageCode; set => _servicePackageCode = value; }

        public PanelServicePackages PanelServicePackage { get => _panelServicePackage; set => _panelServicePackage = value; }

        public List<IVendorConfigurationUsersLimitationItem> UserLimitation { get => _userLimitation; set => _userLimitation = value; }

        #endregion
    }
}
