/*
 * Manages the thread's culture and looks up localized strings through the Language resource
 * manager. Every LangHelper constructed is kept in a static list. ChangeCulture checks the
 * requested culture against AllCultures and falls back to en-US. It then sets the culture on the
 * current thread, raises PropertyChanged("Resource") on instances whose user id matches, and fires
 * OnChangedLanguage. The GetString variants share markers: "/!\\" for an empty key, a "#" suffix
 * for a missing key and a "*" suffix for a supplied default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using TWS_Localizing.Languages;

namespace TWS_Localizing
{
    public class LangHelper : INotifyPropertyChanged
    {
		private static string _application = "TWS";
		private static List<Culture> _allCultures;
		private static readonly Language _mResource = new Language();
		/// <summary>
		/// Both constructors add to this list and nothing shown removes from it, so the list keeps
		/// every instance reachable.
		/// </summary>
		private static readonly List<LangHelper> _instances = new List<LangHelper>();
		private CultureInfo _info;
		/// <summary>
		/// The parameterless constructor stores the empty string, which matches ChangeCulture's
		/// default guidUser.
		/// </summary>
		private string _guidUser;

		public static event EventHandler<EventArgs> OnChangedLanguage = null;

		public static List<Culture> AllCultures
		{
			get
			{
				if (_allCultures == null)
				{
					// Built on first access; ChangeCulture accepts only these ids.
					_allCultures = new List<Culture>
					{
						new Culture("English", "en-US"),
						new Culture("Français", "fr-FR"),
					};
				}
				return _allCultures;
			}
		}
		/// <summary>
		/// Computed on each read, so ChangeApplication takes effect at once: "TWS" gives "TWS
		/// Caller".
		/// </summary>
		private static string _appliactionName { get { return _application + " Caller"; } }
		public static string Application { get { return _application; } }
		public static string ApplicationName { get { return _appliactionName; } }
		public static CultureInfo CurrentCulture { get; private set; } = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Reads the thread culture each time, so after ChangeCulture it returns the culture just
		/// set.
		/// </summary>
		public static string DefaultCulture { get { return Thread.CurrentThread.CurrentCulture.Name; } }

		public LangHelper()
		{
			this._info = Thread.CurrentThread.CurrentCulture;
			_instances.Add(this);
			_guidUser = String.Empty;
		}
		public LangHelper(string guidUser)
		{
			this._info = Thread.CurrentThread.CurrentCulture;
			_instances.Add(this);
			_guidUser = guidUser;
		}

		public Language Resource { get { return _mResource; } }
		/// <summary>
		/// Example: "fr_FR" becomes "fr-FR" and is accepted, while "de-DE" is not listed and
		/// becomes "en-US". The culture actually applied is returned.
		/// </summary>
		public static string ChangeCulture(string culture, string guidUser = "")
		{
			if (string.IsNullOrEmpty(culture))
			{
				culture = DefaultCulture;
			}
			culture = culture.Replace("_", "-");
			if (!AllCultures.Any(u => u.CultureId == culture))
			{
				culture = "en-US";
			}
			CurrentCulture = new CultureInfo(culture);
			Thread.CurrentThread.CurrentCulture = CurrentCulture;
			Thread.CurrentThread.CurrentUICulture = CurrentCulture;
			// Must run after the thread culture is set, because notifyAllInstances copies that
			// culture into each matching instance.
			notifyAllInstances(guidUser);
			// Raised with null sender and args.
			OnChangedLanguage?.Invoke(null, null);
			return culture;
		}
		public static void ChangeApplication(string application)
		{
			_application = application;
		}

		private static void notifyAllInstances(string guidUser = "")
		{
			foreach (var instance in _instances)
			{
				if (instance._guidUser == guidUser)
				{
					instance._info = Thread.CurrentThread.CurrentCulture;
					instance.NotifyPropertyChanged("Resource");
				}
			}
		}
		/// <summary>
		/// Fallback order is the resource in the given culture, then defaultValue plus "*", then
		/// text plus "#". Any "[TWS]" is then replaced by productName when one is given.
		/// </summary>
		public static string GetString(string culture, string text, string defaultValue, string productName = "")
		{
			string value = String.Empty;
			if (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(defaultValue))
			{
				value = "/!\\"; return value;
			}
			if (string.IsNullOrEmpty(culture))
			{
				culture = DefaultCulture;
			}
			culture = culture.Replace("_", "-");
			value = Language.ResourceManager.GetString(text, new CultureInfo(culture));
			if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(defaultValue))
			{
				value = defaultValue + "*";
			}
			if (string.IsNullOrEmpty(value))
			{
				value = text + "#";
			}
			if (!string.IsNullOrEmpty(productName))
			{
				value = value.Replace("[TWS]", productName);
			}
			return value;
		}
		public static string GetString(string text, string culture)
		{
			try
			{
				if (string.IsNullOrEmpty(text))
				{
					return "/!\\";
				}
				string value = Language.ResourceManager.GetString(text, new CultureInfo(culture));
				// A value ending in '*' counts as untranslated, so the lookup is retried in
				// DefaultCulture, which is the thread culture.
				if (string.IsNullOrWhiteSpace(value) || value.Last() == '*')
				{
					value = Language.ResourceManager.GetString(text, new CultureInfo(DefaultCulture));
				}
				if (string.IsNullOrWhiteSpace(value) || value.Last() == '*')
				{
					value = text + "#";
				}
				return value;
			}
			catch { }
			return null;
		}
		public static bool ExistsString(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			// Looks up in the resource manager's current UI culture.
			var value = Language.ResourceManager.GetString(text);
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			return true;
		}
		public static string GetString(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return "/!\\";
			}
			// Unlike the other overloads, a missing key returns text unchanged, without "#".
			var value = Language.ResourceManager.GetString(text);
			if (string.IsNullOrEmpty(value))
			{
				return text;
			}
			return value;
		}
		public static string GetString0(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return "/!\\";
			}
			// Only the first space-separated word is looked up. With "Save" mapped to
			// "Enregistrer", "Save file" gives "Enregistrer file". Replace swaps every occurrence
			// of that word.
			var arr = text.Split(' ');
			if (arr == null || arr.Length == 0 || string.IsNullOrEmpty(arr[0]))
			{
				return text;
			}
			string value = Language.ResourceManager.GetString(arr[0]);
			if (string.IsNullOrEmpty(value))
			{
				return text;
			}
			return text.Replace(arr[0], value);
		}
		public static string GetStringFormat(string text, params string[] parameters)
		{
			if (string.IsNullOrEmpty(text))
			{
				return "/!\\";
			}
			string value = Language.ResourceManager.GetString(text);
			// Only null counts as missing here; an empty resource goes through Format and is
			// caught by the empty check below.
			if (value == null)
			{
				return text + "#";
			}
			value = string.Format(value.ToString(), parameters).Trim();
			if (string.IsNullOrEmpty(value))
			{
				return text + "#";
			}
			return value;
		}
		/// <summary>
		/// Changes the whole thread culture as a side effect, using fr-FR when culture is empty,
		/// then formats date in that culture.
		/// </summary>
		public static string GetStringDate(string culture, DateTime date, string guidUser = "")
		{
			if (!string.IsNullOrEmpty(culture))
			{
				ChangeCulture(culture, guidUser);
			}
			else
			{
				ChangeCulture("fr-FR", guidUser);
			}

			return date.ToString();
		}
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	/// <summary>
	/// Pairs a display name with the id that ChangeCulture compares against.
	/// </summary>
	public class Culture
	{
		public Culture() { }
		public Culture(string name, string id)
		{
			CultureName = name;
			CultureId = id;
		}
		public string CultureName { get; set; }
		public string CultureId { get; set; }
	}
}
