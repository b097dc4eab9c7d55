using System;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// One argument of a command batch.
    /// </summary>
    public interface IPanelBatchFileDataAttribute
    {
        BatchFilePanelCommandArgumentCodesEnum Key { get; set; }

        string Value { get; set; }

        Guid CommandArgumentGuid { get; set; }
    }
}
