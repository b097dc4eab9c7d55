namespace BL.Settings.Adl.ConfigFileGeneration;

using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

/// <summary>
/// The fields of dialing plan entries, after the sequence type that every entry starts with.
/// </summary>
public abstract partial class AdlConfigFileBuilderBase<TFileBodyType>
{
    /// <summary>
    /// A dial sequence gives its destination ids in the order they are tried, comma-separated,
    /// then its number of attempts when set; anything else gives no field.
    /// </summary>
    private IEnumerable<AdlFamilyConfigFileRulePartField> GetBodyAdditionalDataDialingPlansProperties(AdlConfigFileDataDialingPlanDialSequence dialSequence)
    {
        var result = new AdlFamilyConfigFileCollectionDynamicParts();
        if (dialSequence != null)
        {
            result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DialingPlanSequence, string.Join(",", dialSequence.Sequence.Select(o => o.ToString("X")))));
            if (dialSequence.NumberOfAttempts.HasValue)
            {
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DialingPlanNumberOfAttempts, dialSequence.NumberOfAttempts.Value));
            }
        }
        return result;
    }

    /// <summary>
    /// A single dial gives its destination id when set; anything else gives no field.
    /// </summary>
    private IEnumerable<AdlFamilyConfigFileRulePartField> GetBodyAdditionalDataDialingPlansProperties(AdlConfigFileDataDialingPlanSingleDial singleDial)
    {
        var result = new AdlFamilyConfigFileCollectionDynamicParts();
        if (singleDial != null && singleDial.Destination.HasValue)
        {
            result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DialingPlanDestination, singleDial.Destination.Value));
        }
        return result;
    }
}
