/*
 * Carries an awake-and-well event as an EHCP_EVENT_MESSAGE with two added values, a presence rule
 * and a rule period. Each is kept in a private field behind a get/set property that stores and
 * returns it unchanged, so null is accepted and is the value until set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using LORRITOR.Bumblebee.Events;
namespace BL.PanelDetections.Alert
{
	/// <summary>
	/// Serializable, so runtime serialization also writes the objects held in Rule and Period.
	/// </summary>
	[Serializable]
	public class EHCP_AWAKE_AND_WELL: EHCP_EVENT_MESSAGE, IEHCP_AWAKE_AND_WELL
    {
	
	
	
		// <EHCP_AWAKE_AND_WELL.Rule, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279347712>field

		private IAdlRulePresence rule;
		// <EHCP_AWAKE_AND_WELL.Rule, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279347711>method
		
		public IAdlRulePresence Rule
		{
			get
			{
				
				{
					return this.rule;
				}
				
			}
			set
			{	
				
				{
					this.rule = value;
				}
					
			}
				
		}


		// <EHCP_AWAKE_AND_WELL.Period, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279347710>field

		private IAdlRulePeriod period;
		// <EHCP_AWAKE_AND_WELL.Period, EHCP_EVENT_MESSAGE, PROPERTY-INTERFACE, -7911703507279347709>method
		
		public IAdlRulePeriod Period
		{
			get
			{
				
				{
					return this.period;
				}
				
			}
			set
			{	
				
				{
					this.period = value;
				}
					
			}
				
		}


			
		public EHCP_AWAKE_AND_WELL()
		{
		}



	}
}
