/*
 * Collects serialized messages in one timed, process-wide buffer instead of delivering them
 * anywhere. Transmit pushes each message onto the static DbTransmitterQueue, which later writes
 * the gathered batch to the log. Failures are reported through the return value rather than by
 * throwing.
 */
using WeR.Infrastructure.Infrastructure.Ioc;

namespace LORRITOR.Eup.FileTransmitter
{
    using System;
    using System.Collections.Concurrent;
    using EventUploader.Common;
    using EventUploader.Common.Interfaces;
    using WeR.Infrastructure.Logging.Entites;
    using WeR.Infrastructure.Logging;

    public class DbMessageQuantityTransmitter : ITransmitter<string>
    {
        #region Private Properties

        private static readonly Logger Logger = new Logger(typeof(DbMessageQuantityTransmitter), WeRLogicalUnit.Login);
        /// <summary>
        /// Static, so every instance feeds the same queue and the same flush timer, whatever its
        /// SubscriberId or heartbeat flag.
        /// </summary>
        private static readonly DbTransmitterQueue DbTransmitterQueue = new DbTransmitterQueue();

        #endregion

        public int SubscriberId { get; set; }

        public bool IsHeartbeatTransmitter { get; set; }

        #region Public Methods

        public bool Transmit(string serializedMessage, ConcurrentDictionary<string, object> state)
        {
            if (Logger.DefaultLoggerDebugMode)
                Logger.DebugMethodEntrance("Transmit", serializedMessage);
            
            try
            {
                DbTransmitterQueue.AddMessage(serializedMessage);
             }
            catch (Exception ex)
            {
                Logger.Error(ex, "Transmit", new object[] { });
                // A false result is the only failure signal; the exception is logged here and not
                // rethrown.
                return false;
            }
            finally
            {
                if (Logger.DefaultLoggerDebugMode)
                    Logger.DebugMethodExit("Transmit");
            }

            return true;
        }

             #endregion

    }
}
