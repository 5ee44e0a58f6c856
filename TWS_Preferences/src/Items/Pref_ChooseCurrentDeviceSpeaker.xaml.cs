/*
 * Speaker volume view whose slider starts at 80 and pushes its value to the bound source while
 * being dragged.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace TWS_Preferences.Items
{
    public partial class Pref_ChooseCurrentDeviceSpeaker
    {
        public Pref_ChooseCurrentDeviceSpeaker()
        {
            InitializeComponent();
            this.slider.Value = 80;
        }

        #region EventHandler
        private void slider_MouseMove(object sender, MouseEventArgs e)
        {
            Slider slider = sender as Slider;
            // Updating only while the left button is held keeps the source following the drag, not
            // plain hovering.
            if (slider != null && e.LeftButton == MouseButtonState.Pressed)
                slider.GetBindingExpression(Slider.ValueProperty).UpdateSource();
        }
        #endregion

    }
}
