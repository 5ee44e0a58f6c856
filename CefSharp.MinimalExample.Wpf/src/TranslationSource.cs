using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace CefSharp.MinimalExample.Wpf
{
    /// <summary>
    /// Source of the translated texts bound by LocExt: the indexer gives the text of a key in the
    /// current culture; changing the culture refreshes every bound text.
    /// </summary>
    public class TranslationSource : INotifyPropertyChanged
    {
        private static readonly TranslationSource _instance = new TranslationSource();
        private readonly ResourceManager _resManager = new ResourceManager("CefSharp.MinimalExample.Wpf.Properties.Resources", typeof(TranslationSource).Assembly);
        private CultureInfo _currentCulture = null;

        public static TranslationSource Instance
        {
            get { return _instance; }
        }

        public string this[string key]
        {
            get { return _resManager.GetString(key, _currentCulture); }
        }

        public CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
            set
            {
                if (_currentCulture != value)
                {
                    _currentCulture = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
