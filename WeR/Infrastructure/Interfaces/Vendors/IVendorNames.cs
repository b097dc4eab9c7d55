using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Vendors
{
    /// <summary>
    /// A vendor's name in each language, by language id.
    /// </summary>
    public interface IVendorNames : IEnumerable<KeyValuePair<int, string>>
    {
        void AddOrUpdate(int languageId, string name);
    }
}
