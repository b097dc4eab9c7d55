namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// Events that the server raises itself, not a panel.
    /// </summary>
    public enum ServerEventTypesEnum
    {
        EpaMissingCSR
    }
}
