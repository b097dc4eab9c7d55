/*
 * Event type for a paired device low battery report; it adds no members to EHCP_EVENT_MESSAGE, so
 * the type alone marks the event.
 */
using System;
using System.Data.SqlClient;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using LORRITOR.Bumblebee.Events;
namespace BL.PanelDetections.Alert
{
	[Serializable]
	public class EHCP_PAIRED_DEVICE_LOW_BATTERY: EHCP_EVENT_MESSAGE, IEHCP_PAIRED_DEVICE_LOW_BATTERY
    {



			
		public EHCP_PAIRED_DEVICE_LOW_BATTERY()
		{
		}



	}
}
