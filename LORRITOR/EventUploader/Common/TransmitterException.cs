using System;

namespace LORRITOR.EventUploader.Common;

/// <summary>
/// A transmitter could not send a message.
/// </summary>
public class TransmitterException : Exception
{
    public TransmitterException(string message) : base(message)
    {
    }

    public TransmitterException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
