// Stand-in for the blob storage helper that downloads a storage container (the tzdb files): here
// a container is a local folder, and its files are copied into the target folder.
using System.IO;

namespace WeR.Infrastructure.StorageAccount
{
    public static class StorageAccountHelper
    {
        /// <returns>false when the container folder does not exist</returns>
        public static bool DownloadFilesFromContainerAsync(string containerName, string localDirectory)
        {
            if (string.IsNullOrEmpty(containerName) || !Directory.Exists(containerName))
            {
                return false;
            }

            Directory.CreateDirectory(localDirectory);
            foreach (var file in Directory.GetFiles(containerName))
            {
                File.Copy(file, Path.Combine(localDirectory, Path.GetFileName(file)), true);
            }

            return true;
        }
    }
}
