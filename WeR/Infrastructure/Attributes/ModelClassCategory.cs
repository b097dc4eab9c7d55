namespace WeR.Infrastructure.Attributes
{
    /// <summary>
    /// The category a model class belongs to.
    /// </summary>
    public enum ModelClassCategory
    {
        MessageClasses
    }
}
