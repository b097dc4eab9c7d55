/*
 * Declares no members; a variable of this type defaults to zero.
 */
namespace WeR.Infrastructure.Entites
{
    public enum PushTypes
    {
    }
}
