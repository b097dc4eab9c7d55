/*
 * Enum that says whether an address is a domain name or an IP.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum AddressType
    {
        Domain,
        Ip
    }
}
