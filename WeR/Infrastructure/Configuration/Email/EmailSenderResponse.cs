/*
 * The outcome of one send: Success, or the exception message in Error.
 */
namespace WeR.Infrastructure.Configuration.Email
{
    public class EmailSenderResponse
    {
        public bool Success { get; set; }

        public string Error { get; set; }

        public override string ToString()
        {
            return Success ? "Success" : $"Failed: {Error}";
        }
    }
}
