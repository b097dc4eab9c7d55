namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Business rules about a panel's account.
    /// </summary>
    public interface IAdlPanelHandler
    {
        bool ServicePackageIsAffiliated(string account);
    }
}
