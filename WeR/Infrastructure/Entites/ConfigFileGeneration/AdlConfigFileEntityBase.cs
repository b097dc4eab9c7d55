namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// One line of a configuration file's body: the entity's header, then its fields.
    /// </summary>
    public abstract class AdlConfigFileEntityBase
    {
        public const string LineEnd = "\n";

        protected AdlConfigFileEntityBase(string entityType, int entityId)
        {
            Header = new AdlConfigFileEntityHeader(entityType, entityId);
            DynamicParts = new AdlFamilyConfigFileCollectionDynamicParts();
        }

        public AdlConfigFileEntityHeader Header { get; }

        public AdlFamilyConfigFileCollectionDynamicParts DynamicParts { get; }

        public virtual string Serialize()
        {
            return Header.Serialize() + DynamicParts.Serialize() + LineEnd;
        }
    }
}
