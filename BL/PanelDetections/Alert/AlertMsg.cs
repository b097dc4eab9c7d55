/*
 * Holds one alert raised from a panel event: protocol, event and device fields, a set of
 * timestamps, and account-related data loaded on demand. PanelId, VendorId and ServicePackage
 * resolve a data-access service through IocManager on first read, query it by panelAccount from
 * the base class, and cache the answer in a backing field. AccountDetails and PanelDetails query
 * the panel store again on every read and build a new object each time. Serialize packs the whole
 * object graph into a Base64 string, ToString renders an HTML table, and ToCorePanelInformation
 * copies a few fields onto a resolved ICorePanelInformation.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using LORRITOR.Zeus.Core.Model.Enums;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using IAlertAccountDetails = WeR.Infrastructure.Interfaces.AdlEventModel.IAlertAccountDetails;
using IAlertMsg = WeR.Infrastructure.Interfaces.AdlEventModel.IAlertMsg;
using IAlertPanelDetails = WeR.Infrastructure.Interfaces.AdlEventModel.IAlertPanelDetails;
using IEHCP_EVENT_MESSAGE = WeR.Infrastructure.Interfaces.AdlEventModel.IEHCP_EVENT_MESSAGE;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Serializable is what lets BinaryFormatter in Serialize accept this type. DataContract makes
    /// a DataContractSerializer take only DataMember members, and in this class those are just
    /// AccountDetails and PanelDetails.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AlertMsg : BaseADLMessage, IAlertMsg
    {
        private string originalMsg;
        public string OriginalMessage
        {
            get => this.originalMsg;
            set => this.originalMsg = value;
        }

        /// <summary>
        /// AlertAttributes is resolved here so IsMobile always has a collection to scan. If a
        /// caller later sets it to null, IsMobile throws when Any is called on it.
        /// </summary>
        public AlertMsg()
        {
            this.AlertAttributes = IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.AdlEventModel.IAlertAttributeCollection>();
        }


        private int _panelId;
        public int PanelId
        {
            get
            {
                // Zero marks "not loaded yet", so a panel the repository resolves to 0 is looked
                // up again on every read. A stored id such as 42 is returned without any query.
                if (this._panelId == 0)
                {
                    var deviceRepository = IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Panel.IDevicesDataManagerAdl>();
                    this._panelId = deviceRepository.GetPanelId(panelAccount);
                }
                return this._panelId;
            }
        }

        private int serviceType;
        public int ServiceType
        {
            get { return this.serviceType; }
            set { this.serviceType = value; }
        }

        /// <summary>
        /// Null means the package has not been fetched yet. If GetPackageForAccount returns null,
        /// every read of ServicePackage queries again.
        /// </summary>
        private WeR.Infrastructure.ServicePackages.IVendorServicePackage _servicePackage;

        private int _vendorId;
        public int VendorId
        {
            get
            {
                // This uses the same zero sentinel as PanelId, so an account with no vendor match
                // costs one query per read.
                if (this._vendorId == 0)
                {
                    var vendorDL = IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Vendors.IVendorsDal>();
                    this._vendorId = vendorDL.GetVendorIdByAccountId(panelAccount);
                }
                return this._vendorId;
            }
        }

        public WeR.Infrastructure.ServicePackages.IVendorServicePackage ServicePackage
        {
            get
            {
                if (this._servicePackage == null)
                {
                    var spDL = IocManager.Instance.Resolve<WeR.Infrastructure.ServicePackages.IServicePackageDataAccess>();
                    this._servicePackage = spDL.GetPackageForAccount(panelAccount);
                }
                return this._servicePackage;
            }
        }

        private int messageCounter;
        public int MessageCounter
        {
            get { return this.messageCounter; }
            set { this.messageCounter = value; }
        }

        private bool isAckOk;
        public bool IsAckOk
        {
            get { return this.isAckOk; }
            set { this.isAckOk = value; }
        }

        /// <summary>
        /// Nullable because the offset may be unknown. A null value prints as an empty cell in
        /// ToString.
        /// </summary>
        private int? offsetFromUTC;
        public int? OffsetFromUtc
        {
            get { return this.offsetFromUTC; }
            set { this.offsetFromUTC = value; }
        }

        /// <summary>
        /// PanelUtcTime is the only timestamp ToString shows, under the "datetime" label; the
        /// panel-local, server and create times are never rendered.
        /// </summary>
        private DateTime panelUTCTime;
        public DateTime PanelUtcTime
        {
            get { return this.panelUTCTime; }
            set { this.panelUTCTime = value; }
        }

        private DateTime panelTime;
        public DateTime PanelTime
        {
            get { return this.panelTime; }
            set { this.panelTime = value; }
        }

        private DateTime serverTime;
        public DateTime ServerTime
        {
            get { return this.serverTime; }
            set { this.serverTime = value; }
        }

        private DateTime serverUTCTime;
        public DateTime ServerUtcTime
        {
            get { return this.serverUTCTime; }
            set { this.serverUTCTime = value; }
        }

        private DateTime createDate;
        public DateTime CreateDate
        {
            get { return this.createDate; }
            set { this.createDate = value; }
        }

        private PROTOCOL_TYPE typeOfProtocol;
        public PROTOCOL_TYPE TypeOfProtocol
        {
            get { return this.typeOfProtocol; }
            set { this.typeOfProtocol = value; }
        }

        private EVENT_TYPE eventType;
        public EVENT_TYPE EventType
        {
            get { return this.eventType; }
            set { this.eventType = value; }
        }

        private DEVICE_TYPE deviceType;
        public DEVICE_TYPE DeviceType
        {
            get { return this.deviceType; }
            set { this.deviceType = value; }
        }

        private string deviceLabel;
        public string DeviceLabel
        {
            get { return this.deviceLabel; }
            set { this.deviceLabel = value; }
        }

        private DualCommunicationStatusTypes dualCommunicationStatusType;
        public DualCommunicationStatusTypes DualCommunicationStatusType
        {
            get { return this.dualCommunicationStatusType; }
            set { this.dualCommunicationStatusType = value; }
        }

        private IEHCP_EVENT_MESSAGE specificEvent;
        public IEHCP_EVENT_MESSAGE SpecificEvent
        {
            get { return this.specificEvent; }
            set { this.specificEvent = value; }
        }

        private bool alertAdded;
        public bool AlertAdded
        {
            get => this.alertAdded;
            set => this.alertAdded = value;
        }

        /// <summary>
        /// Placeholders map by position, so the labels follow argument order: {0} "manufacturer"
        /// shows PanelDeviceType and {7} "datetime" shows PanelUtcTime. {11} inserts
        /// SpecificEvent's ToString text as-is after the two rows, and a null there renders as
        /// nothing. Adding a column means updating both the markup and the argument list in the
        /// same order.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format(@"
                <table style='color: #ff0000' border='1'>
                    <tr>
                        <td style='font-weight:bold'>manufacturer:</td>
                        <td>{0}</td>
                        <td style='font-weight:bold'>model:</td>
                        <td>{1}</td>
                        <td style='font-weight:bold'>protocolVersion:</td>
                        <td>{2}</td>
                        <td style='font-weight:bold'>messageCounter:</td>
                        <td>{3}</td>
                        <td style='font-weight:bold'>isAckOK:</td>
                        <td>{4}</td>
                        <td style='font-weight:bold'>panelAccount:</td>
                        <td>{5}</td>
                    </tr>
                    <tr>
                        <td style='font-weight:bold'>offsetFromUTC:</td>
                        <td>{6}</td>
                        <td style='font-weight:bold'>datetime:</td>
                        <td>{7}</td>
                        <td style='font-weight:bold'>typeOfProtocol:</td>
                        <td>{8}</td>
                        <td style='font-weight:bold'>eventType:</td>
                        <td>{9}</td>
                        <td style='font-weight:bold'>deviceType:</td>
                        <td colspan='3'>{10}</td>
                    </tr>
                    {11}
                </table>
            ",
                this.PanelDeviceType,
                this.model,
                this.protocolVersion,
                this.MessageCounter,
                this.IsAckOk,
                this.panelAccount,
                this.OffsetFromUtc,
                this.PanelUtcTime,
                this.TypeOfProtocol,
                this.EventType,
                this.DeviceType,
                this.SpecificEvent
            );
        }

        /// <summary>
        /// Always 0 regardless of state, so it cannot tell two alerts apart.
        /// </summary>
        public int Id
        {
            get { return 0; }
        }

        private int subscriberId;
        public int SubscriberId
        {
            get { return this.subscriberId; }
            set { this.subscriberId = value; }
        }

        /// <summary>
        /// BinaryFormatter writes every field, including the base class fields and the cached
        /// _servicePackage, alertAttributes and specificEvent objects. Serialization throws if any
        /// of their runtime types is not serializable. ToArray copies the whole buffer, and the
        /// result is Base64 so it can be stored or sent as text.
        /// </summary>
        public string Serialize()
        {
            string output;
            using (var stream = new System.IO.MemoryStream())
            {
#pragma warning disable SYSLIB0011 // Type or member is obsolete
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, this);
#pragma warning restore SYSLIB0011 // Type or member is obsolete
                stream.Flush(); stream.Position = 0;
                output = Convert.ToBase64String(stream.ToArray());
            }
            return output;
        }

        /// <summary>
        /// model is cast straight to PanelServicePackages, so its numeric value must match that
        /// enum's values. A value with no named member still converts silently.
        /// </summary>
        public WeR.Infrastructure.Interfaces.AdlEventModel.ICorePanelInformation ToCorePanelInformation()
        {
            var cpi = IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.AdlEventModel.ICorePanelInformation>();
            cpi.Account = panelAccount;
            cpi.PanelServicePackage = (PanelServicePackages)this.model;
            cpi.DeviceType = this.PanelDeviceType;
            return cpi;
        }


        private WeR.Infrastructure.Interfaces.AdlEventModel.IAlertAttributeCollection alertAttributes;
        public WeR.Infrastructure.Interfaces.AdlEventModel.IAlertAttributeCollection AlertAttributes
        {
            get { return this.alertAttributes; }
            set { this.alertAttributes = value; }
        }

        /// <summary>
        /// Returns null when panelAccount is null, empty or whitespace. Otherwise each read calls
        /// GetUserAccount and resolves a fresh IAlertAccountDetails, and nothing is cached. Reading
        /// this and PanelDetails together therefore costs two lookups.
        /// </summary>
        [DataMember]
        public IAlertAccountDetails AccountDetails
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.panelAccount))
                {
                    var panelDL = IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Panel.IPanelsDataManagerAdl>();
                    var panelAccounts = panelDL.GetUserAccount(this.panelAccount);
                    var retItem = IocManager.Instance.Resolve<IAlertAccountDetails>();
                    retItem.ServicePackageCode = panelAccounts.ServicePackageCode;
                    retItem.ServiceProviderAccountNumber = panelAccounts.ServiceProviderAccountNumber;
                    return retItem;
                }
                return null;

            }
        }


        /// <summary>
        /// Uses the same guard and lookup as AccountDetails. Type comes from this message's
        /// PanelDeviceType, while both serial numbers come from the stored account.
        /// </summary>
        [DataMember]
        public IAlertPanelDetails PanelDetails
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.panelAccount))
                {
                    var panelDL = IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Panel.IPanelsDataManagerAdl>();
                    var panelAccounts = panelDL.GetUserAccount(this.panelAccount);
                    var retItem = IocManager.Instance.Resolve<IAlertPanelDetails>();
                    retItem.Type = this.PanelDeviceType;
                    retItem.SerialNumber = panelAccounts.PanelSerialNumber;
                    retItem.ServiceProviderSerialNumber = panelAccounts.ServiceProviderSerialNumber;
                    return retItem;
                }
                return null;

            }
        }



        /// <summary>
        /// A Guid identifier for the raw alert; Guid.Empty is its default until a caller sets it.
        /// </summary>
        private Guid alertRawId;
        public Guid AlertRawId
        {
            get { return this.alertRawId; }
            set { this.alertRawId = value; }
        }

        /// <summary>
        /// True when any attribute keyed SPTYPE has a non-null value equal to "Mobile" ignoring
        /// case. For example, "mobile" or "MOBILE" match, but "Mobile " with a trailing space does
        /// not. An empty collection gives false.
        /// </summary>
        public bool IsMobile()
        {
            return this.AlertAttributes.Any(o => o.Key == WeR.Infrastructure.Enums.AlertAttributeTypeEnum.SPTYPE
                && o.Value != null
                && o.Value.Equals("Mobile", StringComparison.OrdinalIgnoreCase));
        }
    }

}
