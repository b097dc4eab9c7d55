namespace WeR.Infrastructure.Entites.Account
{
    /// <summary>
    /// The installation state of a panel.
    /// </summary>
    public enum AdlExpressInstallStatusEnum
    {
        DownloadingProfile,
        Uninstalled,
        Configured
    }
}
