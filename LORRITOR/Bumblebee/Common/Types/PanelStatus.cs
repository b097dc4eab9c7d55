namespace LORRITOR.Bumblebee.Common.Types
{
    /// <summary>
    /// The values are implicit from declaration order, with GetStatus as zero.
    /// </summary>
    public enum PanelStatus
    {
        GetStatus,
        NTS,
        ITS,
        CCS
    }
}
