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
	/// Communication-lost event for a paired device. It declares no fields, so the type itself is
	/// the signal and every value comes from the base message.
	/// </summary>
	[Serializable]
	public class EHCP_PAIRED_DEVICE_COMMUNICATION_LOST: EHCP_EVENT_MESSAGE, IEHCP_PAIRED_DEVICE_COMMUNICATION_LOST
    {



			
		/// <summary>
		/// Parameterless constructor; it adds no initialisation beyond the base class.
		/// </summary>
		public EHCP_PAIRED_DEVICE_COMMUNICATION_LOST()
		{
		}



	}
}
