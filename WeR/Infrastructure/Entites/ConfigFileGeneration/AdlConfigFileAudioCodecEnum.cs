using System;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The audio codecs the panel may use on cellular calls, one bit each.
    /// </summary>
    [Flags]
    public enum AdlConfigFileAudioCodecEnum
    {
        None = 0,
        AmrNb = 1,
        AmrWb = 2,
        Evs = 4
    }
}
