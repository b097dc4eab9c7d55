/*
 * Serializable data holder that describes an alert's panel device by its type, its serial number
 * and its service-provider serial number.
 */
using System;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class AlertPanelDetails : IAlertPanelDetails
    {
        public PanelDeviceTypes Type { get; set; }
        public string SerialNumber { get; set; }
        public string ServiceProviderSerialNumber { get; set; }
    }
}
