namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// The period an ADL rule covers.
    /// </summary>
    public interface IAdlRulePeriod
    {
    }
}
