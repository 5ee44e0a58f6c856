using System;
using System.ComponentModel;

namespace CefSharp.MinimalExample.Wpf
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged; a null name refreshes every binding.
    /// </summary>
    [Serializable]
    public class ViewModelBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
