using System.Windows.Controls;


namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_OverrideRule.xaml
    /// </summary>
    public partial class Pref_OverrideRule : UserControl
    {
        public Pref_OverrideRule()
        {
            InitializeComponent();
        }
    }
}
