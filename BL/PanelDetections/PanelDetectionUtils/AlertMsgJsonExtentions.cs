using Newtonsoft.Json;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.PanelDetectionUtils
{
    public static class AlertMsgJsonExtentions
    {
        /// <summary> The message as JSON, for the log. </summary>
        public static string ToJsonString(this IAlertMsg alertMsg)
        {
            return JsonConvert.SerializeObject(alertMsg);
        }
    }
}
