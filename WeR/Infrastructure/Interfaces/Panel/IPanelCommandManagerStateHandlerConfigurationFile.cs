namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Runs panel command manager jobs on configuration file batches.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerConfigurationFile : IPanelCommandManagerStateHandlerBase<IPanelBatchFileDataConfigurationFile>
    {
    }
}
