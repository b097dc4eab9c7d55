/*
 * Data-contract enum of download and remote update results, numbered 1 to 7. The success and
 * failure codes for each step sit next to each other.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum FtpOrRemoteSoftwareUpdateStatus
    {
        [EnumMember]
        FileDownloadSuccess = 1,
        [EnumMember]
        FileCrcFailure = 2,
        [EnumMember]
        RsuFailure = 3,
        [EnumMember]
        OpenFtpSuccess = 4,
        [EnumMember]
        OpenFtpFailure = 5,
        [EnumMember]
        GetFileSuccess = 6, 
        [EnumMember]
        GetFileFailure = 7, 
    }
}
