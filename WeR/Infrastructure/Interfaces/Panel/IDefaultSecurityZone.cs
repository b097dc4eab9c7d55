namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A panel device's security zone settings, by the device's row.
    /// </summary>
    public interface IDefaultSecurityZone
    {
        int DbRowId { get; set; }

        bool ClearPossibleFall { get; set; }
    }
}
