namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Runs panel command manager jobs on RSU batches.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerRsu : IPanelCommandManagerStateHandlerBase<IPanelBatchFileDataRsu>
    {
    }
}
