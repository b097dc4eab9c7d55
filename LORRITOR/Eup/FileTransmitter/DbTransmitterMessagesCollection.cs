/*
 * Holds a snapshot of queued messages, accepting a null source, and renders it as an indented JSON
 * array for a log entry.
 */
using Newtonsoft.Json;

namespace LORRITOR.Eup.FileTransmitter;
using System.Collections.Generic;

internal class DbTransmitterMessagesCollection : List<string>
{
    public DbTransmitterMessagesCollection(IEnumerable<string>? items)
    {
        // A null source leaves the list empty, so Count is 0 and ToLogString yields an empty JSON
        // array.
        if (items != null)
            AddRange(items);
    }
        
    public string ToLogString()
    {
        return JsonConvert.SerializeObject(ToArray(), Formatting.Indented);
    }
}
