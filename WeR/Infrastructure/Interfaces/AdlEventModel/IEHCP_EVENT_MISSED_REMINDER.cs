/*
 * Both times are kept as unparsed text. ReminderType is a MissedReminderTypes value.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_MISSED_REMINDER panel event.
    /// </summary>
    public interface IEHCP_EVENT_MISSED_REMINDER : IEHCP_EVENT_MESSAGE
    {
        string AnnouncementTime { get; set; }
        string AnnouncedTime { get; set; }
        MissedReminderTypes ReminderType { get; set; }
    }
}
