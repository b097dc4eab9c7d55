namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Runs panel command manager jobs on command batches.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerCommand : IPanelCommandManagerStateHandlerBase<IPanelBatchFileDataCommand>
    {
    }
}
