namespace WeR.Infrastructure.Interfaces.ServerEvent
{
    /// <summary>
    /// An event that the server itself raises.
    /// </summary>
    public interface IServerEvent
    {
    }
}
