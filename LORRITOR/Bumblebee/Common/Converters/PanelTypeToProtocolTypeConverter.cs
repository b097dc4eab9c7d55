/*
 * Maps a panel type to a protocol type. Several panel models share one protocol, and any panel
 * type not listed falls through to the default protocol.
 */
using System;
using WeR.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Common.Converters
{
    using LORRITOR.Bumblebee.Common.Types;

    public static class PanelTypeToProtocolTypeConverter
    {
        public static ProtocolType Convert(PanelType panelType)
        {
            switch (panelType)
            {
                case PanelType.AdlExpress:
                case PanelType.AdlV1:
                    return ProtocolType.AdlDefault;
                case PanelType.Everguard:
                case PanelType.Ege:
                case PanelType.Ege2:
                    return ProtocolType.Livewire;
                case PanelType.WeR:
                    return ProtocolType.WeR;
                // Any unmatched value, including an out-of-range integer cast to PanelType, yields
                // ProtocolType.Default rather than throwing.
                default:
                    return ProtocolType.Default;

            }
        }
    }
}
