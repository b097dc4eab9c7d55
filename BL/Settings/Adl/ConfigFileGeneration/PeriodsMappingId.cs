/*
 * Internal pairing of a system Guid with an integer serialized id, both fixed at construction,
 * plus a definition type.
 */
using System;
using WeR.Infrastructure.Enums.Adl;

namespace BL.Settings.Adl.ConfigFileGeneration;

internal class PeriodsMappingId
{
    /// <summary>
    /// When definitionType is omitted, it takes the enum's default value, which is zero.
    /// </summary>
    public PeriodsMappingId(Guid systemId, int serializedId, AdlRuleDefinitionTypeEnum definitionType = default)
    {
        SystemId = systemId;
        SerializedId = serializedId;
        DefinitionType = definitionType;
    }

    public Guid SystemId { get; private set; }

    public int SerializedId { get; private set; }

    /// <summary>
    /// Unlike the two ids, this has a public setter, so callers can change it after construction.
    /// </summary>
    public AdlRuleDefinitionTypeEnum DefinitionType { get; set; }
}
