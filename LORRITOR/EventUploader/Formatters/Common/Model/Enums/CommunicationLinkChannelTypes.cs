/*
 * Maps a panel communication module type to the coarser link channel that is reported with
 * communication-link events.
 */
using WeR.Infrastructure.Enums;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public static class CommunicationLinkChannelTypesExtensions
    {
        /// <summary>
        /// Both on-module types give Cellular, the PSTN module gives Pstn, and on-board Ethernet
        /// gives Ethernet. Every other module type also ends up as Cellular.
        /// </summary>
        public static CommunicationLinkChannelTypes ToCommunicationLinkChannelTypes(this PanelCommunicationModuleTypes value)
        {
            switch (value)
            {
                case PanelCommunicationModuleTypes.EthernetOnModule:
                case PanelCommunicationModuleTypes.CellularOnModule:
                    return CommunicationLinkChannelTypes.Cellular;
                case PanelCommunicationModuleTypes.IP200ESeriesModulePstn:
                    return CommunicationLinkChannelTypes.Pstn;
                case PanelCommunicationModuleTypes.EthernetOnBoard:
                    return CommunicationLinkChannelTypes.Ethernet;
            }

            return CommunicationLinkChannelTypes.Cellular;
        }
    }

    /// <summary>
    /// The values start at 1, so default(CommunicationLinkChannelTypes) is 0 and names no member.
    /// </summary>
    public enum CommunicationLinkChannelTypes
    {
        Cellular = 1,
        Pstn = 2,
        Ethernet = 3
    }
}
