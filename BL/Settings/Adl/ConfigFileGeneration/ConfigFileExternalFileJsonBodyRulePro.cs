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
    ///     The rule json body for Pro. The currently supported Rule types are: Wandering, OutOfHome, UnexpectedEntryExit, DoorOpen, Presence, ExcessiveNumberOfDetections,
    ///     ExcessiveNumberOfDetections With Presence, Unexpected Presence, Low Number Of Visits, LongStay, ShortStay, ShortStayBedroom
    ///   </para>
    /// </summary>
    internal class ConfigFileExternalFileJsonBodyRulePro : ConfigFileExternalFileJsonBodyRule
    {
        /// <summary>
        /// JsonIgnore keeps the package out of the serialized rule body; it only tells the base
        /// class which package this body is for.
        /// </summary>
        [JsonIgnore]
        [Trace]
        protected override PanelServicePackages PanelServicePackages => PanelServicePackages.Pro;
    }
}
