using System.Collections.Generic;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// An event that turns its fields, and any extra attributes, into alert attributes.
    /// </summary>
    public interface IEHCP_Event_AttributeKeeper
    {
        List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get; set; }

        IAlertAttributeCollection CalculateAttributes();
    }
}
