/*
 * Defines a family of serializable event message types, each deriving from EHCP_EVENT_MESSAGE and,
 * except the log-only event, a matching interface. Several classes add no members and differ only
 * by type, so receivers tell events apart by runtime type or interface. The manual and photo
 * classes serve as intermediate bases: the sick and tech events inherit Description, while the
 * user-requested and alarm photo events inherit Links.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Enums.AdlEventModel;
using ADLResources;
using LORRITOR.Bumblebee.Events;
using log4net;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;
namespace BL.PanelDetections.Alert
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]

    public class EHCP_EVENT_MISSED_REMINDER : EHCP_EVENT_MESSAGE, IEHCP_EVENT_MISSED_REMINDER
    {
        /// <summary>
        /// Both times are plain strings, so no parsing or format is applied in this class.
        /// </summary>
        public string AnnouncementTime { get; set; }

        public string AnnouncedTime { get; set; }
        public MissedReminderTypes ReminderType { get; set; }
    }


    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_LogOnlyEvent : EHCP_EVENT_MESSAGE
    {
        
    }



    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_MANUAL : EHCP_EVENT_MESSAGE, IEHCP_EVENT_MANUAL
    {
        public string Description { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_SICK : EHCP_EVENT_MANUAL, IEHCP_EVENT_SICK
    {
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_TECH_DEVICE : EHCP_EVENT_MANUAL, IEHCP_EVENT_TECH_DEVICE
    {

    }

    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_TECH_GENERAL : EHCP_EVENT_MANUAL, IEHCP_EVENT_TECH_GENERAL
    {

    }
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_PHOTO_IN_SERVER : EHCP_EVENT_MESSAGE, IEHCP_EVENT_PHOTO_IN_SERVER
    {
        /// <summary>
        /// Links has no initializer, so it stays null until assigned.
        /// </summary>
        public List<string> Links { get; set; }


    }

    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_USER_REQUESTED_PHOTO_IN_SERVER : EHCP_EVENT_PHOTO_IN_SERVER,
        IEHCP_EVENT_USER_REQUESTED_PHOTO_IN_SERVER
    {
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_ALARM_PHOTO_IN_SERVER : EHCP_EVENT_PHOTO_IN_SERVER, IEHCP_EVENT_ALARM_PHOTO_IN_SERVER
    {
    }
    
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_NO_ACTIVITY:EHCP_EVENT_MESSAGE,IEHCP_EVENT_NO_ACTIVITY
    {
        
    }
}
