/*
 * Maps each language id to one vendor name.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.Infrastructure.Entites.Vendors
{
    public class VendorNames : Dictionary<int, string>, IVendorNames
    {
        public void AddOrUpdate(int languageId, string name)
        {
            // Indexer assignment replaces an existing entry rather than throwing the way Add
            // would.
            this[languageId] = name;
        }
    }
}
