/*
 * Code-behind for a speaker device preference item. Its slider handler writes the slider value to
 * the bound source while the user drags with the left mouse button held.
 */
using QuabeNor;
using TWS_Logger;
using TWS_Preferences.Components;
using DaldaLia;

namespace TWS_Preferences.Items
{
    /// <summary>
    /// Logique d'interaction pour Pref_ChooseDeviceSpeaker.xaml
    /// </summary>
    public partial class Pref_ChooseDeviceSpeaker : Pref_WrapPanelItem
    {
        public Pref_ChooseDeviceSpeaker()
        {
            InitializeComponent();
        }
        private void slider_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is System.Windows.Controls.Slider s)
            {
                // Only update values while the mouse is pressed
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    // Pushes the slider's current Value to its binding source on each mouse move,
                    // so the source tracks the value during the drag.
                    s.GetBindingExpression(System.Windows.Controls.Slider.ValueProperty).UpdateSource();
                }
            }
        }


    }
}
