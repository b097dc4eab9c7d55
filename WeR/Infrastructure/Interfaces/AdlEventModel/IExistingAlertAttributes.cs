using System;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A stored alert, by its raw id, with its stored attributes.
    /// </summary>
    public interface IExistingAlertAttributes
    {
        Guid AlertRawId { get; set; }
        IAlertAttributeCollection AlertAttributes { get; }
    }
}
