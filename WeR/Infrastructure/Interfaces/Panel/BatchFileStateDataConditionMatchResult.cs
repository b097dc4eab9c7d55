namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Whether a batch's state condition matched, with the reason when it did not.
    /// </summary>
    public class BatchFileStateDataConditionMatchResult
    {
        public BatchFileStateDataConditionMatchResultTypesEnum Status { get; set; }

        public string Message { get; set; }
    }
}
