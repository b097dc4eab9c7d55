using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The outcome of a configuration file built and sent to one panel.
    /// </summary>
    public interface IPanelCommandManagerStateHandleResultItemConfigurationFile : IPanelCommandManagerStateHandleResultItem
    {
        void ResultStatusFromResult(bool commandResult);

        void ResultStatusFromException(Exception exception);

        void ResultFromStateConditionMatchResult(BatchFileStateDataConditionMatchResult stateConditionMatchResult);
    }
}
