/*
 * Holds one user limit for a caregiver type, made of a type and a maximum value, and copies it
 * through Clone, which hands itself to the private copy constructor.
 */
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.Interfaces.Users;


namespace BL.Settings.Adl
{
    public class VendorConfigurationUsersLimitationItem: IVendorConfigurationUsersLimitationItem
    {
        private CareGiverType m_CareGiverType;
        private int m_MaxValue;

        public VendorConfigurationUsersLimitationItem()
        {
            
        }

        /// <summary>
        /// Copies both values from any implementation of the interface; the chained empty
        /// constructor runs first.
        /// </summary>
        private VendorConfigurationUsersLimitationItem(IVendorConfigurationUsersLimitationItem item): this()
        {
            CareGiverType = item.CareGiverType;
            MaxValue = item.MaxValue;            
        }
        
        #region IVendorConfigurationUsersLimitationItem

        public CareGiverType CareGiverType
        {
            get { return m_CareGiverType; }           
            set { m_CareGiverType = value; }
        }

        public int MaxValue
        {
            get { return m_MaxValue; }           
            set { m_MaxValue = value; }
        }

        public IVendorConfigurationUsersLimitationItem Clone()
        {
            // The copy has its own fields, so setting MaxValue on it leaves the source unchanged.
            return new VendorConfigurationUsersLimitationItem(this);
        }

        #endregion
}
}
