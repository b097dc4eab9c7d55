namespace WeR.Infrastructure.Entites.Resources
{
    /// <summary>
    /// A text in one language, under its key.
    /// </summary>
    public class ResourceLocalized
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
