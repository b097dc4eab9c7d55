namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The service provider's view of the account an alert comes from.
    /// </summary>
    public interface IAlertAccountDetails
    {
        string ServiceProviderAccountNumber { get; set; }
        string ServicePackageCode { get; set; }
    }
}
