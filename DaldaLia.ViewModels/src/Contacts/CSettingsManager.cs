/*
 * View model for the display options of the contacts lists. It holds the current DisplaySettings
 * value and exposes a large-mode flag kept in the user's local settings. It also provides commands
 * to open the settings, change the display mode and close the settings view. On construction it
 * logs its creation and resets DisplaySettings to NONE.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Contacts
{
    /// <summary>
    /// classe qui gere les options de l'affichage des listes
    /// </summary>
    public class CSettingsManager :  ViewModelBase
    {
        #region attributs

        private EDisplaySettings _displaySettings;
        private EDisplaySettings _lastDisplaySettings;
        #endregion

        #region getter/setter

        public EDisplaySettings DisplaySettings
        {
            get
            {
                return this._displaySettings;
            }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value is
                // unchanged.
                this._displaySettings = value;
                this.RaisePropertyChanged("DisplaySettings");
            }
        }

        /// <summary>
        /// indique si l'affichage de la conversation se fait en mode large ou non
        /// </summary>
        public bool DisplayModeLarge
        {
            get
            {
                // There is no backing field: the value is read from and written to
                // UserLocalSettings, so every instance sees the same stored flag.
                return ViewModelLocator.UserLocalSettings.DisplayContactsManagerSettingsLarge;
            }
            set
            {
                ViewModelLocator.UserLocalSettings.DisplayContactsManagerSettingsLarge = value;
                this.RaisePropertyChanged("DisplayModeLarge");
            }
        }
        #endregion

        #region constructeurs
        public CSettingsManager()
        {
            CLogger.Debug("Instanciation de CSettingsManager");
            this.init();
        }
        #endregion

        #region delegates & events
        #endregion

        #region commands
        private RelayCommand _command_CloseSettings;
        public RelayCommand Command_CloseSettings
        {
            get
            {
                if (this._command_CloseSettings == null)
                {
                    // The false argument is MvvmLight's keepTargetAlive flag, so the command holds
                    // only a weak reference to its handler's target.
                    this._command_CloseSettings = new RelayCommand(this.onCloseSettings, false);
                }
                return this._command_CloseSettings;
            }
        }

        private void onCloseSettings()
        {
            // Closing the settings clears both the selected contact and the contact being viewed
            // in the contacts manager.
            ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = null;
            ViewModelLocator.Instance.ContactsManager.ContactsManager.ViewContact = null;
        }


        private RelayCommand _command_ChangeDisplayMode;
        public RelayCommand Command_ChangeDisplayMode
        {
            get
            {
                if (this._command_ChangeDisplayMode == null)
                {
                    this._command_ChangeDisplayMode = new RelayCommand(this.onChangeDisplayMode, false);
                }
                return this._command_ChangeDisplayMode;
            }
        }

        private async void onChangeDisplayMode()
        {
        }

        private RelayCommand<EDisplaySettings> _command_OpenSettings;
        public RelayCommand<EDisplaySettings> Command_OpenSettings
        {
            get
            {
                if (this._command_OpenSettings == null)
                {
                    // Created lazily like the other commands; the parameter passed by the view is
                    // the EDisplaySettings value to open.
                    this._command_OpenSettings = new RelayCommand<EDisplaySettings>(this.onOpenSettings, false);
                }
                return this._command_OpenSettings;
            }
        }

        private void onOpenSettings(EDisplaySettings displaySettings)
        {
        }

        #endregion

        #region methods

        private void init()
        {
            // The settings state starts from NONE before the messenger is set up.
            this.DisplaySettings = EDisplaySettings.NONE;
            this.initMessenger();
        }

        private void initMessenger()
        {
        }
        #endregion
    }
}
