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
	/// Event message for a failed mobile number provisioning. Carries the new phone number
	/// alongside the base event fields.
	/// </summary>
	[Serializable]
	public class EHCP_Mobile_Phone_Number_Provisioning_Fail: EHCP_EVENT_MESSAGE, IEHCP_Mobile_Phone_Number_Provisioning_Fail
    {
	
	
	
		// <EHCP_Mobile_Phone_Number_Provisioning_Fail.NewPhoneNumber, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279282176>field

		private string newPhoneNumber;
		// <EHCP_Mobile_Phone_Number_Provisioning_Fail.NewPhoneNumber, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279282175>method
		
		public string NewPhoneNumber
		{
			// Returns the stored string unchanged; null until set, and never normalised or checked
			// for format here.
			get
			{
				
				{
					return this.newPhoneNumber;
				}
				
			}
			// Stores any value, including null or empty, with no trimming or validation.
			set
			{	
				
				{
					this.newPhoneNumber = value;
				}
					
			}
				
		}


			
		/// <summary>
		/// Parameterless constructor leaves NewPhoneNumber null, so it must be assigned before the
		/// message is used.
		/// </summary>
		public EHCP_Mobile_Phone_Number_Provisioning_Fail()
		{
		}



	}
}
