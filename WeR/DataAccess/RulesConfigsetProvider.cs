using System;
using WeR.Infrastructure.Interfaces.Helpers;

namespace WeR.DataAccess
{
    /// <summary>
    /// Opens a new configuration set (AdlConfigurationSetTbl) not yet tied to a panel.
    /// </summary>
    public class RulesConfigsetProvider : DataAccessBase, IRulesConfigsetProvider
    {
        public int? GetNewConfigSetId()
        {
            return Convert.ToInt32(ExecuteScalar("INSERT INTO AdlConfigurationSetTbl (Created) VALUES (@created); SELECT SCOPE_IDENTITY();", ("@created", DateTime.UtcNow)));
        }
    }
}
