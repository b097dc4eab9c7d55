namespace WeR.Infrastructure.Interfaces.Vendors
{
    /// <summary>
    /// A call status that Twilio reports back to the status callback.
    /// </summary>
    public enum CallbackEventStatusOptions
    {
    }
}
