namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// The analyze block of an activity file: whether the panel asks for the file to be analyzed.
    /// </summary>
    public class Analyze
    {
        /// <summary> null when the file carries no analyze block. </summary>
        public bool? ShouldAnalyze { get; set; }
    }
}
