namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of a panel information (release) record.
    /// </summary>
    public enum PanelInformationRecordAttributeTypeEnum
    {
        Vp,
        Voice,
        WinMateBT1730ATStudent,
        IntercomVersionAndEncryption
    }
}
