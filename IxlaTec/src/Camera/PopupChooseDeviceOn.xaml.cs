/*
 * A user control whose button closes the window that hosts it.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxlaTec.Camera
{
    /// <summary>
    /// Logique d'interaction pour PopupChooseDeviceOn.xaml
    /// </summary>
    public partial class PopupChooseDeviceOn : UserControl
    {
        public PopupChooseDeviceOn()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Finds the Window that contains this control and closes it.
        /// </summary>
        private void MyButton_Click(object sender, RoutedEventArgs e)
        {
            Window thisWin = System.Windows.Window.GetWindow(this);
            thisWin.Close();
        }
    }
}
