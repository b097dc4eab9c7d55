namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The scenario of a detected fall, from the optional scenario digit of the event.
    /// </summary>
    public enum FallDetectedScenarios
    {
        Unknown
    }
}
