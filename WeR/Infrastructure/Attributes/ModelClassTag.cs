namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// A tag a model class carries.
    /// </summary>
    public enum ModelClassTag
    {
        AdlEvent,
        ModelClass
    }
}
