/*
 * Holds one static, reassignable ILocationExtractor, a DbLocationExtractor by default, that every
 * caller shares.
 */
using LORRITOR.EventUploader.Formatters.Common.Dependencies;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Utility
{
    public class LocationExtractor
    {
        public static ILocationExtractor Instance = new DbLocationExtractor();
    }
}
