namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// A security zone, that is an activity sensor (line "Z{device id}:"); whether a detection in
    /// it clears a possible fall is its second field.
    /// </summary>
    public class AdlFamilyConfigFileSecurityZone : AdlConfigFileEntityBase
    {
        public AdlFamilyConfigFileSecurityZone(int deviceId, bool clearPossibleFall, AdlConfigFileEntityOperationsEnum operation) : base("Z", deviceId)
        {
            Operation = operation;
            DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.SecurityZoneClearPossibleFall, clearPossibleFall ? 1 : 0) { Order = 1 });
        }

        public AdlConfigFileEntityOperationsEnum Operation { get; }
    }
}
