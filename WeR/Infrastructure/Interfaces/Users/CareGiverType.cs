namespace WeR.Infrastructure.Interfaces.Users
{
    /// <summary>
    /// The kind of caregiver a user limit counts.
    /// </summary>
    public enum CareGiverType
    {
    }
}
