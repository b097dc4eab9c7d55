using System;
using System.Linq;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    public static class AdlConfigFileAudioCodecEnumExt
    {
        /// <summary>
        /// Combines codec names (any letter case, surrounding spaces ignored); an unknown name
        /// throws.
        /// </summary>
        public static AdlConfigFileAudioCodecEnum ParselAudioCodecEnum(this string[] codecNames)
        {
            return codecNames.Aggregate(AdlConfigFileAudioCodecEnum.None, (codecs, name) => codecs | Enum.Parse<AdlConfigFileAudioCodecEnum>(name, true));
        }
    }
}
