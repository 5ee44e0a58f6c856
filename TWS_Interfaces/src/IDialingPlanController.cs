using System;
using System.Linq;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    /// <summary>
    /// Number handling for each domain: dialing plans, external detection, and normalization in
    /// both directions between the PBX and the caller.
    /// </summary>
    public interface IDialingPlanController
    {
        /// <summary>
        /// Gets default dialing plan of a specific domain.
        /// There is one dialing plan by domain. It must be called <b>Default</b>.
        /// A default dialing plan is created when a domain is created.
        /// </summary>
        /// <param name="guidDomain">guid of the domain.</param>
        /// <param name="useCache">allows to use a cache</param>
        /// <returns>object of dialing plan</returns>
        CDialingPlan GetByDomain(string guidDomain, bool useCache = true);
        /// <summary>
        /// Returns every plan of the domain, not only the Default one.
        /// </summary>
        CDialingPlan[] GetAllByDomain(string guidDomain);
        /// <summary>
        /// Builds the Default plan from the internal number length and the given prefixes.
        /// </summary>
        CResult<CDialingPlan> CreateDefault(string guidDomain, int internalLength, string localCountryPrefix, string externalPrefix, string internationalPrefix);
        /// <summary>
        /// Saves a dialing plan.
        /// </summary>
        /// <param name="dialingPlan">Dialing plan to save.</param>
        CResult<CDialingPlan> Save(CDialingPlan dialingPlan);
        CResult Delete(string[] guidsDialingPlans);
        /// <summary>
        /// Tells whether the number is external according to the domain's plan.
        /// </summary>
        bool IsNumberExternal(string guidDomain, string number);
        /// <summary>
        /// Converts a number as the PBX presents it into the form shown to the caller. The next
        /// method does the reverse, for dialed numbers.
        /// </summary>
        string NormalizeNumberFromPbxToCaller(string guidDomain, string pbxNumber);
        string NormalizeNumberFromCallerToPbx(string guidDomain, string dialedNumber);
        /// <summary>
        /// Normalization used for reverse lookups.
        /// </summary>
        string NormalizeNumberForReverse(string guidDomain, string number);
        /// <summary>
        /// Normalization used for SMS sending.
        /// </summary>
        string NormlizeNumberForSms(string guidDomain, string number);

        /// <summary>
        /// Normalizes a number in order to be able to compare it to other numbers, even if they
        /// were not issued and dialed from the same location.
        /// </summary>
        /// <param name="guidDomain">Guid of the domain the number belongs to.</param>
        /// <param name="number">Original Number to be normalized</param>
        /// <param name="type">type rule the number should match</param>
        /// <param name="direction">direction the number should be transformed to</param>
        /// <param name="useCache">allows to use the in memory cache</param>
        /// <returns>Normalized number</returns>
        string NormalizeNumber(string guidDomain, string number, EDialingPlanRuleType type = EDialingPlanRuleType.CALLER, EDialingPlanRuleDirection direction = EDialingPlanRuleDirection.OUT, bool useCache = true);

        /// <summary>
        /// Normalizes a number in order to be able to compare it to other numbers, even if they
        /// were not issued and dialed from the same location.
        /// </summary>
        /// <param name="guidDomain">Guid of the domain the number belongs to.</param>
        /// <param name="number">Original Number to be normalized</param>
        /// <param name="type">type rule the number should match</param>
        /// <param name="direction">direction the number should be transformed to</param>
        /// <param name="useCache">allows to use the in memory cache</param>
        /// <returns>Normalized number</returns>
        string NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true);

        /// <summary>
        /// Resolves a voicemail number for either a user or a domain.
        /// </summary>
        string ResolveVmNumber(string guidDomain, string guidUserOrDomain, string number);
        /// <summary>
        /// Resolves a number.
        /// </summary>
        /// <param name="guidDomain">domain of the user</param>
        /// <param name="guidUser">user guid</param>
        /// <param name="number">number to resolve</param>
        /// <returns>resolved number</returns>
        string ResolveNumber(string guidDomain, string guidUser, string number);
        /// <summary>
        /// Imports rules of one type from text content. The int returned is a count.
        /// </summary>
        int ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content);
        /// <summary>
        /// The int returned is a count of exported rules.
        /// </summary>
        int ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type);
    }
}
