namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The kind of an alert attribute.
    /// </summary>
    public enum AlertAttributeTypeEnum
    {
    }
}
