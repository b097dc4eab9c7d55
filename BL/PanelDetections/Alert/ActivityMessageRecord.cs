using System;
using BL.PanelDetections.ParsingMessageConsumer;
using LORRITOR.Zeus.Core.Model.Enums;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Utilities;
using BL.PanelDetections.Alert;


namespace BL.PanelDetections.Alert
{
    public class ActivityMessageRecord : BaseADLMessage
    {
        /// <summary>
        /// Null means no UTC offset is known for this file. The value is in hours.
        /// </summary>
        int? _OffsetFromUtc;

        // Difference in hours from GMT Timr
        public int? OffsetFromUtc
        {
            get { return _OffsetFromUtc; }
            set { _OffsetFromUtc = value; }
        }

        public DateTime FilePanelUtcTime { get; set; }
        public DateTime FilePanelTime { get; set; }
        public DateTime FileServerTime { get; set; }
        public DateTime FileServerUtcTime { get; set; }

        /// <summary>
        /// Was the parsing of the Activity file successful, Used for Detection Success Rate Measurement
        /// </summary>
        public bool ParsingSuccessful { get; set; }

        /// <summary>
        /// Start Date time of the activities
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// End Date time of the activities
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// UTC counterpart of StartDateTime. Keep the two consistent with OffsetFromUtc when either
        /// is set.
        /// </summary>
        public DateTime StartDateUtcTime { get; set; }

        public DateTime EndDateUtcTime { get; set; }

        /// <summary>
        /// Previous File lost or we ran Out of sequential File numbers. If true
        /// </summary>
        public ActivityFileLossTypes PreviousFileLost { get; set; }

        /// <summary>
        /// Model Version, usually 2
        /// </summary>
        public int ModelVersion { get; set; }

        /// <summary>
        /// LE/PSX Firmware Major version
        /// </summary>
        public int PanelVersionMajor { get; set; }

        /// <summary>
        /// LE/PSX Firmware Minor Version
        /// </summary>
        public int PanelVersionMinor { get; set; }

        /// <summary>
        /// LE/PSX Firmware Patch version
        /// </summary>
        public int PanelVersionPatch { get; set; }

        /// <summary>
        /// Activity records that we have parsed
        /// </summary>
        public ActivityRecord[] Activities { get; set; }

        /// <summary>
        /// Number of Activities that we were able to parse
        /// </summary>
        public long TotalMessages { get; set; }

        /// <summary>
        /// Number of Activities file claims in total, including both parsed and unpraseed
        /// </summary>
        public long TotalEvents { get; set; }

        public string ProcFileName { get; set; }

        /// <summary>
        /// activity String content, used for Debugging and testing
        /// Activity Content
        /// </summary>
        public string FileContent { get; set; }

        /// <summary>
        /// Activity Binary content
        /// </summary>
        public byte[] ByteContent { get; set; }

        public Analyze AnalyzeBlock { get; set; }
        public PoSABlock PosaBlock { get; set; }

        /// <summary>
        /// Null means no time zone was resolved, which is separate from TimeZoneOffset being zero.
        /// </summary>
        int? _TimeZoneId;

        public int? TimeZoneId
        {
            get { return _TimeZoneId; }
            set { _TimeZoneId = value; }
        }

        public int TimeZoneOffset { get; set; }
        public IOOHBlock OutOfHomeBlock { get; set; }

        /// <summary>
        /// Internal, so records are created inside this assembly. PosaBlock, AnalyzeBlock and
        /// OutOfHomeBlock start non-null; the out-of-home block comes from the IoC container, which must have
        /// IOOHBlock registered before the first record is built.
        /// </summary>
        internal ActivityMessageRecord()
        {
            PosaBlock = new PoSABlock();
            AnalyzeBlock = new Analyze();
            OutOfHomeBlock = IocManager.Instance.Resolve<IOOHBlock>();
        }

        /// <summary>
        /// Builds a fresh ICorePanelInformation from the container on every call, so callers get a
        /// new instance each time. It sets only Account, PanelServicePackage and DeviceType.
        /// </summary>
        public ICorePanelInformation ToCorePanelInformation()
        {
            {
                var cpInfo = IocManager.Instance.Resolve<ICorePanelInformation>();
                cpInfo.Account = panelAccount;
                // Casts the raw model value straight to PanelServicePackages. A value with no
                // matching enum member still converts without error and carries the bare number.
                cpInfo.PanelServicePackage = (PanelServicePackages)model;
                cpInfo.DeviceType = PanelDeviceType;
                return cpInfo;
            }
        }
    }
}
