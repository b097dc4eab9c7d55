/*
 * Hands each serialized message to a per-instance worker queue whose handler only writes the
 * message to the log at error level. The constructor creates the queue and attaches the handler
 * before any Transmit call can reach it. Transmit just adds to that queue and reports success or
 * failure by return value.
 */
using System;
using System.Collections.Concurrent;
using LORRITOR.EventUploader.Common.Interfaces;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Utilities.Collections;
using LORRITOR.EventUploader.Common;

namespace LORRITOR.Eup.FileTransmitter
{
    public class DbMessageTransmitter : ITransmitter<string>
    {
        #region Private Properties

        private static readonly Logger Logger = new Logger(typeof(DbMessageTransmitter), WeRLogicalUnit.Login);
        /// <summary>
        /// Per instance, unlike the static queue shared by DbMessageQuantityTransmitter, so each
        /// transmitter owns its own workers.
        /// </summary>
        private readonly DataQueueWorkersCollection<string> _dbTransmitterQueue;

        #endregion

        public int SubscriberId { get; set; }
        
        public bool IsHeartbeatTransmitter { get; set; }

        public DbMessageTransmitter()
        {
            _dbTransmitterQueue = new DataQueueWorkersCollection<string>(2);
            // The handler is attached in the constructor, so the queue already has its handler
            // when the first Transmit call adds a message.
            _dbTransmitterQueue.Start(ActionToPerform);
        }

        private void ActionToPerform(string message)
        {
            // Goes through ErrorWithoutException so the message is always recorded; the text marks
            // the entry as a success to be ignored.
            Logger.ErrorWithoutException("SUCCESS!!! ignore this msg.Transmit-DbMessageTransmitter", message);
        }

        #region Public Methods

        public bool Transmit(string serializedMessage, ConcurrentDictionary<string, object> state)
        {
            if (Logger.DefaultLoggerDebugMode)
                Logger.DebugMethodEntrance("Transmit", serializedMessage);
            
            try
            {
                // True only means the Add call did not throw; logging of the message happens in
                // ActionToPerform, not in this call.
                _dbTransmitterQueue.Add(serializedMessage);
             }
            catch (Exception ex)
            {
                Logger.Error(ex, "Transmit", new object[] { });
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
