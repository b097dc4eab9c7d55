using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// One out-of-home record of an activity file: the resident left (IsOutOfHome) or came back.
    /// </summary>
    public interface IOOHData
    {
        bool IsOutOfHome { get; set; }

        DateTime UtcDateTime { get; }

        DateTime? LocalDateTime { get; set; }
    }
}
