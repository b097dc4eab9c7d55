namespace WeR.Infrastructure.Interfaces.AdlEventModel.Extentions
{
    /// <summary>
    /// Updates a stored alert from a newer message about it.
    /// </summary>
    public interface IExistingEventUpdater
    {
        /// <returns>true when the stored alert was changed</returns>
        bool Update(IAlertMsg newAlertMsg, IExistingAlertAttributes existingAlertAttributes);
    }
}
