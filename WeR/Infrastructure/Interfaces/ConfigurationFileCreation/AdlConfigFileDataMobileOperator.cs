namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A mobile network the panel may use, with its access point.
    /// </summary>
    public class AdlConfigFileDataMobileOperator
    {
        public int Id { get; set; }

        public int NetworkCode { get; set; }

        public string Apn { get; set; }

        public string User { get; set; }

        public string Password { get; set; }
    }
}
