namespace WeR.Infrastructure.Interfaces.PanelInformation
{
    /// <summary>
    /// Panel information records as the panel sent them.
    /// </summary>
    public class PanelInformationRecordsRawDataByte
    {
        public byte[] Data { get; set; }
    }
}
