namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The quality of an activity detection, from the two high bits of its level byte.
    /// </summary>
    public enum DetectionType
    {
        None,
        Nominal
    }
}
