namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A parsed panel alert message.
    /// </summary>
    public interface IAlertMsg
    {
        /// <summary> The message as Base64 text, to carry it between services. </summary>
        string Serialize();
    }
}
