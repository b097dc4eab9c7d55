using System.Collections.Generic;

namespace WeR.Infrastructure.Communication.EventUploader
{
    /// <summary>
    /// A subscriber of the event uploader and its plug-in chain: the full type names of its filters,
    /// its formatter and its transmitter.
    /// </summary>
    public class EupSubscriberManagerDto
    {
        public int Id { get; set; }

        public List<string> FilterTypes { get; set; } = new List<string>();

        public string FormatterType { get; set; }

        public string TransmitterType { get; set; }
    }
}
