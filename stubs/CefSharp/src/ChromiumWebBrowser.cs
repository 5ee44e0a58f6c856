// Stand-in for CefSharp's WPF browser control (not served): it keeps the address it is given and
// shows it as text. No page is loaded or rendered.
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl
    {
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(string), typeof(ChromiumWebBrowser), new PropertyMetadata(null, onAddressChanged));

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public void Load(string url)
        {
            Address = url;
        }

        private static void onAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ChromiumWebBrowser)d).Content = e.NewValue;
        }
    }
}
