/*
 * Service class 0 means no service, and classes 1 to 7 are named TBD1 to TBD7.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ServiceClass
    {
        NoService = 0x00,
        TBD1 = 0x01,
        TBD2 = 0x02,
        TBD3 = 0x03,
        TBD4 = 0x04,
        TBD5 = 0x05,
        TBD6 = 0x06,
        TBD7 = 0x07
    }
}
