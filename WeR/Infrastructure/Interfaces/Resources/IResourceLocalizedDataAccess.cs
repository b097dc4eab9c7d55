/*
 * Fetches the localized resources for one language and one entity type as a single collection.
 */
using WeR.Infrastructure.Entites.Resources;
using WeR.Infrastructure.Enums.Resources;

namespace WeR.Infrastructure.Interfaces.Resources
{
    public interface IResourceLocalizedDataAccess
    {
        ResourceLocalizedCollection GetLocalizedResources(int languageId, ResourceLocalizedEntityTypesEnum entityType);
    }
}
