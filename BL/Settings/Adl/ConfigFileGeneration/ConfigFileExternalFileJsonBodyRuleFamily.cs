#pragma warning disable CA2255
using System.Diagnostics;
using LORRITOR.Zeus.Core.Model.Enums;
using Newtonsoft.Json;
using PostSharp.Aspects;
using WeR.Infrastructure.Enums;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    /// <summary>
    ///   <para>
    ///     The rule json body for Family. The currently supported Rule types are:
    ///   </para>
    ///   <para>
    ///     Wandering, OutOfHome, UnexpectedEntryExit, DoorOpen, Presence, ExcessiveNumberOfDetections, ExcessiveNumberOfDetections With Presence, Unexpected Presence,
    ///     Low Number Of Visits, LongStay, ShortStay, ShortStayBedroom, Low Number of Detections, No Activity Detected, Absent, Inactivity, Sustained Activity
    ///   </para>
    /// </summary>
    internal class ConfigFileExternalFileJsonBodyRuleFamily : ConfigFileExternalFileJsonBodyRule
    {
        /// <summary>
        /// JsonIgnore keeps the package out of the serialized body; Family is passed on so a rule
        /// name such as LowNumberOfDetections is read the Family way.
        /// </summary>
        [JsonIgnore]
        [Trace]
        protected override PanelServicePackages PanelServicePackages => PanelServicePackages.Family;
    }
}
