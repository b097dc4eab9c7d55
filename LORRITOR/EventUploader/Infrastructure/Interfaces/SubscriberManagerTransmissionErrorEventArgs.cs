/*
 * Event data giving a subscriber manager's id and whether that manager is in error mode.
 */
using System;

namespace LORRITOR.EventUploader.Infrastructure.Interfaces;

public class SubscriberManagerTransmissionErrorEventArgs:EventArgs
{
    public int Id
    {
        get;
        set;
    }

    public bool InErrorMode
    {
        get;
        set;
    }
}
