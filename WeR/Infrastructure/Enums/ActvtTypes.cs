namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The activity a device watches, which also numbers the device group of rules on it. The
    /// members from Walk to Cycling and AtHome are the security zone activities; external files
    /// name them by their display string.
    /// </summary>
    public enum ActvtTypes
    {
        NONE_ZONE = 0,
        Unknown = 1,
        Walk = 2,
        Cycling = 3,
        AtHome = 4
    }
}
