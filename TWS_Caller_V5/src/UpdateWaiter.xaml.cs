/*
 * Shows a progress window during an update. The static Open and Quit methods marshal to the UI
 * thread through the registered dispatcher helper. Each new window subscribes to the updater's
 * download and update progress events. Download progress fills roughly the first half of the bar
 * and install progress the second half.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using QuabeNor;

namespace TWS_Caller_V5
{
    /// <summary>
    /// Logique d'interaction pour UpdateWaiter.xaml
    /// </summary>
    public partial class UpdateWaiter : WindowBase
    {
        /// <summary>
        /// Holds the window most recently created by Open, which Quit closes. A second Open
        /// replaces the reference without closing the earlier window.
        /// </summary>
        private static UpdateWaiter _updateWaiter = null;

        public static void Open()
        {
            SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                _updateWaiter = new UpdateWaiter() { WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen  };
                _updateWaiter.Show();
            });
            
        }

        public static void Quit()
        {
            SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                _updateWaiter?.Close();
            });            
        }

        public UpdateWaiter()
        {
            InitializeComponent();
            Header = new System.Windows.Controls.UserControl();

            // The loading text shows until the first progress event arrives.
            textBox.Text = TWS_Localizing.Languages.Language.Loading;
            Helpers.UpdaterHelper.ProgressDownload += updaterHelper_ProgressDownload;
            Helpers.UpdaterHelper.ProgressUpdate += updaterHelper_ProgressUpdate;
        
        }

        private void updaterHelper_ProgressUpdate(object sender, Helpers.ProgressEventArgs e)
        {
            SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                try
                {                    
                    // Shows the installation text when the sender is a CResult whose WasNew is
                    // true, and the update text otherwise.
                    textBox.Text = sender != null && sender is DorsaLix.CResult && ((DorsaLix.CResult)sender).WasNew ? TWS_Localizing.Languages.Language.InstallationMessage : TWS_Localizing.Languages.Language.UpdateMessage;
                    progressBar.IsIndeterminate = false;
                    // Maps progress onto the upper half of the bar. For example, e.Value 0 gives
                    // 50.5 and 99 gives 100.
                    progressBar.Value = ((e.Value+1) * 0.5) + 50;
                }
                catch (Exception ex)
                {
                    TWS_Logger.CLogger.Error(ex);
                }
            });
        }

        private void updaterHelper_ProgressDownload(object sender, Helpers.ProgressEventArgs e)
        {
            SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                try
                {
                    textBox.Text = sender != null && sender is DorsaLix.CResult && ((DorsaLix.CResult)sender).WasNew ? TWS_Localizing.Languages.Language.InstallationMessage : TWS_Localizing.Languages.Language.UpdateMessage;
                    progressBar.IsIndeterminate = false;
                    // Maps progress onto the lower half of the bar. For example, e.Value 0 gives
                    // 0.5, 49 gives 25 and 99 gives 50.
                    progressBar.Value = ((e.Value+1) * 0.5);
                }
                catch (Exception ex)
                {
                    TWS_Logger.CLogger.Error(ex);
                }
            });
        }
    }
}
