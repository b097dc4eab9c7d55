namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// What an external file asks for an entity (device, destination, dialing plan entry); None
    /// when it does not say.
    /// </summary>
    public enum AdlConfigFileEntityOperationsEnum
    {
        None,
        Add,
        Update,
        Delete
    }
}
