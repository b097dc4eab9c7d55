using SBCore = ServiceBroker.SBCore;
using LogEvents = WeR.Infrastructure.Diagnostics.LogEvents;
using System;
using System.Data.SqlClient;
using WeR.Infrastructure.Constants;
using WeR.Infrastructure.Datasources;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Class.GlobalVariables;
using WeR.Infrastructure.Helpers;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Model;
using WeR.Infrastructure.Model.AdlEventModel;
using WeR.Infrastructure.Model.Users;
using WeR.Infrastructure.Model.Policies.Adl.Rules;
using WeR.Infrastructure.Model.Policies.Adl;
using WeR.Infrastructure.Aspects;
using WeR.Infrastructure.Log;
using WeR.Infrastructure.Constants.Bumblebee;
using LORRITOR.Bumblebee.Events;
namespace BL.PanelDetections.Alert
{
	/// <summary>
	/// Battery-OK event for a paired device. It adds no members, so the event type itself carries
	/// the meaning and all data comes from the base message.
	/// </summary>
	[Serializable]
	public class EHCP_PAIRED_DEVICE_BATTERY_OK: EHCP_EVENT_MESSAGE, IEHCP_PAIRED_DEVICE_BATTERY_OK
    {



			
		/// <summary>
		/// Parameterless constructor; it sets nothing beyond what the base class does.
		/// </summary>
		public EHCP_PAIRED_DEVICE_BATTERY_OK()
		{
		}



	}
}
