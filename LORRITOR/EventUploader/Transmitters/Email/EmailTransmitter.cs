/*
 * Sends a serialized message as an email to one configured recipient and returns whether the
 * sender reported success. The recipient, subject and optional display name come from system
 * parameters looked up by a fixed caller name and the SubscriberId. The mail sender is resolved
 * from the IoC container and initialized for that same subscriber. Both are loaded lazily on first
 * use, each under its own lock, and then cached for the object's lifetime, so SubscriberId must be
 * set before the first Transmit; later changes to it do not reach the cached values. Failures
 * inside Transmit are logged and surface as TransmitterException.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Mail;
using LORRITOR.EventUploader.Common;
using LORRITOR.EventUploader.Common.Interfaces;
using WeR.Infrastructure.AOP;
using WeR.Infrastructure.Configuration.Email;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.SystemParameters;
// ReSharper disable UseNullPropagation

namespace LORRITOR.EventUploader.Transmitters.Email
{
    public class EmailTransmitter : ITransmitter<string>
    {
        private readonly ISystemParametersDataManager _systemParametersDataManager;
        private static readonly Logger Logger = new(typeof(EmailTransmitter));
        private IEmailSender _emailSender;
        /// <summary>
        /// Stays null until both required parameters have been read successfully.
        /// </summary>
        private MailTransmitterParameters _mailParameters;
        /// <summary>
        /// Paired with SubscriberId as the CallerIdentifier to select this subscriber's mail
        /// parameters.
        /// </summary>
        private const string CallerName = "EUP_EmailTransmitter";
        private const string ConfigurationKeyDisplayName = "DisplayName";
        private const string ConfigurationKeyTo = "To";
        private const string ConfigurationKeySubject = "Subject";
        /// <summary>
        /// Two separate locks let the sender and the parameters load independently; each lock
        /// guards only its own cached field.
        /// </summary>
        private readonly object _senderLoadLock = new();
        private readonly object _mailTransmitterParametersLock = new();

        public EmailTransmitter(ISystemParametersDataManager systemParametersDataManager)
        {
            _systemParametersDataManager = systemParametersDataManager;
        }

        private class MailTransmitterParameters
        {
            public string Subject { get; set; }
            public string To { get; set; }
            public string DisplayName { get; set; }
        }

        public int SubscriberId { [BaseMethodAspect] get; [BaseMethodAspect] set; }
        public bool IsHeartbeatTransmitter { [BaseMethodAspect] get; [BaseMethodAspect] set; }

        [BaseMethodAspect]
        public bool Transmit(string serializedMessage, ConcurrentDictionary<string, object> state)
        {
            Logger.Info(nameof(Transmit), $"Transmit serializedMessage = {serializedMessage}");
            try
            {
                // Rejects the message before any configuration or sender is loaded; the first
                // catch rethrows this exception unchanged instead of wrapping it.
                if (string.IsNullOrWhiteSpace(serializedMessage))
                {
                    throw new TransmitterException("EmailTransmitter - Transmit - serializedMessage is null or empty");
                }

                var emailRecipients = new EmailRecipientsDto();
                // Only the single To value is added, so each message goes to exactly one address
                // entry.
                emailRecipients.To.Add(MailParameters.To);
                
                // A blank or whitespace display name is passed as null rather than as the raw
                // string.
                var response = EmailSender.SendWithResponse(MailParameters.Subject, serializedMessage, emailRecipients, !string.IsNullOrWhiteSpace(MailParameters.DisplayName) ? MailParameters.DisplayName : null);
                
                Logger.Info(nameof(Transmit), $"Transmit response: {response}; For Message: {serializedMessage}");
                // False means the sender reported failure without throwing; no exception is raised
                // in that case.
                return response.Success;
            }
            catch (TransmitterException ex)
            {
                Logger.Error(ex, nameof(Transmit));
                // Rethrowing keeps the original stack and avoids wrapping a TransmitterException
                // inside another one.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(Transmit), serializedMessage);
                // Any other failure, including sender initialization or a missing required
                // parameter, is wrapped with the original kept as the inner exception.
                throw new TransmitterException("EmailTransmitter - Transmit - Unknown Error", ex);
            }
            finally
            {
                Logger.DebugMethodExit(nameof(Transmit), serializedMessage);
            }
        }

        private IEmailSender EmailSender
        {
            [BaseMethodAspect]
            get
            {
                lock (_senderLoadLock)
                {
                    // Checked inside the lock, so concurrent first calls resolve and initialize
                    // only one sender.
                    if (_emailSender != null)
                    {
                        return _emailSender;
                    }
                    
                    var emailSender = IocManager.Instance.Resolve<IEmailSender>();
                    var emailServiceConfigurationLoadingParameters = new EmailServiceConfigurationLoadingParametersEmailTransmitter
                    {
                        SubscriberId = SubscriberId.ToString()
                    };
                    
                    emailSender.Init(emailServiceConfigurationLoadingParameters);
                    // Cached only after Init returns, so if Init throws the field stays null and
                    // the next call resolves a fresh sender.
                    _emailSender = emailSender;
                    return _emailSender;
                }
            }
        }

        private MailTransmitterParameters MailParameters
        {
            [BaseMethodAspect]
            get
            {
                lock (_mailTransmitterParametersLock)
                {
                    if (_mailParameters != null)
                    {
                        return _mailParameters;
                    }
                    
                    var systemParameterKey = new SystemParameterKey
                    {
                        CallerName = CallerName,
                        CallerIdentifier = SubscriberId.ToString()
                    };
                    var systemParameterData = new SystemParameterData
                    {
                        SystemParameterKey = systemParameterKey
                    };
                    // Materialized once because the results are searched three times below.
                    var systemParameterDataResults = _systemParametersDataManager.LoadDefenition(systemParameterData).ToList();
                    var mailParameters = new MailTransmitterParameters();
                    // Key matching ignores case, so a stored key of "displayname" also matches; a
                    // missing display name is allowed.
                    var displayName = systemParameterDataResults.FirstOrDefault(o => o.SystemParameterKey.ParameterKey.Equals(ConfigurationKeyDisplayName, StringComparison.InvariantCultureIgnoreCase));
                    if (displayName != null)
                    {
                        mailParameters.DisplayName = displayName.Value;
                    }

                    // To and Subject are required. First throws when either key is missing, and
                    // Transmit reports that as a TransmitterException; nothing is kept, so the next
                    // call reads them again.
                    mailParameters.To = systemParameterDataResults.First(o => o.SystemParameterKey.ParameterKey.Equals(ConfigurationKeyTo, StringComparison.InvariantCultureIgnoreCase)).Value;
                    mailParameters.Subject = systemParameterDataResults.First(o => o.SystemParameterKey.ParameterKey.Equals(ConfigurationKeySubject, StringComparison.InvariantCultureIgnoreCase)).Value;
                    // Cached only when both required keys were found, so the lookup runs once per
                    // instance after that.
                    return _mailParameters = mailParameters;
                }
            }
        }
    }
}
