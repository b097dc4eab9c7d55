namespace WeR.Infrastructure.JsonEntities
{
    /// <summary>
    /// The code an API answer carries.
    /// </summary>
    public enum ResponseCode
    {
        ADL_RULE_VALIDATION_ERROR,
        PanelNotExist,
        NonExistingAccount
    }
}
