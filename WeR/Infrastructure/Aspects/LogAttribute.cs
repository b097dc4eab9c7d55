namespace WeR.Infrastructure.Aspects
{
    /// <summary>
    /// Logs the calls of its target. PostSharp is not served, so the aspect is not woven and the
    /// attribute only marks its target.
    /// </summary>
    public class LogAttribute : PostSharp.Patterns.Diagnostics.LogAttribute
    {
    }
}
