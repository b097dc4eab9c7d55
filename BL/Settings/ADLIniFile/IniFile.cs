/*
 * Resolves the installation directory once and caches it in a static field shared by all callers.
 * An environment variable takes precedence; otherwise the path is the Resources folder beside the
 * executing assembly's parent directory, or a fixed default path.
 */
using System;
using System.IO;
using System.Reflection;

namespace BL.Settings.ADLIniFile
{
    public class IniFile
    {
        private static readonly object Locker = new object();
        private static string _mInstallationDir;

        /// <summary>Gets the installation directory.</summary>
        /// <returns>The installation directory.</returns>
        public static string GetInstallationDirectory()
        {
            // The lock makes the lazy initialisation run once across threads. Later calls return
            // the cached value even if the environment variable changes afterwards.
            lock (Locker)
            {
                if (_mInstallationDir == null)
                {
                    _mInstallationDir = Environment.GetEnvironmentVariable("CareAtHomeInstallDir");

                    if (_mInstallationDir == null)
                    {
                        var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                        if (!string.IsNullOrEmpty(fileInfo.Directory.Parent.FullName))
                        {
                            // Example: an assembly at C:\App\bin\x.dll has parent C:\App, which
                            // yields "C:\App\Resources\".
                            _mInstallationDir = new DirectoryInfo($"{fileInfo.Directory.Parent.FullName}\\Resources").FullName + "\\";
                        }
                        else
                        {
                            _mInstallationDir = "C:\\Program Files\\Fabrikam Server\\Resources\\";
                        }
                    }
                    else
                    {
                        // Callers append file names directly, so a trailing separator is added.
                        // For example, "D:\Install" becomes "D:\Install\".
                        if (_mInstallationDir[_mInstallationDir.Length - 1] != '\\')
                            _mInstallationDir += "\\";
                    }
                }
            }

            return _mInstallationDir;
        }
    }
}
