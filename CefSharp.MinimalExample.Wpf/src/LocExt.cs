/*
 * Binding that reads the indexer entry named by the key from TranslationSource.Instance.
 */
using System.Windows.Data;

namespace CefSharp.MinimalExample.Wpf
{
    public class LocExt : Binding
    {
        public LocExt(string name) : base("[" + name + "]")
        {
            Source = TranslationSource.Instance;
        }
    }
}
