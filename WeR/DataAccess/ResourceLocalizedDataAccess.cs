/*
 * Loads the localized strings of one entity type for one language, turning each row into a key and
 * value pair in a new collection. The collection is empty when nothing matches.
 */
using WeR.Infrastructure.Entites.Resources;
using WeR.Infrastructure.Enums.Resources;
using WeR.Infrastructure.Interfaces.Resources;

namespace WeR.DataAccess
{
    public class ResourceLocalizedDataAccess : DataAccessBase, IResourceLocalizedDataAccess
    {
        public ResourceLocalizedCollection GetLocalizedResources(int languageId, ResourceLocalizedEntityTypesEnum entityType)
        {
            var resources = new ResourceLocalizedCollection();
            using var connection = OpenConnection();
            // The enum is sent as its int value, which is how EntityType is compared in the table.
            using var command = CreateCommand(connection, "SELECT ResourceKey, Value FROM ResourceLocalizedTbl WHERE LanguageId = @languageId AND EntityType = @entityType",
                ("@languageId", languageId), ("@entityType", (int)entityType));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                resources.Add(new ResourceLocalized { Key = reader.GetString(0), Value = reader.GetString(1) });
            }

            reader.Close();
            return resources;
        }
    }
}
