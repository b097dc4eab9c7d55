/*
 * Looks up a device's stored details for a panel, choosing the lookup family from the logical
 * device type, then tidies the label: a templated label becomes null and any other label is
 * trimmed. Any failure, such as a lost database connection, yields null, so event formatting can
 * carry on without location data.
 */
using LORRITOR.EventUploader.Formatters.Common.Dependencies;
using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using WeR.Infrastructure.Interfaces.Panel;
using System;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Utility
{
    public class DbLocationExtractor : ILocationExtractor
    {
        /// <summary>
        /// When cast to int for the lookup, ADL gives 1 and Safety gives 2.
        /// </summary>
        public enum DeviceFamily { ADL = 1, Safety, RF_Input }

        public IDeviceDetails GetDeviceDetails(LogicalDeviceTypes deviceType, int deviceNumber, int panelId)
        {
            // NA has no device behind it, so no lookup is made and the caller gets null, the same
            // result as a failure.
            if (deviceType == LogicalDeviceTypes.NA)
            {
                return null;
            }

            try
            {
                var deviceFamily = getDeviceFamily(deviceType);

                // The data manager is resolved from the container on every call rather than held
                // in a field.
                var deviceDetails = IocManager
                    .Instance
                    .Resolve<IPanelsDataManagerAdl>()
                    .GetDeviceDetails(panelId, deviceNumber, (int)deviceFamily, null);

                if (deviceDetails != null)
                {
                    // A null label would make Contains throw, and the catch below turns that into
                    // a null result.
                    if (deviceDetails.DeviceLabel.Contains("#{c}"))
                    {
                        // the default unlabeled template yields an empty label
                        deviceDetails.DeviceLabel = null;
                    }
                    else
                    {
                        deviceDetails.DeviceLabel = deviceDetails.DeviceLabel.Trim();
                    }
                }

                return deviceDetails;
            }
            catch (Exception)
            {
                //in the case of a connection lost to DB we should continue to try and format the alert
                return null;
            }
        }

        /// <summary>
        /// The listed safety types map to Safety; the listed ADL types and any unlisted type fall
        /// through to ADL by default.
        /// </summary>
        private DeviceFamily getDeviceFamily(LogicalDeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case LogicalDeviceTypes.VPD:
                case LogicalDeviceTypes.GasSensor:
                case LogicalDeviceTypes.SmokeDetector:
                case LogicalDeviceTypes.WaterLeakageDetector:
                case LogicalDeviceTypes.WirelessPendantEmergencyButton:
                case LogicalDeviceTypes.WirelessStaticEmergencyButton:
                case LogicalDeviceTypes.VoicePanicDetector:
                case LogicalDeviceTypes.ActivePendantEmergencyButton:
                case LogicalDeviceTypes.FallDetector:
                    return DeviceFamily.Safety;

                case LogicalDeviceTypes.ControlPanel:
                case LogicalDeviceTypes.PIRMotionDetector:
                case LogicalDeviceTypes.MagneticContact:
                case LogicalDeviceTypes.PhotoCamera:
                default:
                    return DeviceFamily.ADL;
            }
        }
    }
}
