/*
 * Most of the cellular and link values are nullable, so a report can leave them unset.
 * GSMModuleModel, LogType and AttachedNetworkType are not nullable and always hold a value.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A control panel's communication status report: cellular module, SIM, network and links.
    /// </summary>
    public interface ICpStatusLog
    {
        EventLogType LogType { get; set; }
        int GSMModuleModel { get; set; }
        string ModuleVersion { get; set; }
        string IMEI { get; set; }
        string SIMICCId { get; set; }
        int? MCC { get; set; }
        int? MNC { get; set; }
        AttachedNetworkType AttachedNetworkType { get; set; }
        int? RadioSignalStrengthIndicator { get; set; }
        int? BER { get; set; }
        uint? TestSequenceId { get; set; }
        PSTNStatus? PstnStatus { get; set; }
        EthernetStatus? EthernetStatus { get; set; }
        uint? IpAddress { get; set; }
        /// <summary>
        /// The blacklisted network is kept as text, not as a numeric pair like MCC and MNC.
        /// </summary>
        string BlacklistedCellularNetwork { get; set; }

        void FromMessage(string msg);
    }
}
