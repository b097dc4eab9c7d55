namespace WeR.Infrastructure.JsonEntities
{
    /// <summary>
    /// The code an API answer carries; Ok is 0, as callers test an answer against Ok or against 0.
    /// </summary>
    public enum ResponseCode
    {
        ADL_RULE_VALIDATION_ERROR = 1,
        PanelNotExist,
        NonExistingAccount,
        ValidationError,
        ServerError_PhoneRegistrationNotFoundByNumber,
        ServerError_PhoneRegistrationPinCodeIsUsed,
        ServerError_PhoneRegistrationMaxRetriesReached,
        UnderMinimumIntervalBetweenRetries,
        MaxRetryCountExceeded,
        Ok = 0
    }
}
