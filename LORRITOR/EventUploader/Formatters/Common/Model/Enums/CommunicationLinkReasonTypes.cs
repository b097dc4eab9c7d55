/*
 * Converts a communication channel fault reason into the link-down reason that the uploader
 * reports.
 */
using WeR.Infrastructure.Enums;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public static class CommunicationLinkReasonTypesExtensions
    {
        /// <summary>
        /// NoLink, SimLock and WrongPassword map by name, and any other fault reason is reported as
        /// NoLink.
        /// </summary>
        public static CommunicationLinkReasonTypes ToCommunicationLinkReasonTypes(this CommunicationChannelFaultReasons value)
        {
            switch (value)
            {
                case CommunicationChannelFaultReasons.NoLink:
                    return CommunicationLinkReasonTypes.NoLink;
                case CommunicationChannelFaultReasons.SimLock:
                    return CommunicationLinkReasonTypes.SimLock;
                case CommunicationChannelFaultReasons.WrongPassword:
                    return CommunicationLinkReasonTypes.WrongPassword;
            }

            return CommunicationLinkReasonTypes.NoLink;
        }
    }

    /// <summary>
    /// The values start at 1, so an uninitialized field holds 0, which matches no member.
    /// </summary>
    public enum CommunicationLinkReasonTypes
    {
        NoLink = 1,
        SimLock = 2,
        WrongPassword = 3
    }
}
