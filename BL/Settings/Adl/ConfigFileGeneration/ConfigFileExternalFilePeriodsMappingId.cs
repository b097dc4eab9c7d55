namespace BL.Settings.Adl.ConfigFileGeneration;

using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Enums.Adl;

/// <summary>
/// External File periods mapping ID
/// </summary>
/// <seealso cref="List{AdlRuleDefinitionTypeEnum}" />
internal class ConfigFileExternalFilePeriodsMappingId : List<AdlRuleDefinitionTypeEnum>
{
    private Guid systemId;

    private int inputId;
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigFileExternalFilePeriodsMappingId"/> class.
    /// </summary>
    /// <param name="systemId">The system identifier.</param>
    /// <param name="inputId">The input identifier.</param>
    public ConfigFileExternalFilePeriodsMappingId(Guid systemId, int inputId)
    {
        // The identity is fixed at construction and has private setters, so it never changes while
        // types are added.
        SystemId = systemId;
        InputId = inputId;
    }

    public Guid SystemId { get => systemId; private set => systemId = value; }

    public int InputId { get => inputId; private set => inputId = value; }

    /// <summary>
    /// Adds the reference definition type.
    /// </summary>
    /// <param name="definitionType">Type of the definition.</param>
    public void AddRefDefinitionType(AdlRuleDefinitionTypeEnum definitionType)
    {
        // Duplicates are kept on purpose, so the count of a type equals how many times it was
        // added.
        Add(definitionType);
    }

    /// <summary>
    /// Gets the reference definition type count.
    /// </summary>
    /// <param name="definitionType">Type of the definition.</param>
    public int GetRefDefinitionTypeCount(AdlRuleDefinitionTypeEnum definitionType)
    {
        // Counts by scanning the whole list, so each call costs time proportional to the number of
        // stored entries. Returns 0 when the type was never added.
        return this.Count(o => o == definitionType);
    }
}
