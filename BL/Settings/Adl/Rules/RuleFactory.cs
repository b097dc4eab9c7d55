/*
 * Turns an ADL rule type value into a rule object obtained from the application's IoC container,
 * tagged with the requested definition type. CreateRule switches on the rule type and calls one
 * private helper per case. Each helper resolves the matching rule interface from
 * IocManager.Instance. After the switch, the definition type is stamped on the result, so callers
 * get a rule already marked Basic unless they ask for another type. A rule type with no case
 * yields null rather than an exception, so callers must check the result.
 */
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
	/// <summary>
	/// Holds no state of its own; every call goes through the shared container singleton. Whether a
	/// returned rule is a fresh object or a shared one is decided by how the container registers
	/// each interface, not by this class.
	/// </summary>
	public class RuleFactory : IRuleFactory
	{
		/// <summary>
		/// The second parameter defaults to Basic, so CreateRule(AdlRuleTypeEnum.AdlRuleLongStay)
		/// returns the long-stay rule with RuleDefinitionType set to Basic.
		/// </summary>
		public IAdlRuleBase CreateRule(AdlRuleTypeEnum adlRuleTypeEnum, AdlRuleDefinitionTypeEnum adlRuleDefinitionTypeEnum = AdlRuleDefinitionTypeEnum.Basic)
		{
			// Starts as null so that a rule type not listed in the switch falls through with
			// nothing resolved, and the method returns null.
			IAdlRuleBase adlRuleBase = null;
			// A new rule type needs both a case here and a helper that resolves its interface;
			// without the case, that value silently produces null.
			switch (adlRuleTypeEnum)
			{
				case AdlRuleTypeEnum.AdlRuleOutOfHome:
					adlRuleBase = this.CreateRuleOutOfHome();
					break;
				case AdlRuleTypeEnum.AdlRuleOpenDoor:
					adlRuleBase = this.CreateRuleOpenDoor();
					break;
				case AdlRuleTypeEnum.AdlRuleWandering:
					adlRuleBase = this.CreateRuleWandering();
					break;
				case AdlRuleTypeEnum.AdlRulePresence:
					adlRuleBase = this.CreateRulePresence();
					break;
				case AdlRuleTypeEnum.AdlRuleExcessiveNumOfDetections:
					adlRuleBase = this.CreateRuleExcessiveNumOfDetections();
					break;
				case AdlRuleTypeEnum.AdlRuleUnexpectedPresence:
					adlRuleBase = this.CreateRuleUnexpectedPresence();
					break;
				case AdlRuleTypeEnum.AdlRuleHighNumOfVisits:
					adlRuleBase = this.CreateRuleHighNumOfVisits();
					break;
				case AdlRuleTypeEnum.AdlRuleLongStay:
					adlRuleBase = this.CreateRuleLongStay();
					break;
				case AdlRuleTypeEnum.AdlRuleShortStay:
					adlRuleBase = this.CreateRuleShortStay();
					break;
				case AdlRuleTypeEnum.AdlRuleShortStayBedroom:
					adlRuleBase = this.CreateRuleShortStayBedroom();
					break;
				case AdlRuleTypeEnum.AdlRuleLowNumOfVisits:
					adlRuleBase = this.CreateRuleLowNumOfVisits();
					break;
				case AdlRuleTypeEnum.AdlRuleLowNumOfDetections:
					adlRuleBase = this.CreateRuleLowNumOfDetections();
					break;
				case AdlRuleTypeEnum.AdlRuleNoActivityDetected:
					adlRuleBase = this.CreateRuleNoActivityDetected();
					break;
				case AdlRuleTypeEnum.AdlRuleAbsent:
					adlRuleBase = this.CreateRuleAbsent();
					break;
				case AdlRuleTypeEnum.AdlRuleInactivity:
					adlRuleBase = this.CreateRuleInactivity();
					break;
				case AdlRuleTypeEnum.AdlRuleSustainedActivity:
					adlRuleBase = this.CreateRuleSustainedActivity();
					break;
				case AdlRuleTypeEnum.AdlRuleUnexpectedEntryExit:
					adlRuleBase = this.CreateRuleUnexpectedEntryExit();
					break;
			}
			// The null guard stops an unmatched rule type, or a null resolution, from throwing a
			// NullReferenceException on the property assignment.
			if (adlRuleBase != null)
			{
				// Set after resolution, so it overrides whatever definition type the resolved
				// object already held. If the container returns a shared instance, this assignment
				// changes the value seen by every holder of that instance.
				adlRuleBase.RuleDefinitionType = adlRuleDefinitionTypeEnum;
			}
			return adlRuleBase;
		}

		/// <summary>
		/// Each helper returns its specific rule interface, which CreateRule then widens to
		/// IAdlRuleBase. The helpers differ only in the interface they request from the container.
		/// </summary>
		private IAdlRuleOutOfHome CreateRuleOutOfHome()
		{
			IAdlRuleOutOfHome adlRuleOutOfHome;
			// Any failure to resolve, such as an unregistered interface, surfaces from the
			// container call here; this helper adds no handling of its own.
			adlRuleOutOfHome = IocManager.Instance.Resolve<IAdlRuleOutOfHome>();
			return adlRuleOutOfHome;
		}

		private IAdlRuleOpenDoor CreateRuleOpenDoor()
		{
			IAdlRuleOpenDoor adlRuleOpenDoor;
			adlRuleOpenDoor = IocManager.Instance.Resolve<IAdlRuleOpenDoor>();
			return adlRuleOpenDoor;
		}

		private IAdlRuleWandering CreateRuleWandering()
		{
			IAdlRuleWandering adlRuleWandering;
			adlRuleWandering = IocManager.Instance.Resolve<IAdlRuleWandering>();
			return adlRuleWandering;
		}

		private IAdlRulePresence CreateRulePresence()
		{
			IAdlRulePresence adlRulePresence;
			adlRulePresence = IocManager.Instance.Resolve<IAdlRulePresence>();
			return adlRulePresence;
		}

		private IAdlRuleExcessiveNumOfDetections CreateRuleExcessiveNumOfDetections()
		{
			IAdlRuleExcessiveNumOfDetections adlRuleExcessiveNumOfDetections;
			adlRuleExcessiveNumOfDetections = IocManager.Instance.Resolve<IAdlRuleExcessiveNumOfDetections>();
			return adlRuleExcessiveNumOfDetections;
		}

		private IAdlRuleUnexpectedPresence CreateRuleUnexpectedPresence()
		{
			IAdlRuleUnexpectedPresence adlRuleUnexpectedPresence;
			adlRuleUnexpectedPresence = IocManager.Instance.Resolve<IAdlRuleUnexpectedPresence>();
			return adlRuleUnexpectedPresence;
		}

		private IAdlRuleHighNumOfVisits CreateRuleHighNumOfVisits()
		{
			IAdlRuleHighNumOfVisits adlRuleHighNumOfVisits;
			adlRuleHighNumOfVisits = IocManager.Instance.Resolve<IAdlRuleHighNumOfVisits>();
			return adlRuleHighNumOfVisits;
		}

		private IAdlRuleLongStay CreateRuleLongStay()
		{
			IAdlRuleLongStay adlRuleLongStay;
			adlRuleLongStay = IocManager.Instance.Resolve<IAdlRuleLongStay>();
			return adlRuleLongStay;
		}

		private IAdlRuleShortStay CreateRuleShortStay()
		{
			IAdlRuleShortStay adlRuleShortStay;
			adlRuleShortStay = IocManager.Instance.Resolve<IAdlRuleShortStay>();
			return adlRuleShortStay;
		}

		private IAdlRuleShortStayBedroom CreateRuleShortStayBedroom()
		{
			IAdlRuleShortStayBedroom adlRuleShortStayBedroom;
			adlRuleShortStayBedroom = IocManager.Instance.Resolve<IAdlRuleShortStayBedroom>();
			return adlRuleShortStayBedroom;
		}

		private IAdlRuleLowNumOfVisits CreateRuleLowNumOfVisits()
		{
			IAdlRuleLowNumOfVisits adlRuleLowNumOfVisits;
			adlRuleLowNumOfVisits = IocManager.Instance.Resolve<IAdlRuleLowNumOfVisits>();
			return adlRuleLowNumOfVisits;
		}

		private IAdlRuleLowNumOfDetections CreateRuleLowNumOfDetections()
		{
			IAdlRuleLowNumOfDetections adlRuleLowNumOfDetections;
			adlRuleLowNumOfDetections = IocManager.Instance.Resolve<IAdlRuleLowNumOfDetections>();
			return adlRuleLowNumOfDetections;
		}

		private IAdlRuleNoActivityDetected CreateRuleNoActivityDetected()
		{
			IAdlRuleNoActivityDetected adlRuleNoActivityDetected;
			adlRuleNoActivityDetected = IocManager.Instance.Resolve<IAdlRuleNoActivityDetected>();
			return adlRuleNoActivityDetected;
		}

		private IAdlRuleAbsent CreateRuleAbsent()
		{
			IAdlRuleAbsent adlRuleAbsent;
			adlRuleAbsent = IocManager.Instance.Resolve<IAdlRuleAbsent>();
			return adlRuleAbsent;
		}

		private IAdlRuleInactivity CreateRuleInactivity()
		{
			IAdlRuleInactivity adlRuleInactivity;
			adlRuleInactivity = IocManager.Instance.Resolve<IAdlRuleInactivity>();
			return adlRuleInactivity;
		}

		private IAdlRuleUnexpectedEntryExit CreateRuleUnexpectedEntryExit()
		{
			IAdlRuleUnexpectedEntryExit adlRuleUnexpectedEntryExit;
			adlRuleUnexpectedEntryExit = IocManager.Instance.Resolve<IAdlRuleUnexpectedEntryExit>();
			return adlRuleUnexpectedEntryExit;
		}

		/// <summary>
		/// The helpers are declared in a different order from the switch cases. Only the case
		/// labels in CreateRule decide which helper runs for a given rule type.
		/// </summary>
		private IAdlRuleSustainedActivity CreateRuleSustainedActivity()
		{
			IAdlRuleSustainedActivity adlRuleSustainedActivity;
			adlRuleSustainedActivity = IocManager.Instance.Resolve<IAdlRuleSustainedActivity>();
			return adlRuleSustainedActivity;
		}
	}
}
