/*
 * Shows a message in a small, fixed-size dialog. Open builds the window with the text, centers it
 * on screen and blocks the caller until the button closes it.
 */
using System.Windows;
using QuabeNor;

namespace TWS_Caller_V5
{
    /// <summary>
    /// Logique d'interaction pour MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : WindowBase
    {
        public MessageWindow()
        {
            InitializeComponent();
            // An empty UserControl is set as the WindowBase header.
            Header = new System.Windows.Controls.UserControl();
            this.CanResize = false;
        }

        public static void Open(string message)
        {
            // ShowDialog is modal, so callers such as App's shutdown paths only continue once the
            // user dismisses the window.
            var win = new MessageWindow() { txtMessage = { Text = message }, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen  };
            win.ShowDialog();
        }
        
        private void MyButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
