using System;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A period slot (line "T{batch}.{index in batch}:"): for a used slot "{1 for 24 hours, else
    /// 0}\+{start HHmm}\+{end HHmm}", nothing for an empty one, then the slot's Suffix.
    /// </summary>
    public class AdlFamilyConfigFilePeriod : AdlConfigFileEntityBase
    {
        public AdlFamilyConfigFilePeriod(int batchId, int batchBasedIndex) : base("T", batchBasedIndex)
        {
            BatchId = batchId;
            IsEmpty = true;
            Suffix = string.Empty;
        }

        public int BatchId { get; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public bool Is24Hours { get; set; }

        public bool IsEmpty { get; set; }

        public string Suffix { get; set; }

        public override string Serialize()
        {
            var times = IsEmpty ? string.Empty : $"{(Is24Hours ? 1 : 0)}{AdlFamilyConfigFileRulePartField.FieldSeparator}{StartTime:HHmm}{AdlFamilyConfigFileRulePartField.FieldSeparator}{EndTime:HHmm}";
            return $"{Header.EntityType}{BatchId}.{Header.EntityId}:{times}{Suffix}{LineEnd}";
        }
    }
}
