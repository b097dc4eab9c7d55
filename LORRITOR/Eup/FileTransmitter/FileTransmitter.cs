/*
 * Writes each serialized message to its own new text file in a folder read from system parameters.
 * The folder is looked up by key "FolderPath", or "HB_FolderPath" for heartbeat transmitters,
 * scoped by caller name and SubscriberId, and cached once a non-empty value is found. Transmit
 * either writes the file and returns true or throws. A missing setting, a missing folder and any
 * other error all reach the caller as TransmitterException, so false is never returned.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.SystemParameters;
using LORRITOR.EventUploader.Common;
using LORRITOR.EventUploader.Common.Interfaces;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Logging;

namespace LORRITOR.Eup.FileTransmitter
{
    public class FileTransmitter : ITransmitter<string>
    {
        #region Private Properties

        private static readonly Logger _logger = new Logger(typeof(FileTransmitter), WeRLogicalUnit.Login);
        private const string CallerName = "EUP_FileTransmitter";
        private ISystemParametersManager _systemParametersManager;
        /// <summary>
        /// Resolved from the IoC container on first use and kept for the instance's lifetime.
        /// </summary>
        private ISystemParametersManager SystemParametersManager => _systemParametersManager ??= IocManager.Instance.Resolve<ISystemParametersManager>();
        private string _folderPath;
        private const string FolderPathKey = "FolderPath";
        private const string HeartbeatPrefixKey = "HB_";
        private string FolderPath
        {
            get
            {
                // Only a non-empty value is cached, so a missing setting is looked up again on
                // every access. Once cached, later changes to SubscriberId or
                // IsHeartbeatTransmitter are not reflected.
                if (string.IsNullOrEmpty(_folderPath))
                {
                    // Example: a heartbeat transmitter with SubscriberId 7 asks for key
                    // "HB_FolderPath" with caller "EUP_FileTransmitter" and scope "7".
                    if (SystemParametersManager.Get(new SystemParameterKey($"{(IsHeartbeatTransmitter ? HeartbeatPrefixKey : string.Empty)}{FolderPathKey}", CallerName, SubscriberId.ToString()), out string folderPath))
                        _folderPath = folderPath;

                }
                return _folderPath;
            }
        }
        private const string DefaultFolderPath = "";

        #endregion

        public int SubscriberId { get; set; }

        public bool IsHeartbeatTransmitter { get; set; }

        #region Public Methods

        public bool Transmit(string serializedMessage, ConcurrentDictionary<string, object> state)
        {
            if (_logger.DefaultLoggerDebugMode)
                _logger.DebugMethodEntrance("Transmit", serializedMessage);

            try
            {
                // FolderPath is read several times below; while unresolved, each read repeats the
                // parameter lookup.
                if (!string.IsNullOrEmpty(FolderPath))
                {
                    if (System.IO.Directory.Exists(FolderPath))
                    {
                        _logger.Info("Transmit", $"sending {serializedMessage} request to path {FolderPath}");

                        // Timestamp to six fractional-second digits plus a 32-hex-digit GUID
                        // without hyphens, so two messages written in the same instant still get
                        // distinct names.
                        var fileName = $"File_{DateTime.Now:yyyyMMdd_HHmmssffffff}_{Guid.NewGuid():N}.txt";
                        // WriteAllText creates the file, or overwrites one of the same name; IO
                        // errors here fall to the general catch.
                        System.IO.File.WriteAllText(System.IO.Path.Combine(FolderPath, fileName), serializedMessage);
                    }
                    else throw new TransmitterException($"FileTransmitter - Transmit - Folder does not exist. {FolderPath}");
                }
                else throw new TransmitterException("FileTransmitter - Transmit - url is null or empty");
            } catch (TransmitterException ex)
            {
                // The log arguments read FolderPath again, which may repeat the lookup when it was
                // empty.
                _logger.Error(ex, "Transmit", new object[] { serializedMessage, FolderPath });
                // The bare throw rethrows the exception with its original stack trace.
                throw;
            }
            catch (Exception ex2)
            {
                _logger.Error(ex2, "Transmit", new object[] { serializedMessage, FolderPath });
                // Wraps any other failure, including the parameter lookup, so callers only ever
                // catch TransmitterException.
                throw new TransmitterException("FileTransmitter - Transmit - Unknown Error", ex2);
            }
            finally
            {
                if (_logger.DefaultLoggerDebugMode)
                    _logger.DebugMethodExit("Transmit");
            }

            // Reached only after a file was written; every failure path above throws instead.
            return true;
        }
        #endregion
    }
}
