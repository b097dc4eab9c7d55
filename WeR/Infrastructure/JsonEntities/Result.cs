namespace WeR.Infrastructure.JsonEntities
{
    /// <summary>
    /// The answer of an API call.
    /// </summary>
    public class Result
    {
        public ResponseCode Response { get; set; }

        public string Message { get; set; }
    }
}
