namespace WeR.Infrastructure.Interfaces.TempToken
{
    /// <summary>
    /// What a temporary token is for; it decides the token's form.
    /// </summary>
    public enum TempTokenTypeEnum
    {
        ResetPassword,
        RegisterPhonePinCode
    }
}
