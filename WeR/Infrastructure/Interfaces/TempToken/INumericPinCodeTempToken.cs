namespace WeR.Infrastructure.Interfaces.TempToken
{
    /// <summary>
    /// A PIN code of digits, sent to a phone to register it.
    /// </summary>
    public interface INumericPinCodeTempToken : ITempToken
    {
    }
}
