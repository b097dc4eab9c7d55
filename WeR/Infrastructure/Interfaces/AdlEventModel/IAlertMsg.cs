namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A parsed panel alert message.
    /// </summary>
    public interface IAlertMsg
    {
    }
}
