using System;
using System.Linq;
using System.Text;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The bytes before a configuration file's body: the file kind (1 byte), the panel's device
    /// type (1 byte, 0 when unknown), the body's length, the configuration set id, the batch
    /// identifier and the body's CRC-32 (4 bytes each, as given), then the file name (32 bytes of
    /// ASCII, zero-padded).
    /// </summary>
    public abstract class AdlConfigFileHeaderBase
    {
        private const int NameLength = 32;

        private readonly IAdlAccountRulesPanelInfo _panelInfo;
        private readonly byte[] _bodyLength;
        private readonly byte[] _configurationSetId;
        private readonly byte[] _crc;

        protected AdlConfigFileHeaderBase(IAdlAccountRulesPanelInfo panelInfo, byte[] bodyLength, byte[] configurationSetId, byte[] crc)
        {
            _panelInfo = panelInfo;
            _bodyLength = bodyLength;
            _configurationSetId = configurationSetId;
            _crc = crc;
            BatchIdentifier = new byte[4];
        }

        protected abstract byte FileKind { get; }

        public byte[] BatchIdentifier { get; set; }

        public string Name { get; set; }

        public byte[] SerializeToBytes()
        {
            var name = new byte[NameLength];
            var nameBytes = Encoding.ASCII.GetBytes(Name ?? string.Empty);
            Array.Copy(nameBytes, name, Math.Min(nameBytes.Length, NameLength));
            var panelDeviceType = _panelInfo == null ? (byte)0 : (byte)_panelInfo.PanelDeviceType;
            return new[] { FileKind, panelDeviceType }
                .Concat(_bodyLength)
                .Concat(_configurationSetId)
                .Concat(BatchIdentifier)
                .Concat(_crc)
                .Concat(name)
                .ToArray();
        }
    }
}
