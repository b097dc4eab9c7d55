namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// The content of a configuration file: the header bytes, then the body's ASCII text.
    /// </summary>
    public class AdlConfigFileFileData
    {
        public byte[] Header { get; set; }

        public string Body { get; set; }
    }
}
