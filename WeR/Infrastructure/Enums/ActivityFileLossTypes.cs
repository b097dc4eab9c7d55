namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// Whether the activity file before this one was lost.
    /// </summary>
    public enum ActivityFileLossTypes
    {
        None
    }
}
