/*
 * Holds one vendor's configuration: its id, per-service-type user limitations, an SMS flag,
 * service packages and a password policy. Each setting is a settable property over a private
 * field, with no validation or side effects.
 */
namespace BL.Settings.Adl;

using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.PasswordPolicy;
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.ServicePackages;

public class VendorConfigurationSettings : IVendorConfigurationSettings
{
    #region Private Fields

    private int _vendorId;
    private List<IVendorConfigurationUsersLimitation> _usersLimitationForServiceType;
    private bool _smsEnabled;
    private IVendorServicePackages _servicePackages;
    private IPasswordPolicy _passwordPolicy;

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// New instances start with an empty limitations list, so callers can add to it without a null
    /// check; the setter can still replace it with any list, or null.
    /// </summary>
    public VendorConfigurationSettings()
    {
        UsersLimitationForServiceType = new List<IVendorConfigurationUsersLimitation>();
    }

    #endregion Public Constructors

    #region Public Properties

    public int VendorId
    {
        get => _vendorId;
        set
        {
            _vendorId = value;
        }
    }

    public List<IVendorConfigurationUsersLimitation> UsersLimitationForServiceType
    {
        get => _usersLimitationForServiceType;
        set
        {
            _usersLimitationForServiceType = value;
        }
    }
    public bool SmsEnabled
    {
        get => _smsEnabled;
        set
        {
            _smsEnabled = value;
        }
    }

    /// <summary>
    /// Stays null until assigned, as does PasswordPolicy; VendorId defaults to 0 and SmsEnabled to
    /// false.
    /// </summary>
    public IVendorServicePackages ServicePackages
    {
        get => _servicePackages;
        set
        {
            _servicePackages = value;
        }
    }

    public IPasswordPolicy PasswordPolicy
    {
        get => _passwordPolicy;
        set
        {
            _passwordPolicy = value;
        }
    }

    #endregion Public Properties
}
