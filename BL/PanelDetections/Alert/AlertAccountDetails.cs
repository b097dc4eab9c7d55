/*
 * Holds an account number and a package code as plain read-write strings behind
 * IAlertAccountDetails, marked for both binary and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable, DataContract()]
    public class AlertAccountDetails : IAlertAccountDetails
    {
        string serviceProviderAccountNumber;
        public string ServiceProviderAccountNumber { get => serviceProviderAccountNumber; set => serviceProviderAccountNumber = value; }
        string servicePackageCode;
        public string ServicePackageCode { get => servicePackageCode; set => servicePackageCode = value; }
    }
}
