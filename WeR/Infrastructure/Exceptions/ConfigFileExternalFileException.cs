/*
 * An exception with a parser response code and free-text details, which the refusing code sets
 * after construction.
 */
using System;
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Exceptions
{
    /// <summary>
    /// An external configuration file was refused; the code tells why.
    /// </summary>
    public class ConfigFileExternalFileException : Exception
    {
        public ConfigFileExternalFileException()
        {
        }

        /// <summary>
        /// Copies the inner exception's message; a null innerException throws
        /// NullReferenceException here.
        /// </summary>
        public ConfigFileExternalFileException(Exception innerException) : base(innerException.Message, innerException)
        {
        }

        public ConfigFileExternalFileException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Left unset, it reads GeneralError, the enum's 0.
        /// </summary>
        public AdlConfigFileExternalFileParserResponseCodesEnum ExternalFileParserResponseCodes { get; set; }

        public string AdditionalDetails { get; set; }
    }
}
