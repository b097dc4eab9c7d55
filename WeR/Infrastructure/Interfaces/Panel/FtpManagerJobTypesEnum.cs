/*
 * The kinds of FTP manager job: upload, status update, delete.
 */
namespace WeR.Infrastructure.Interfaces.Panel
{
    public enum FtpManagerJobTypesEnum
    {
        UploadFile,
        UpdateFileStatus,
        DeleteFile
    }
}
