namespace WeR.Infrastructure.Interfaces.PanelInformation
{
    /// <summary>
    /// Handles the panel information records that a panel sends.
    /// </summary>
    public interface IPanelInformationRecordsHandler
    {
        void HandleMessage(PanelInformationRecordsRawDataByte rawData);
    }
}
