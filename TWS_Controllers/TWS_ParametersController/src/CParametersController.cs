using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_ParametersController
{
	/// <summary>
	/// Parameters over the database: a CParameter row is the definition of a parameter and holds
	/// its install-level value in DefaultValue; a CTargetedParameter row holds the value set for
	/// one domain, group, parameters group or user (GuidWho). A value is read from the narrowest
	/// level that has one: the target itself, then (for a user) the groups holding the user, then
	/// the user's domain, then the install value, then the caller's default.
	/// </summary>
	public class CParametersController : IParametersController
	{
		/// <summary>
		/// Levels a parameter value can be set at (CParameter.Level tells the narrowest one).
		/// </summary>
		private const int LEVEL_INSTALL = 0;
		private const int LEVEL_DOMAIN = 1;
		private const int LEVEL_GROUP = 2;
		private const int LEVEL_USER = 3;

		/// <summary>
		/// How long a value read from the database is served from the cache.
		/// </summary>
		private static readonly TimeSpan CACHE_TIME = TimeSpan.FromSeconds(60);

		private readonly object _cacheLock = new object();
		private Dictionary<string, KeyValuePair<DateTime, string>> _valuesCache;

		public CParametersController()
		{
			_valuesCache = new Dictionary<string, KeyValuePair<DateTime, string>>();
		}

		#region Definitions

		public CParameter[] GetAll()
		{
			return CContext.Database.Queryable<CParameter>().ToArray();
		}

		public CParameter[] GetByApplication(string applicationShortName)
		{
			string guidApplication = CTwsApplicationsGuids.Get(applicationShortName) ?? applicationShortName;
			return CContext.Database.Queryable<CParameter>().Where(p => p.ApplicationGuid == guidApplication).ToArray();
		}

		public CTargetedParameter[] GetTargetedParametersByParameter(string guidParameter, string guidDomain)
		{
			CTargetedParameter[] targetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where(tp => tp.ParameterGuid == guidParameter && tp.DomainGuid == guidDomain).ToArray();
			foreach (CTargetedParameter targetedParameter in targetedParameters)
			{
				targetedParameter.GuidWhoLabel = getLabel(targetedParameter.GuidWho, targetedParameter.GuidWhoType);
			}
			return targetedParameters;
		}

		public CResult<CParameter> Save(CParameter parameter)
		{
			CResult<CParameter> result = CContext.Database.Save(parameter);
			clearCache();
			return result;
		}

		public CResult<CTargetedParameter> SaveTargetedParameter(CTargetedParameter targetedParameter)
		{
			CResult<CTargetedParameter> result = new CResult<CTargetedParameter>();
			try
			{
				// A target holds one value per parameter: an existing row for the same target is
				// replaced rather than doubled.
				if (string.IsNullOrEmpty(targetedParameter.Guid))
				{
					CTargetedParameter existing = CContext.Database.Queryable<CTargetedParameter>().FirstOrDefault(tp => tp.ParameterGuid == targetedParameter.ParameterGuid && tp.GuidWho == targetedParameter.GuidWho);
					if (existing != null)
					{
						targetedParameter.Guid = existing.Guid;
					}
				}
				result = CContext.Database.Save(targetedParameter);
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			clearCache();
			return result;
		}

		/// <summary>
		/// Deletes the parameters' definitions and the values set for them.
		/// </summary>
		public CResult Delete(string[] guidsParameters)
		{
			CResult result = new CResult();
			try
			{
				string[] guidsTargetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where(tp => guidsParameters.Contains(tp.ParameterGuid)).Select(tp => tp.Guid).ToArray();
				if (guidsTargetedParameters.Length > 0)
				{
					CContext.Database.Delete<CTargetedParameter>(guidsTargetedParameters, 10000).ThrowIfError();
				}
				result = CContext.Database.Delete<CParameter>(guidsParameters, 10000);
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			clearCache();
			return result;
		}

		public CResult DeleteTargetedParameters(string[] guidsTargetedParameters)
		{
			CResult result = CContext.Database.Delete<CTargetedParameter>(guidsTargetedParameters, 10000);
			clearCache();
			return result;
		}

		public string GetDefaultValue(string parameterName)
		{
			CParameter parameter = findParameter(parameterName, null);
			return parameter != null ? parameter.DefaultValue : null;
		}

		#endregion

		#region User parameters

		public CMiniParameter[] GetParametersByUser(string guidToken)
		{
			return parametersByUser(guidToken, p => p.Name);
		}

		/// <summary>
		/// Before version 5 the clients know the parameters by their V4 names: only the
		/// parameters that have one are returned, under it.
		/// </summary>
		public CMiniParameter[] GetParametersByUser(string guidToken, ESystemVersion Version)
		{
			return parametersByUser(guidToken, Version >= ESystemVersion.TWSv5 ? (Func<CParameter, string>)(p => p.Name) : p => p.V4Name);
		}

		/// <summary>
		/// The token's user's parameters that have a name of that kind, under that name.
		/// </summary>
		private CMiniParameter[] parametersByUser(string guidToken, Func<CParameter, string> nameOf)
		{
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			if (string.IsNullOrEmpty(guidUser))
			{
				return null;
			}
			CParameter[] parameters = CContext.Database.Queryable<CParameter>().ToArray().Where(p => !string.IsNullOrEmpty(nameOf(p))).ToArray();
			string[] values = readValues(parameters, guidUser);
			return parameters.Select((p, i) =>
			{
				CMiniParameter miniParameter = toMiniParameter(p, values[i]);
				miniParameter.Name = nameOf(p);
				return miniParameter;
			}).ToArray();
		}

		public int SetParametersForUser(string guidToken, CMiniParameter[] miniParameters)
		{
			string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
			if (string.IsNullOrEmpty(guidUser))
			{
				return (int)EError.tokenNotFound;
			}
			int ret = (int)EError.ok;
			foreach (CMiniParameter miniParameter in miniParameters)
			{
				int saved = SetParameter(guidUser, miniParameter);
				if (saved != (int)EError.ok)
				{
					ret = saved;
				}
			}
			return ret;
		}

		public CMiniParameter GetParameter(string parameterName, string guidWho, string guidDomain)
		{
			CParameter parameter = findParameter(parameterName, null);
			if (parameter == null)
			{
				return null;
			}
			string value = readTargetedValue(parameter, guidWho);
			if (value == null && !string.IsNullOrEmpty(guidDomain))
			{
				value = readTargetedValue(parameter, guidDomain);
			}
			if (value == null)
			{
				value = readValue(parameter, guidWho);
			}
			return toMiniParameter(parameter, value);
		}

		public int SetParameter(string guidUser, CMiniParameter miniParameter)
		{
			if (miniParameter == null || string.IsNullOrEmpty(miniParameter.Name))
			{
				return (int)EError.invalidParameter;
			}
			CResult result = setTargetedValue(miniParameter.Name, guidUser, EGuidType.USER, miniParameter.Value, null);
			return result.Ok ? (int)EError.ok : (int)EError.actionFailed;
		}

		#endregion

		#region Reading

		public T GetSettingValue<T>(string category, string name, T defaultValue)
		{
			return convert(GetSettingValue(category, name, null), defaultValue);
		}

		/// <summary>
		/// The install value of the parameter of that category and name.
		/// </summary>
		public string GetSettingValue(string category, string name, string defaultValue)
		{
			CParameter parameter = CContext.Database.Queryable<CParameter>().Where(p => p.Name == name).ToList().FirstOrDefault(p => p.Category == category);
			return (parameter != null ? parameter.DefaultValue : null) ?? defaultValue;
		}

		public string GetParameterValueByDomain(string guidDomain, string guidApplication, string name, string defaultValue)
		{
			try
			{
				List<CParameter> parameters = CContext.Database.Queryable<CParameter>().Where(p => p.Name == name).ToList();
				// An empty application guid takes the parameter whatever its application.
				CParameter parameter = string.IsNullOrEmpty(guidApplication)
					? parameters.FirstOrDefault()
					: parameters.FirstOrDefault(p => string.Equals(p.ApplicationGuid, guidApplication, StringComparison.OrdinalIgnoreCase));
				if (parameter == null)
				{
					return defaultValue;
				}
				string value = string.IsNullOrEmpty(guidDomain) ? null : readTargetedValue(parameter, guidDomain);
				return value ?? parameter.DefaultValue ?? defaultValue;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return defaultValue;
			}
		}

		public string GetValue(string parameterName, string defaultValue, string guidUserOrDomain = null, string applicationShortName = null)
		{
			return getStoredValue(parameterName, guidUserOrDomain, applicationShortName, true) ?? defaultValue;
		}

		public T GetValue<T>(string parameterName, T defaultValue = default(T), string guidUserOrDomain = null, string applicationShortName = null)
		{
			return GetValue<T>(parameterName, defaultValue, guidUserOrDomain, applicationShortName, true);
		}

		public T GetValue<T>(string parameterName, T defaultValue, string guidUserOrDomain, string applicationShortName, bool useCache)
		{
			return convert(getStoredValue(parameterName, guidUserOrDomain, applicationShortName, useCache), defaultValue);
		}

		#endregion

		#region Writing

		public void SetValueForInstall(string parameterName, string value, string applicationShortName = null)
		{
			CParameter parameter = findParameter(parameterName, applicationShortName) ?? newParameter(parameterName, applicationShortName, LEVEL_INSTALL);
			parameter.DefaultValue = value;
			CContext.Database.Save(parameter).ThrowIfError();
			clearCache();
		}

		public void SetValueForInstall<T>(string parameterName, T value, string applicationShortName = null)
		{
			SetValueForInstall(parameterName, toText(value), applicationShortName);
		}

		public void SetValueForDomain(string parameterName, string guidDomain, string value, string applicationShortName = null)
		{
			setTargetedValue(parameterName, guidDomain, EGuidType.DOMAIN, value, applicationShortName).ThrowIfError();
		}

		public void SetValueForDomain<T>(string parameterName, string guidDomain, T value, string applicationShortName = null)
		{
			SetValueForDomain(parameterName, guidDomain, toText(value), applicationShortName);
		}

		public void SetValueForUser(string parameterName, string guidUser, string value, string applicationShortName = null)
		{
			setTargetedValue(parameterName, guidUser, EGuidType.USER, value, applicationShortName).ThrowIfError();
		}

		public void SetValueForUser<T>(string parameterName, string guidUser, T value, string applicationShortName = null)
		{
			SetValueForUser(parameterName, guidUser, toText(value), applicationShortName);
		}

		public void SetValueForGroup(string parameterName, string guidGroup, string value, string applicationShortName = null)
		{
			setTargetedValue(parameterName, guidGroup, EGuidType.GROUP, value, applicationShortName).ThrowIfError();
		}

		public void SetValueForGroup<T>(string parameterName, string guidGroup, T value, string applicationShortName = null)
		{
			SetValueForGroup(parameterName, guidGroup, toText(value), applicationShortName);
		}

		public void SetValueForParametersGroup(string guidGroup, CMiniParameter miniParameter)
		{
			setTargetedValue(miniParameter.Name, guidGroup, EGuidType.PARAMETERGROUP, miniParameter.Value, null).ThrowIfError();
		}

		public void SetValuesForGroup(string guidGroup, CMiniParameter[] miniParameters)
		{
			foreach (CMiniParameter miniParameter in miniParameters)
			{
				SetValueForParametersGroup(guidGroup, miniParameter);
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The definition of a parameter by name. With an application, the parameter of that
		/// application is taken first, then one bound to no application; without, one bound to
		/// no application first. An unknown short name counts as no application.
		/// </summary>
		private CParameter findParameter(string parameterName, string applicationShortName)
		{
			List<CParameter> parameters = CContext.Database.Queryable<CParameter>().Where(p => p.Name == parameterName).ToList();
			string guidApplication = CTwsApplicationsGuids.Get(applicationShortName);
			CParameter parameter = null;
			if (guidApplication != null)
			{
				parameter = parameters.FirstOrDefault(p => string.Equals(p.ApplicationGuid, guidApplication, StringComparison.OrdinalIgnoreCase));
			}
			return parameter ?? parameters.FirstOrDefault(p => string.IsNullOrEmpty(p.ApplicationGuid)) ?? parameters.FirstOrDefault();
		}

		private CParameter newParameter(string parameterName, string applicationShortName, int level)
		{
			return new CParameter
			{
				Guid = Guid.NewGuid().ToString(),
				Name = parameterName,
				ApplicationGuid = CTwsApplicationsGuids.Get(applicationShortName),
				Level = level,
				ParameterType = EParameterType.REGULAR
			};
		}

		/// <summary>
		/// The stored text of a parameter for a target (null when the parameter or any value for
		/// it is missing), from the cache when allowed.
		/// </summary>
		private string getStoredValue(string parameterName, string guidUserOrDomain, string applicationShortName, bool useCache)
		{
			string key = parameterName + "|" + guidUserOrDomain + "|" + applicationShortName;
			if (useCache)
			{
				lock (_cacheLock)
				{
					KeyValuePair<DateTime, string> cached;
					if (_valuesCache.TryGetValue(key, out cached) && cached.Key > DateTime.UtcNow)
					{
						return cached.Value;
					}
				}
			}
			string value = null;
			try
			{
				CParameter parameter = findParameter(parameterName, applicationShortName);
				if (parameter != null)
				{
					value = readValue(parameter, guidUserOrDomain);
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
			lock (_cacheLock)
			{
				_valuesCache[key] = new KeyValuePair<DateTime, string>(DateTime.UtcNow.Add(CACHE_TIME), value);
			}
			return value;
		}

		/// <summary>
		/// Value of a parameter for a target: its own value, then for a user the value of a group
		/// holding the user and of the user's domain, then the install value.
		/// </summary>
		private string readValue(CParameter parameter, string guidWho)
		{
			return readValues(new[] { parameter }, guidWho)[0];
		}

		/// <summary>
		/// readValue for several parameters at once, with one query for all their values.
		/// </summary>
		private string[] readValues(CParameter[] parameters, string guidWho)
		{
			// The holders of values, from the narrowest level.
			List<string[]> levels = new List<string[]>();
			if (!string.IsNullOrEmpty(guidWho))
			{
				levels.Add(new[] { guidWho });
				CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidWho);
				if (contact != null)
				{
					levels.Add(CContext.Database.Queryable<CGroup>().Where(g => g.UsersGuids.Contains(guidWho)).Select(g => g.Guid).ToArray());
					if (!string.IsNullOrEmpty(contact.DomainGuid))
					{
						levels.Add(new[] { contact.DomainGuid });
					}
				}
			}
			string[] guidsWho = levels.SelectMany(l => l).ToArray();
			string[] guidsParameters = parameters.Select(p => p.Guid).ToArray();
			List<CTargetedParameter> targetedParameters = guidsWho.Length == 0
				? new List<CTargetedParameter>()
				: CContext.Database.Queryable<CTargetedParameter>().Where(tp => guidsWho.Contains(tp.GuidWho) && guidsParameters.Contains(tp.ParameterGuid)).ToList();
			return parameters.Select(p =>
			{
				foreach (string[] level in levels)
				{
					CTargetedParameter targetedParameter = targetedParameters.FirstOrDefault(tp => tp.ParameterGuid == p.Guid && level.Contains(tp.GuidWho));
					if (targetedParameter != null)
					{
						return targetedParameter.Value;
					}
				}
				return p.DefaultValue;
			}).ToArray();
		}

		private string readTargetedValue(CParameter parameter, string guidWho)
		{
			CTargetedParameter targetedParameter = CContext.Database.Queryable<CTargetedParameter>().FirstOrDefault(tp => tp.ParameterGuid == parameter.Guid && tp.GuidWho == guidWho);
			return targetedParameter != null ? targetedParameter.Value : null;
		}

		/// <summary>
		/// Stores the value of a parameter for one target, creating the parameter's definition
		/// when it does not exist yet. The target's domain is kept with the value.
		/// </summary>
		private CResult setTargetedValue(string parameterName, string guidWho, EGuidType guidWhoType, string value, string applicationShortName)
		{
			CResult result = new CResult();
			try
			{
				CParameter parameter = findParameter(parameterName, applicationShortName);
				if (parameter == null)
				{
					int level = guidWhoType == EGuidType.DOMAIN ? LEVEL_DOMAIN : guidWhoType == EGuidType.USER ? LEVEL_USER : LEVEL_GROUP;
					parameter = newParameter(parameterName, applicationShortName, level);
					CContext.Database.Save(parameter).ThrowIfError();
				}
				CTargetedParameter targetedParameter = CContext.Database.Queryable<CTargetedParameter>().FirstOrDefault(tp => tp.ParameterGuid == parameter.Guid && tp.GuidWho == guidWho)
					?? new CTargetedParameter { ParameterGuid = parameter.Guid, GuidWho = guidWho };
				targetedParameter.GuidWhoType = guidWhoType;
				targetedParameter.DomainGuid = getDomainGuid(guidWho, guidWhoType);
				targetedParameter.Value = value;
				result = CContext.Database.Save(targetedParameter);
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			clearCache();
			return result;
		}

		private string getDomainGuid(string guidWho, EGuidType guidWhoType)
		{
			switch (guidWhoType)
			{
				case EGuidType.DOMAIN:
					return guidWho;
				case EGuidType.USER:
					return CContext.Database.Queryable<CContact>().Where(c => c.Guid == guidWho).Select(c => c.DomainGuid).FirstOrDefault();
				case EGuidType.GROUP:
				case EGuidType.PARAMETERGROUP:
					return CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidWho).Select(g => g.DomainGuid).FirstOrDefault();
				default:
					return null;
			}
		}

		private string getLabel(string guidWho, EGuidType guidWhoType)
		{
			switch (guidWhoType)
			{
				case EGuidType.DOMAIN:
					CDomain domain = CContext.Caches.Domain.Get(guidWho);
					return domain != null ? domain.Name : null;
				case EGuidType.USER:
					CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidWho);
					return contact != null ? (contact.Firstname + " " + contact.Lastname).Trim() : null;
				case EGuidType.GROUP:
				case EGuidType.PARAMETERGROUP:
					return CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidWho).Select(g => g.Name).FirstOrDefault();
				default:
					return null;
			}
		}

		private CMiniParameter toMiniParameter(CParameter parameter, string value)
		{
			// Parameters that can be set down to the user level are the ones a user sees and
			// changes.
			return new CMiniParameter
			{
				Name = parameter.Name,
				Value = value,
				IsDisplay = parameter.Level >= LEVEL_USER,
				IsEditable = parameter.Level >= LEVEL_USER
			};
		}

		private void clearCache()
		{
			lock (_cacheLock)
			{
				_valuesCache.Clear();
			}
		}

		private static string toText<T>(T value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Stored text to T; the default when there is no text or it does not convert. Booleans
		/// also take 1/0, enums their names or numbers.
		/// </summary>
		private static T convert<T>(string value, T defaultValue)
		{
			if (value == null)
			{
				return defaultValue;
			}
			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			try
			{
				if (type == typeof(string))
				{
					return (T)(object)value;
				}
				if (string.IsNullOrWhiteSpace(value))
				{
					return defaultValue;
				}
				if (type.IsEnum)
				{
					return (T)Enum.Parse(type, value.Trim(), true);
				}
				if (type == typeof(bool))
				{
					string text = value.Trim();
					if (text == "1") return (T)(object)true;
					if (text == "0") return (T)(object)false;
					return (T)(object)bool.Parse(text);
				}
				return (T)Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		#endregion
	}
}
