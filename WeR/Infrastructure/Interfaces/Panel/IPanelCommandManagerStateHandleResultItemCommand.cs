using System;
using WeR.Infrastructure.JsonEntities;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The outcome of a command sent to one panel of a command batch.
    /// </summary>
    public interface IPanelCommandManagerStateHandleResultItemCommand : IPanelCommandManagerStateHandleResultItem
    {
        void ResultStatusFromResult(Result commandResult);

        void ResultStatusFromException(Exception exception);
    }
}
