/*
 * Enum of configuration change kinds, numbered 1 to 4: create, modify, erase and release.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ConfigurationChangeType
    {
        Create = 1,
        Modify = 2,
        Erase = 3,
        ReleaseChange = 4
    }
}
