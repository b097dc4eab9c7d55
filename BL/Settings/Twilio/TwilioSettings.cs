/*
 * Holds Twilio configuration values as plain settable properties behind ITwilioSettings, each
 * marked with the Log aspect attribute.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Vendors;
using PostSharp.Aspects;
using WeR.Infrastructure.Aspects;

namespace BL.Settings.Twilio
{
    public class TwilioSettings : ITwilioSettings
    {
        [Log]
        public int TwilioTokenExpirationInMinutes { get; set; }
        [Log]
        public string TwilioAccountSid { get; set; }
        [Log]
        public string TwilioStatusCallback { get; set; }
        [Log]
        public string TwilioApplicationSid { get; set; }
        [Log]
        public List<CallbackEventStatusOptions> CallbackEventStatusOptionsList { get; set; }
    }
}
