/*
 * MEF-exported loader that shows the statistics window MyView and reuses one instance while it
 * exists. Run(true) opens the window at once on the UI thread, and closing a window opened that
 * way closes every other application window and shuts the application down. Any other parameter
 * only registers for the STATS_OPEN message, whose window just clears the field when closed.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;
using QuabeNor;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using BelteVel.StatsManager;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

namespace BelteVel
{
    [Export(typeof(ILoader))]
    public class StatsAdminLoader : ILoader
    {
        /// <summary>
        /// The window this loader shows; both Closed handlers clear it so the next open builds a
        /// new one.
        /// </summary>
        private MyView _myView;
        /// <summary>
        /// Static, so shared by all loaders; taken around each window in the close-everything loop.
        /// </summary>
        private static readonly object _locker = new object();

        #region --- Methods ---

        public void Close()
        {
            // The view is touched only on the UI thread; nothing happens if no window is open.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                this._myView?.Close();
            }
            );
        }

        public void Run(Object parameter)
        {
            // true opens now; any other value, null included, only registers the message handler.
            if (parameter is bool open && open)
            {
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                    {
                        this.open();
                    }
                );
                return;
            }

            //Show StatsAdminView
            CMessengerManager.STATS_OPEN.Receive(this, this.onOpen);

            return;
        }

        #endregion --- Methods ---

        #region --- GestionRibbonStats ---

        private void onOpen(string obj)
        {
            if (_myView == null)
            {
                _myView = new MyView();

                _myView.Closed += _myView_Closed;
            }

            // Shown only when hidden; Restore and Activate then bring an existing window back and
            // to the front.
            if (!_myView.IsVisible)
            {
                _myView.Show();
            }

            _myView.Restore();

            _myView.Activate();
        }

        private void _myView_Closed(object sender, EventArgs e)
        {
            _myView = null;
        }

        /// <summary>
        /// Like onOpen except for the Closed handler, which here ends the application; a window
        /// already created keeps the handler it was created with.
        /// </summary>
        private void open()
        {
            if (_myView == null)
            {
                _myView = new MyView();

                _myView.Closed += _catchAll_Closed;
            }

            if (!_myView.IsVisible)
            {
                _myView.Show();
            }

            _myView.Restore();

            _myView.Activate();
        }

        #endregion --- GestionRibbonStats ---

        #region --- CatchAll ---


        #region --- onClose ---

        private void _catchAll_Closed(object sender, EventArgs e)
        {
            _myView = null;

            foreach (Window window in Application.Current.Windows)
            {
                lock (_locker)
                {
                    // The window being closed is skipped.
                    if (window != (sender as Window))
                    {
                        WindowBase wBase = window as WindowBase;
                        if (wBase != null)
                        {
                            // WindowBase instances are closed through their own Close, and
                            // continue skips the plain Window.Close.
                            wBase.Close();
                            continue;
                        }
                        window.Close();
                    }
                }
            }

            //Double-check app close.
            Application.Current.Shutdown();
        }



        #endregion --- onClose ---

        #endregion --- CatchAll ---
    }
}
