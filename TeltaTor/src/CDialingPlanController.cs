/*
 * Converts phone numbers between the form a caller dials or sees and the form the PBX uses, per
 * domain, by way of a dialing plan holding prioritized regex rules. GetByDomain caches each
 * domain's plan without a PBX link in a dictionary guarded by lock(this). The update and delete
 * notifications subscribed in the constructor refresh or drop those cached entries.
 * NormalizeNumber resolves keywords, filters the input down to dialable characters and hands it to
 * ApplyDialingPlanRules, which applies the first matching rule or a fallback prefix treatment.
 * Default plans are built from XML files in the config folder, and every Save signals an update
 * that reaches the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using RaldaNo;
using TWS_Context;
using TWS_ContextSvc;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TeltaTor
{
	public class CDialingPlanController : IDialingPlanController
	{
		/// <summary>
		/// Cache of plans keyed by domain Guid, with null mapped to "". A value can be null when
		/// the domain has no plan, and GetByDomain queries again for such entries.
		/// </summary>
		private Dictionary<string, CDialingPlan> dictActiveDialingPlans;
		/// <summary>
		/// Read once from the parameters on first use and kept for the life of the process,
		/// defaulting to false.
		/// </summary>
		private static bool? boolDialingPlanForNumber;
		public static bool DialingPlanForShortNumber
		{
			get
			{
				if (!boolDialingPlanForNumber.HasValue)
					boolDialingPlanForNumber = CContext.Controllers.Parameters.GetValue<bool>(nameof(DialingPlanForShortNumber), false);

				return boolDialingPlanForNumber.Value; 
			}
		}
		//-----------------------------------------------------------------------------------------------------
		public CDialingPlanController()
		{
			dictActiveDialingPlans = new Dictionary<string, CDialingPlan>();

			// Both handlers receive the Guid of the plan that changed or was deleted.
			CContext.Controllers.Update.Subscribe(EUpdateWhat.DialingPlan, OnUpdateDialPlanController);
			CContext.Controllers.Update.Subscribe(EUpdateWhat.DialingPlanDelete, OnDialingPlanDelete);
		}
		/// <summary>
		/// Builds a new rule carrying only Priority, Name, Pattern and Value, with the placeholder
		/// words replaced by this plan's prefixes. For example, with InternationalPrefix "00", the
		/// pattern "InternationalPrefix" becomes "00". The caller only reads Pattern and Value from
		/// the copy.
		/// </summary>
		public CDialingPlanRule TransformRule(CDialingPlanRule rule, CDialingPlan dialingPlan)
		{	
			CDialingPlanRule ruleTransform = new CDialingPlanRule()
			{
				Priority = rule.Priority,
				Name = rule.Name,
				Pattern = rule.Pattern.Replace("InternationalPrefix", dialingPlan.InternationalPrefix).Replace("LocalCountryPrefix", dialingPlan.LocalCountryPrefix).Replace("ExternalPrefix", dialingPlan.ExternalPrefix),
				Value = rule.Value.Replace("InternationalPrefix", dialingPlan.InternationalPrefix).Replace("LocalCountryPrefix", dialingPlan.LocalCountryPrefix).Replace("ExternalPrefix", dialingPlan.ExternalPrefix)
			};

			return ruleTransform;
		}
		public bool IsNumberExternal(string guidDomain, string number)
		{
			bool isNumberExternal = false;
			CDialingPlan dialingPlan = GetByDomain(guidDomain, true);
			if (dialingPlan != null)
			{
				// The number counts as external when, after removing "+" and trimming '*', it is
				// blank or longer than InternalLength. With InternalLength 4, "*1234" gives "1234"
				// and is internal, while "+33123" gives "33123" and is external. A domain without
				// a plan yields false.
				isNumberExternal = string.IsNullOrWhiteSpace(number.Replace("+", "").Trim('*')) || number.Replace("+", "").Trim('*').Length > dialingPlan.InternalLength;
			}

			return isNumberExternal;
		}
        public string NormalizeNumberFromPbxToCaller(string guidDomain, string pbxNumber)
		{
			return NormalizeNumber(guidDomain, pbxNumber, EDialingPlanRuleType.Call, EDialingPlanRuleDirection.Out);
		}
		public string NormalizeNumberFromCallerToPbx(string guidDomain, string dialedNumber)
        {
			return NormalizeNumber(guidDomain, dialedNumber, EDialingPlanRuleType.Call, EDialingPlanRuleDirection.In);
		}
        private bool IsValidExtensionOrDid(string number)
        {
			// Only exactly 4 or exactly 10 ASCII digits pass.
			return Regex.IsMatch(number, @"^([0-9]{4}|[0-9]{10})$");
		}
        public string NormalizeNumberForReverse(string guidDomain, string number)
        {
			try
			{
				CDialingPlan dialingPlan = GetByDomain(guidDomain, true);
				// From here on the catch returns the normalized number, because number has been
				// reassigned.
				number = NormalizeNumberFromPbxToCaller(guidDomain, number);

				if (IsValidExtensionOrDid(number)) return number;

				// Keeps only the last InternalReverseLength characters. With 9, "0033612345678"
				// becomes "612345678".
				if (number != null && number.Length > dialingPlan.InternalReverseLength)
					number = number.Substring(number.Length - dialingPlan.InternalReverseLength);
				
				return number;
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);

				return number;
			}
		}
        public string NormlizeNumberForSms(string guidDomain, string number)
        {
			try
			{
				CDialingPlan dialingPlan = GetByDomain(guidDomain, true);
				number = NormalizeNumberFromCallerToPbx(guidDomain, number);

				// With ExternalPrefix "9", InternationalPrefix "00" and LocalCountryPrefix "33",
				// "900441234" becomes "441234". "90612345678" takes the else branch and becomes
				// "33" + "612345678".
				string prefix = dialingPlan.ExternalPrefix + dialingPlan.InternationalPrefix;
				if (number.StartsWith(prefix))
				{
					number = number.Substring(prefix.Length);
				}
				else
				{
					// Drops the first two characters and puts LocalCountryPrefix in front. A
					// number shorter than two characters throws, and the catch returns it
					// unchanged.
					number = dialingPlan.LocalCountryPrefix + number.Substring(2);
				}

				CLogger.Info("NormlizeNumberForSms : Domain : " + guidDomain + " Number : " + number);
				return number;
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);

				return number;
			}
		}
        public string NormalizeNumber(string guidDomain, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true)
        {
        	try
			{
				// The plan is fetched before any checks, so an empty or null domain still creates
				// a cache entry under "".
				CDialingPlan dialingPlan = GetByDomain(guidDomain, useCache);
				string normalizedNumber = "";
				bool wasTransformed = false;

				if (string.IsNullOrEmpty(number))
				{
					return "";
				}

				// "sip:" may appear anywhere, but "urn:" and "tel:" only at the start. Such
				// numbers bypass all filtering and rules, and only the urn and tel schemes are
				// removed.
				if (number.IndexOf("sip:") >= 0 || number.IndexOf("urn:") == 0 || number.IndexOf("tel:") == 0)
				{
					number = number.Replace("urn:", string.Empty);
					number = number.Replace("tel:", string.Empty);
					return number;
				}

				if (number == ETWSGlobalName.Vm.ToString())
				{
					number = ResolveVmNumber(guidDomain, "", number);
				}

				// Removes everything except word characters, dots, "@", "-", "+", "*", "#" and
				// brackets; the loop below then keeps only digits, a leading "+", "*" or "#", and
				// "(" or ")" past the first position.
				number = Regex.Replace(number, "[^\\w\\.@+*#()\\[\\]-]", "");
				// Square brackets are mapped to parentheses, which the loop below keeps.
				number = number.Replace('[', '(').Replace(']', ')');

				// For example, "+33(0)1-23" after the regex keeps "+33(0)123". The parentheses
				// survive here so that rule patterns can match them, and ApplyDialingPlanRules
				// removes them afterwards.
				for (int i = 0; i < number.Length; i++)
				{
					if (char.IsDigit(number[i]) || ((number[i] == '+' || number[i] == '*' || number[i] == '#') && i == 0) ||
						(number[i] == '(' && i > 0) || (number[i] == ')' && i > 0))
					{
						normalizedNumber += number[i].ToString();
					}
				}

				// Without a domain, the filtered number is returned with no rules applied.
				if (string.IsNullOrEmpty(guidDomain)) return normalizedNumber;

				// Unless the parameter is set, short inbound numbers are treated as internal
				// extensions and skip the rules. A missing plan throws here, and the catch returns
				// number as far as it was rewritten.
				if (!DialingPlanForShortNumber && normalizedNumber.Length <= dialingPlan.InternalLength && direction == EDialingPlanRuleDirection.In)
					return normalizedNumber;

                normalizedNumber = ApplyDialingPlanRules(type, direction, dialingPlan, normalizedNumber, wasTransformed);

                return normalizedNumber;
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);

				return number;
			}
		}
		/// <summary>
		/// Takes the rules matching this direction and type in ascending Priority order. Only the
		/// first rule that matches is applied. When none match, a fallback for calls that depends
		/// on the direction is used. On an exception, the source as far as processed is returned.
		/// </summary>
		private string ApplyDialingPlanRules(EDialingPlanRuleType type, EDialingPlanRuleDirection direction, CDialingPlan dialingPlan, string normalizedNumber, bool wasTransformed)
		{
			string source = normalizedNumber;

			try
			{
				IList<CDialingPlanRule> rules = dialingPlan.DialingPlanRules.Where(r => r.Direction == direction && r.Type == type).OrderBy(r => r.Priority).ToList();
				if (rules != null && rules.Count > 0)
				{
					foreach (CDialingPlanRule rule in rules)
					{
						CDialingPlanRule transformRule = TransformRule(rule, dialingPlan);

						string pattern = null;
						// A pattern wrapped in square brackets is a raw regex with the brackets
						// removed. Any other pattern is matched literally at the start of the
						// number. For example, Pattern "00" with Value "+" turns "0033..." into
						// "+33...".
						if (transformRule.Pattern.Length > 2 && transformRule.Pattern[0] == '[' && transformRule.Pattern[transformRule.Pattern.Length - 1] == ']')
						{
							// Substring(1) drops the "[" and Remove(Length - 2) drops the "]". For
							// "[abc]", Substring(1) gives "abc]" and Remove(3) gives "abc".
							pattern = transformRule.Pattern.Substring(1).Remove(transformRule.Pattern.Length - 2);
						}
						else
						{
							pattern = @"^" + Regex.Escape(transformRule.Pattern);
						}

						if (Regex.IsMatch(source, pattern))
						{
							// Every match of the pattern is replaced, and Value may use group
							// references such as $1.
							source = Regex.Replace(source, pattern, transformRule.Value);
							wasTransformed = true;
							break;
						}
					}
				}

				source = source.Replace("(", "").Replace(")", "");

				// Outbound fallback for numbers longer than InternalLength that no rule matched:
				// strip the plan's Remove prefix if present, then prepend Add.
				if (type == EDialingPlanRuleType.Call && direction == EDialingPlanRuleDirection.Out && !wasTransformed && source.Length > dialingPlan.InternalLength)
				{
					if (!string.IsNullOrWhiteSpace(dialingPlan.Remove) && source.StartsWith(dialingPlan.Remove))
					{
						source = source.Remove(0, dialingPlan.Remove.Length);
					}

					if (!string.IsNullOrWhiteSpace(dialingPlan.Add))
					{
						source = dialingPlan.Add + source;
					}
				}

				// Inbound fallback: a leading "+" becomes InternationalPrefix, the own-country
				// prefix is stripped, then ExternalPrefix is prepended. With "00", "33" and "0",
				// "+33612345678" becomes "0033612345678", then "612345678", then "0612345678".
				if (type == EDialingPlanRuleType.Call && direction == EDialingPlanRuleDirection.In && !wasTransformed && source.Length > dialingPlan.InternalLength)
				{
					source = Regex.Replace(source, @"^\+", dialingPlan.InternationalPrefix);
					source = Regex.Replace(source, @"^" + dialingPlan.InternationalPrefix + dialingPlan.LocalCountryPrefix, "");

					source = dialingPlan.ExternalPrefix + source;
				}
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
			}

			return source;
		}
        /// <summary>
        /// Applies the rules of one named plan, chosen among all of the domain's plans including
        /// PBX-linked ones, which bypasses the cache. The number is not filtered first. If no plan
        /// matches the Guid, the input comes back unchanged.
        /// </summary>
        public string NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true)
		{
			string normalizedNumber = number;

			try
			{
				bool wasTransformed = false;

				CDialingPlan[] dialingPlans = GetAllByDomain(guidDomain);
				if (dialingPlans == null || dialingPlans.Length == 0)
				{
					return normalizedNumber;
				}

				CDialingPlan dialingPlan = null;
				foreach (CDialingPlan _dialingPlan in dialingPlans)
				{
					if (_dialingPlan.Guid == guidDialingPlan)
					{
						dialingPlan = _dialingPlan;
						break;
					}
				}

				if (dialingPlan == null)
				{
					return normalizedNumber;
				}

                normalizedNumber = ApplyDialingPlanRules(type, direction, dialingPlan, normalizedNumber, wasTransformed);
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
			}

			return normalizedNumber;
		}
		/// <summary>
		/// Acts only on the Vm keyword and returns any other number as given.
		/// </summary>
		public string ResolveVmNumber(string guidDomain, string guidUserOrDomain, string number)
		{
			string normalizedNumber = number;

			if (number == ETWSGlobalName.Vm.ToString())
			{
				//0 returns domain VM and 1 returns User VM
				CToken token = null;
				// An empty second argument, or one equal to the domain, selects the domain's
				// voicemail. Any other value is looked up as a user token.
				if (string.IsNullOrWhiteSpace(guidUserOrDomain) || guidDomain == guidUserOrDomain)
				{
					//0
					guidUserOrDomain = guidDomain;
				}
				else
				{
					//1
					token = CContext.Controllers.Tokens.GetTokenByUser(guidUserOrDomain);
				}

				if (token != null)
				{
					//user VM
					normalizedNumber = CContextSvc.Services.Toolkit(guidDomain).TWS_NormalizeNumber(token.Guid, number);
				}
				else
				{
					//domain VM
					normalizedNumber = CContext.Controllers.Parameters.GetValue(ETWSGlobalName.Vm.ToString(), "", guidUserOrDomain, KDomainLevelParam.NormalizedNumber);
				}
			}

			return normalizedNumber;
		}
		/// <summary>
		/// Resolves the Vm, Cli and System keywords in that order, then normalizes the result in
		/// the inbound direction. An empty Cli parameter falls back to the user's voicemail number.
		/// </summary>
		public string ResolveNumber(string guidDomain, string guidUser, string number)
		{
			if (number == ETWSGlobalName.Vm.ToString())
			{
				number = ResolveVmNumber(guidDomain, guidUser, number);
			}

			if (number == ETWSGlobalName.Cli.ToString())
			{
				number = CContext.Controllers.Parameters.GetValue(ETWSGlobalName.Cli.ToString(), "", guidUser, null);
				number = string.IsNullOrWhiteSpace(number) ? ResolveVmNumber(guidDomain, guidUser, ETWSGlobalName.Vm.ToString()) : number;
			}

			if (number == ETWSGlobalName.System.ToString())
			{
				number = CContext.Controllers.User.GetActualOutNumber(guidUser);
			}

			return NormalizeNumberFromCallerToPbx(guidDomain, number);
		}
		private void OnUpdateDialPlanController(string obj)
		{
			// The cache is keyed by domain, so the changed plan is found by its Guid; the null
			// entries of domains without a plan are passed over. Plans that were never cached are ignored.
			string key = dictActiveDialingPlans.Values.Where(dp => dp != null && dp.Guid == obj).Select(dp => dp.DomainGuid).FirstOrDefault();

			if (key != null)
			{
				// Reloads from the database, bypassing the cache. The entry gets whatever unlinked
				// plan the domain now has, which may be null.
				dictActiveDialingPlans[key] = GetByDomain(key, false);
			}
		}
		/// <summary>
		/// Only the domain entry holding this plan is removed, and the next GetByDomain for that
		/// domain queries the database again.
		/// </summary>
		private void OnDialingPlanDelete(string obj)
		{
			string key = dictActiveDialingPlans.Values.Where(dp => dp != null && dp.Guid == obj).Select(dp => dp.DomainGuid).FirstOrDefault();

			if (key != null)
			{
				dictActiveDialingPlans.Remove(key);
			}
		}
		/// <summary>
		/// Queries when the cache is bypassed, when the key is missing, or when the stored value is
		/// null. Only plans without a PBX link qualify, and the result may be null.
		/// </summary>
		public CDialingPlan GetByDomain(string guidDomain, bool useCache)
		{
			try
			{
				if (guidDomain == null) guidDomain = "";

				lock (this)
				{
					if (!useCache || !dictActiveDialingPlans.ContainsKey(guidDomain) || dictActiveDialingPlans[guidDomain] == null)
					{
						dictActiveDialingPlans[guidDomain] = CContext.Database.Queryable<CDialingPlan>().Where(dp => dp.DomainGuid == guidDomain && dp.GuidPbxLink == null).FirstOrDefault();
					}
				}
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
			}

			return dictActiveDialingPlans[guidDomain];
		}
		public CDialingPlan[] GetAllByDomain(string guidDomain)
		{
			try
			{
				// Unlike GetByDomain, this includes PBX-linked plans and does not cache. It
				// returns null on failure.
				return CContext.Database.Queryable<CDialingPlan>().Where(dp => dp.DomainGuid == guidDomain).ToArray();
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);

				return null;
			}
		}
		//-----------------------------------------------------------------------------------------------------
		private CResult<CDialingPlan> GetDefaultDialingPlan(string countryCode)
		{
			CResult<CDialingPlan> result = new CResult<CDialingPlan>();

			try
			{
				// For example, country code "33" reads ConfigPath\Dialplans\33.xml, and "+1.xml"
				// is used whenever that file is missing. Failures are reported through
				// ErrorMessage.
				string strDirectory = CContext.ConfigPath + @"\" + "Dialplans" + @"\";
				string strFileName = strDirectory + countryCode + ".xml";
				string strFileNameDefault = strDirectory + "+1.xml";
				string _content = File.ReadAllText(File.Exists(strFileName) ? strFileName : strFileNameDefault);
				CDialingPlan _dialingPlan = new CDialingPlan()
				{
					DialingPlanRules = Parse(_content, EDialingPlanRuleType.Call)
				};

				result.Result = _dialingPlan;
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
				result.ErrorMessage = exception.Message;
			}

			return result;
		}
		/// <summary>
		/// Each child of the root is one rule, and an element named "Inbound" gives In while any
		/// other name gives Out. A missing IdRule gets a new lowercase Guid and a missing Priority
		/// becomes 0. A Priority that is not an integer throws FormatException.
		/// </summary>
		private List<CDialingPlanRule> Parse(string _content, EDialingPlanRuleType _type)
		{
			List<CDialingPlanRule> _rules = new List<CDialingPlanRule>();
			XDocument xDoc = XDocument.Parse(_content);
			XElement root = xDoc.Root;
			foreach (XElement xRule in root.Elements())
			{
				_rules.Add(new CDialingPlanRule()
				{
					Guid = xRule.Elements().Where(e => e.Name.LocalName == "IdRule").Select(e => e.Value).FirstOrDefault() ?? Guid.NewGuid().ToString().ToLower(),
					Name = xRule.Elements().Where(e => e.Name.LocalName == "Name").Select(e => e.Value).FirstOrDefault(),
					Priority = xRule.Elements().Where(e => e.Name.LocalName == "Priority").Select(e => int.Parse(e.Value)).FirstOrDefault(),
					Pattern = xRule.Elements().Where(e => e.Name.LocalName == "Pattern").Select(e => e.Value).FirstOrDefault(),
					Value = xRule.Elements().Where(e => e.Name.LocalName == "Value").Select(e => e.Value).FirstOrDefault(),
					Direction = xRule.Name.LocalName == "Inbound" ? EDialingPlanRuleDirection.In : EDialingPlanRuleDirection.Out,
					Type = _type
				});
			}

			return _rules;
		}
		public CResult<CDialingPlan> CreateDefault(string guidDomain, int internalLength, string localCountryPrefix, string externalPrefix, string internationalPrefix)
		{
			CResult<CDialingPlan> result = new CResult<CDialingPlan>();

			try
			{
				// The country file is chosen by localCountryPrefix.
				CResult<CDialingPlan> defaultResult = GetDefaultDialingPlan(localCountryPrefix);
				defaultResult.ThrowIfError();
				CDialingPlan dialingplan = defaultResult.Result;

				dialingplan.DomainGuid = guidDomain;
				dialingplan.InternalLength = internalLength;
				dialingplan.LocalCountryPrefix = localCountryPrefix;
				dialingplan.ExternalPrefix = externalPrefix;
				dialingplan.InternationalPrefix = internationalPrefix;
				dialingplan.Remove = "";
				dialingplan.Add = "";
				dialingplan.InternalReverseLength = 9;
				// For example, internalLength 4 gives "####".
				dialingplan.InternalPattern = "".PadLeft(internalLength, '#');

				result = Save(dialingplan);
			}
			catch (Exception exception)
			{
				result.ErrorMessage = exception.Message;
				CLogger.Error(exception);
			}

			return result;
		}
		public CResult<CDialingPlan> Save(CDialingPlan dialingPlan)
		{
			CResult<CDialingPlan> result = new CResult<CDialingPlan>();

			try
			{
				if (dialingPlan.DialingPlanRules != null)
				{
					foreach (CDialingPlanRule dialingPlanRule in dialingPlan.DialingPlanRules)
					{

						// Rules without a Guid get one before saving, matching the lowercase
						// format Parse uses.
						if (string.IsNullOrWhiteSpace(dialingPlanRule.Guid))
						{
							dialingPlanRule.Guid = Guid.NewGuid().ToString().ToLower();
						}
					}
				}


				result = CContext.Database.Save(dialingPlan);

				if (result.Result != null)
				{
					// This is the DialingPlan update the constructor subscribes to, so cached
					// copies of this plan are reloaded.
					CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DialingPlan, result.Result.Guid, true);
				}
			}
			catch (Exception exception)
			{
				result.ErrorMessage = exception.Message;
				CLogger.Error(exception);
			}

			return result;
		}
		public CResult Delete(string[] guidsDialingPlans)
		{
			CResult result = new CResult();

			try
			{
				result = CContext.Database.Delete<CDialingPlan>(guidsDialingPlans);
				// Throws on failure, so the delete notification is sent only after a successful
				// database delete.
				result.ThrowIfError();

				CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DialingPlanDelete, guidsDialingPlans);
			}
			catch (Exception exception)
			{
				result.ErrorMessage = exception.Message;
				CLogger.Error(exception);
			}

			return result;
		}
		public int ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content)
		{
			try
			{
				// Get dialing plan
				CDialingPlan dialingPlan = GetByDomain(guidDomain, false);

				// Parse xml
				List<CDialingPlanRule> dpRules = Parse(content, type);

				// Merge rules
				if (dialingPlan.DialingPlanRules == null)
				{
					dialingPlan.DialingPlanRules = new List<CDialingPlanRule>();
				}

				// All existing rules of this type, in both directions, are replaced by the
				// imported set. The result of Save is not checked.
				dialingPlan.DialingPlanRules.RemoveAll(dpr => dpr.Type == type);
				dialingPlan.DialingPlanRules.AddRange(dpRules);

				// Save
				Save(dialingPlan);

				return 0;
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
				return -10;
			}
		}
		public int ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type)
		{
			try
			{
				// A missing domain or plan throws, which makes the method return -1.
				CDomain domain = CContext.Database.Queryable<CDomain>().Where(d => d.Guid == guidDomain).FirstOrDefault();
				CDialingPlan _diallingPlan = GetByDomain(guidDomain, false);

				Configuration _configuration = new Configuration();
				foreach (CDialingPlanRule dpr in _diallingPlan.DialingPlanRules)
				{
					if (dpr.Type == type)
					{
						if (dpr.Direction == EDialingPlanRuleDirection.Out)
						{
							_configuration.TWS_Rules_In.AddTWS_Rules_InRow(dpr.Guid, dpr.Name, dpr.Priority, dpr.Pattern, dpr.Value);
						}
						else if (dpr.Direction == EDialingPlanRuleDirection.In)
						{
							_configuration.TWS_Rules_Out.AddTWS_Rules_OutRow(dpr.Guid, dpr.Name, dpr.Priority, dpr.Pattern, dpr.Value);
						}
					}
				}

				_configuration.AcceptChanges();

				// Written to ConfigPath\Configs\<domain name>.xml.
				_configuration.WriteXml(CContext.ConfigPath + @"\" + "Configs" + @"\" + domain.Name + ".xml");

				return 0;
			}
			catch (Exception exception)
			{
				CLogger.Error(exception);
				return -1;
			}
		}
	}
}
