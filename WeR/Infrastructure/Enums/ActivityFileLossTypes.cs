namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// Whether the activity file before this one was lost: None, or the kind of loss (1 to 3) as
    /// the file's LOS field gives it.
    /// </summary>
    public enum ActivityFileLossTypes
    {
        None
    }
}
