using Newtonsoft.Json.Linq;

namespace WeR.Infrastructure.Interfaces.Reports
{
    /// <summary>
    /// A resident's low-activity report.
    /// </summary>
    public interface IResidentLowActivityReport
    {
        /// <summary> Fills the report from its JSON. </summary>
        void ParseJson(JToken json);
    }
}
