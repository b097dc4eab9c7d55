namespace WeR.Infrastructure.Aspects.Logging
{
    /// <summary>
    /// The aspects that an [Aspect] applies.
    /// </summary>
    public enum Aspects
    {
        ALl
    }
}
