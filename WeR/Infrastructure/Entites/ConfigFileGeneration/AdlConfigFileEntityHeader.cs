namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The start of an entity's line in a configuration file: "{entity type}{entity id}:", the id
    /// in decimal.
    /// </summary>
    public class AdlConfigFileEntityHeader
    {
        public AdlConfigFileEntityHeader(string entityType, int entityId)
        {
            EntityType = entityType;
            EntityId = entityId;
        }

        public string EntityType { get; }

        public int EntityId { get; }

        public string Serialize()
        {
            return $"{EntityType}{EntityId}:";
        }
    }
}
