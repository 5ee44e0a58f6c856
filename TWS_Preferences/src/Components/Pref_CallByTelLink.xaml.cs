/*
 * Code-behind for a preference control that only loads its XAML and carries the
 * PreferenceDisplayBehavior attribute.
 */
using System.Windows.Controls;
using QuabeNor.Behavior;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_CallByTelLink.xaml
    /// </summary>
    [PreferenceDisplayBehavior()]
    public partial class Pref_CallByTelLink : UserControl
    {
        public Pref_CallByTelLink()
        {
            InitializeComponent();
        }
    }
}
