/*
 * Opens a contacts-manager window on request, in one of two window variants. Run subscribes
 * onReceive to the contacts-manager-open message, and opens the "Win" variant at once in
 * smart-attendant mode. The async handler waits for the shared ContactsManager to finish
 * initializing, showing a loading popup meanwhile. open then creates or reuses the window on the
 * UI thread. The Closed handler clears the cached references.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using TWS_Localizing;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DradeNix;
using DaldaLia;

namespace DraviDex
{
    /// <summary>
    /// MEF exports the class under the ILoader contract.
    /// </summary>
    [Export(typeof(ILoader))]
    public class ContactsManagerLoader : ILoader
    {
        /// <summary>
        /// Each field is created on first open and set back to null when its window closes.
        /// </summary>
        private MyContactsManagerWin _contactManagerWindowWin;
        private MyContactsManager _contactManagerWindow;

        #region Methods

        public void Close()
        {
        }

        public void Run(object parameter)
        {
            // Run must be called before any open message is handled.
            CMessengerManager.CONTACTSMANAGER_OPEN.Receive(this, onReceive);

            if(ViewModelLocator.IsSmartAttendant) open(true);
        }

        private async void onReceive(NotificationMessage<string> obj)
        {
            // The tick-based Id lets the matching popup be closed once loading ends.
            var notif = new CNotificationGeneric()
            {
                Id = DateTime.Now.Ticks.ToString(),
                Title = LangHelper.GetString("Loading"),
                Message = "Chargement du gestionnaire de contacts",
                CanManualClose = false,
                OpeningTime = 15,
                DisplayTimer = false,
                DisplayValidationButtons = false,
                DisplayCancelButton = false,
                PlaySound = false,
                NotificationType = RaldaNo.ENotificationType.Loading,
            };

            // The popup appears only when initialization is still pending, so an already-ready
            // manager opens with no flicker.
            if (!ViewModelLocator.Instance.ContactsManager.IsInit) CMessengerManager.OPEN_POPUP.Send(notif);

            // Polls every 500 ms and never times out.
            while (!ViewModelLocator.Instance.ContactsManager.IsInit)
            {
                await Task.Delay(500);
            }

            CNotificationWindow.Close(notif.Id, ENotificationType.Loading);
            
            // Only message content exactly "Win" picks the Win variant; any other content picks
            // the default window.
            open(obj.Content == "Win");
        }

        private void onReceive(string obj)
        {
            open();
        }

        private void open(bool win = false)
        {
            if (win == false)
            {
                // Window work is marshalled to the UI dispatcher, since callers may be on other
                // threads.
                SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                {
                    if (_contactManagerWindow == null)
                    {
                        _contactManagerWindow = new MyContactsManager();
                        _contactManagerWindow.Closed += _contactManagerWindow_Closed;
                    }

                    // Show runs only for a hidden window, while Restore and Activate always run,
                    // bringing an existing window to the front.
                    if (_contactManagerWindow.IsVisible == false)
                    {
                        _contactManagerWindow.Show();
                    }

                    _contactManagerWindow.Restore();
                    _contactManagerWindow.Activate();
                });

                return;
            }

            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                if (_contactManagerWindowWin == null)
                {
                    _contactManagerWindowWin = new MyContactsManagerWin();
                    _contactManagerWindowWin.Closed += _contactManagerWindow_Closed;
                }

                if (_contactManagerWindowWin.IsVisible == false)
                {
                    _contactManagerWindowWin.Show();
                }

                _contactManagerWindowWin.Restore();
                _contactManagerWindowWin.Activate();
            });
        }

        /// <summary>
        /// Both variants share this handler, so closing either one nulls both fields. A closed WPF
        /// window cannot be shown again, so the next open builds a fresh one.
        /// </summary>
        private void _contactManagerWindow_Closed(object sender, EventArgs e)
        {
            _contactManagerWindow = null;
            _contactManagerWindowWin = null;
        }

        #endregion
    }
}
