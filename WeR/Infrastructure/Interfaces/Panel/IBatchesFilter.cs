namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Which batches a search looks for. No criterion is named by the code, so a search finds
    /// every batch.
    /// </summary>
    public interface IBatchesFilter
    {
    }
}
