using WeR.Infrastructure.Interfaces.PanelInformation;

namespace WeR.DataAccess
{
    /// <summary>
    /// Keeps the panel information records as the panel sent them (PanelInformationRecordsTbl).
    /// </summary>
    public class PanelInformationRecordsHandler : DataAccessBase, IPanelInformationRecordsHandler
    {
        public void HandleMessage(PanelInformationRecordsRawDataByte rawData)
        {
            ExecuteNonQuery("INSERT INTO PanelInformationRecordsTbl (Data) VALUES (@data)", ("@data", rawData.Data));
        }
    }
}
