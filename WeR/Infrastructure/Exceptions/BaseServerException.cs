using System;
using WeR.Infrastructure.JsonEntities;

namespace WeR.Infrastructure.Exceptions
{
    /// <summary>
    /// A failure the server answers with a response code and, optionally, details.
    /// </summary>
    public class BaseServerException : Exception
    {
        public BaseServerException()
        {
        }

        public BaseServerException(string message) : base(message)
        {
        }

        public ResponseCode Response { get; set; }

        public string AdditionalDetails { get; set; }
    }
}
