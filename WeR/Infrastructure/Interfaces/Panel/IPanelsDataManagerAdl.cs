using WeR.Infrastructure.Entites.Panel;

namespace WeR.Infrastructure.Interfaces.Panel
{
    public interface IPanelsDataManagerAdl
    {
        /// <summary> Null when no panel has the account. </summary>
        int? GetPanelIdByAccountIdentifier(string accountIdentifier);

        /// <summary> Null when the panel has no user account. </summary>
        UserAccount GetUserAccount(int panelId);

        PanelHardwareServicePackage GetPanelHardwareServicePackageId(string accountIdentifier);
    }
}
