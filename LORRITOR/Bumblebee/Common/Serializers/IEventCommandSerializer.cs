/*
 * Contract for turning a message into bytes, and bytes back into a requested type.
 */
namespace LORRITOR.Bumblebee.Common.Serializers
{
    public interface IEventCommandSerializer
    {
        byte[] Serialize(object message);

        object Deserialize(byte[] data, System.Type resultType);
    }
}
