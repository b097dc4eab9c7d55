using System.Collections.Generic;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A device as a configuration file holds it: a security zone, or a safety and SOS device.
    /// Optional settings stay null when not given and are then left out of the file.
    /// </summary>
    public class AdlConfigFileDataDevice
    {
        public AdlConfigFileDataDevice()
        {
            DeviceAssociations = new List<AdlConfigFileDataDeviceAssociation>();
        }

        public int DeviceId { get; set; }

        public ActvtTypes ActivityType { get; set; }

        public int DeviceFamily { get; set; }

        public bool ClearPossibleFall { get; set; }

        public AdlConfigFileEntityOperationsEnum Operation { get; set; }

        public List<AdlConfigFileDataDeviceAssociation> DeviceAssociations { get; set; }

        public int? HardwareType { get; set; }

        public int? MglsInputType { get; set; }

        public string SerialNumber { get; set; }

        public bool? Bypass { get; set; }

        public bool? BypassExtremeTemperature { get; set; }

        public bool? EnableLeds { get; set; }

        public bool? AnswerCall { get; set; }

        public bool? EnableVoiceTriggering { get; set; }

        public bool? EnableFallDetection { get; set; }

        public bool? EnableDebugMode { get; set; }

        public bool? EnableTelemetryMessages { get; set; }

        public int? VoiceDetectionScoreForOnePhrase { get; set; }

        public int? VoiceDetectionScoreForBothPhrases { get; set; }

        public int? DetectorDelay { get; set; }

        public AdlConfigFileDeviceLocationTypeEnum? Location { get; set; }

        public AdlConfigFileDeviceSafetyStandardTypeEnum? SafetyStandard { get; set; }
    }
}
