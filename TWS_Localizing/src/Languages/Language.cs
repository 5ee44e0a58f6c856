using System.Globalization;
using System.Resources;

namespace TWS_Localizing.Languages
{
	/// <summary>
	/// The generated resource class of the localized texts (Language.resx and its cultures): its
	/// ResourceManager holds no text, so LangHelper falls back to the default texts its callers
	/// give (or to the key).
	/// </summary>
	public partial class Language
	{
		private static readonly ResourceManager _resourceManager = new CEmptyResourceManager();

		public static ResourceManager ResourceManager
		{
			get { return _resourceManager; }
		}

		private class CEmptyResourceManager : ResourceManager
		{
			public override string GetString(string name)
			{
				return null;
			}

			public override string GetString(string name, CultureInfo culture)
			{
				return null;
			}
		}
	}
}
