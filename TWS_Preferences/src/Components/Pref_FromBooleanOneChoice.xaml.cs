/*
 * Code-behind for a preference item with a single boolean choice, built entirely on
 * Pref_WrapPanelItem.
 */
using System.Windows;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_FromBooleanOneChoice.xaml
    /// </summary>
    public partial class Pref_FromBooleanOneChoice : Pref_WrapPanelItem
    {
        public Pref_FromBooleanOneChoice()
        {
            InitializeComponent();
        }
    }
}
