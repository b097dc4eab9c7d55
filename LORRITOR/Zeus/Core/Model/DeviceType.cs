/*
 * A device type model with nothing beyond BaseModel's members.
 */
namespace LORRITOR.Zeus.Core.Model
{
    public class DeviceType : BaseModel
    {
    }
}
