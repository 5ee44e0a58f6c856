/*
 * Hosts the alerts preferences page; whenever a hooked element's enabled state changes, it forces
 * an immediate layout pass on that element and logs any exception rather than letting it leave the
 * event handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TWS_Logger;

namespace TWS_Preferences.Pages
{
    /// <summary>
    /// Logique d'interaction pour Alerts.xaml
    /// </summary>
    public partial class Alerts : UserControl
    {
        public Alerts()
        {
            InitializeComponent();
        }

        private void Pref_FromBooleanOneChoice_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (sender is FrameworkElement element)
                {
                    element.UpdateLayout();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
