namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// Why a panel's data was lost: Estimated while the panel is bypassed and sends nothing, or the
    /// kind of a lost activity file (ActivityFileLossTypesExtenders).
    /// </summary>
    public enum DataLostPeriodTypes
    {
        Estimated
    }
}
