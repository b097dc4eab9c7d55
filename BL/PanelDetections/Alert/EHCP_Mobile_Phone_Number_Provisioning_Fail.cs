/*
 * Carries a failed mobile phone number provisioning event as an EHCP_EVENT_MESSAGE plus one
 * string, the new phone number, which is stored and returned unchanged.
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
	public class EHCP_Mobile_Phone_Number_Provisioning_Fail: EHCP_EVENT_MESSAGE, IEHCP_Mobile_Phone_Number_Provisioning_Fail
    {
	
	
	
		// <EHCP_Mobile_Phone_Number_Provisioning_Fail.NewPhoneNumber, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279282176>field

		private string newPhoneNumber;
		// <EHCP_Mobile_Phone_Number_Provisioning_Fail.NewPhoneNumber, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279282175>method
		
		public string NewPhoneNumber
		{
			get
			{
				
				{
					return this.newPhoneNumber;
				}
				
			}
			// Any string is accepted here, including null or empty; the value is neither validated
			// nor normalised before it is stored.
			set
			{	
				
				{
					this.newPhoneNumber = value;
				}
					
			}
				
		}


			
		public EHCP_Mobile_Phone_Number_Provisioning_Fail()
		{
		}



	}
}
