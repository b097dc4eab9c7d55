namespace WeR.Infrastructure.JsonEntities
{
    /// <summary>
    /// The code an API answer carries.
    /// </summary>
    public enum ResponseCode
    {
        ADL_RULE_VALIDATION_ERROR,
        PanelNotExist,
        NonExistingAccount,
        ValidationError,
        ServerError_PhoneRegistrationNotFoundByNumber,
        ServerError_PhoneRegistrationPinCodeIsUsed,
        ServerError_PhoneRegistrationMaxRetriesReached,
        UnderMinimumIntervalBetweenRetries,
        MaxRetryCountExceeded,
        Ok
    }
}
