namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// An event that carries the batch its request was sent in.
    /// </summary>
    public interface IEHCP_Event_BatchIdentifier
    {
        int BatchIdentifier { get; set; }
    }
}
