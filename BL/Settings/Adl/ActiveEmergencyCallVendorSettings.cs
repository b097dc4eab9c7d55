/*
 * Holds the emergency-call vendor settings as plain read-write values, and derives from the
 * AllowChangesNotByAdmin flag which roles may change them.
 */
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.Interfaces.Users;


namespace BL.Settings.Adl
{
    public class ActiveEmergencyCallVendorSettings: IActiveEmergencyCallVendorSettings
    {

        #region IActiveEmergencyCallVendorSettings

        private bool m_EnableCall;

        public bool EnableCall
        {
            get { return m_EnableCall; }
            set { m_EnableCall = value; }
        }

        private string m_PhoneNumber;

        public string PhoneNumber
        {
            get { return m_PhoneNumber; }
            set { m_PhoneNumber = value; }
        }

        private bool m_AllowChangesNotByAdmin;

        public bool AllowChangesNotByAdmin
        {
            get { return m_AllowChangesNotByAdmin; }
            set { m_AllowChangesNotByAdmin = value; }
        }

        public string[] AllowChangesBy
        {
            get 
            {
                // True yields the three roles Administrator, CareGiver and Resident; false yields
                // only Administrator. A new array is built on every read, so a caller that alters
                // the returned array doesn't affect later reads.
                return AllowChangesNotByAdmin ? new string[] { "Administrator", "CareGiver", "Resident" } : new string[] { "Administrator" };              
            }
        }

        #endregion

    }
}
