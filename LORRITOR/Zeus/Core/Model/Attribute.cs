namespace LORRITOR.Zeus.Core.Model
{
    /// <summary>
    /// An attribute of a device.
    /// </summary>
    public class Attribute : BaseModel
    {
    }
}
