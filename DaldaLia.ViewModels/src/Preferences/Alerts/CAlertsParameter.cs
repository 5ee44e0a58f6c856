/*
 * Holds the alert preferences as observable flags that the UI binds to. Command_Alerts serialises
 * the whole object to JSON and stores it in the Alerts parameter. Command_ChangeAlerterPosition
 * reads a display and a position from any object by reflection and writes them to their own
 * parameters.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Sharpnado.Tasks;
using ZenvoTec.Enums;

namespace DaldaLia.ViewModels.Preferences.Alerts
{
    public class CAlertsParameter : ObservableObject
    {
        #region Constructeurs

        #endregion Constructeurs

        #region Attributs

        private bool _isIncomingCallSoundAlert;
        private bool _isIncomingCallInCallQueueSoundAlert;
        private bool _isAddChatSoundAlert;
        private bool _isShowQueueOnCall;
        private bool _isAuthorizedEmailNotification;
        private RelayCommand _command_Alerts;
        private RelayCommand<object> _command_ChangeAlerterPosition;
        #endregion Attributs

        #region Properties

        /// <summary>
        /// JsonIgnore keeps this command out of the JSON written by onAlerts.
        /// </summary>
        [JsonIgnore]     
        public RelayCommand Command_Alerts
        {
            // Created on first read with ?? and reused afterwards.
            get => _command_Alerts = _command_Alerts ?? new RelayCommand(onAlerts);
        }

        /// <summary>
        /// Every setter raises PropertyChanged even when the value does not change. Nothing is
        /// saved until Command_Alerts runs.
        /// </summary>
        public bool IsIncomingCallSoundAlert
        {
            get => _isIncomingCallSoundAlert;
            set
            {
                _isIncomingCallSoundAlert = value;
                RaisePropertyChanged("IsIncomingCallSoundAlert");
            }
        }
        public bool IsIncomingCallInCallQueueSoundAlert
        {
            get => _isIncomingCallInCallQueueSoundAlert;
            set
            {
                _isIncomingCallInCallQueueSoundAlert = value;
                RaisePropertyChanged("IsIncomingCallInCallQueueSoundAlert");
            }
        }
        public bool IsAddChatSoundAlert
        {
            get => _isAddChatSoundAlert;
            set
            {
                _isAddChatSoundAlert = value;
                RaisePropertyChanged("IsAddChatSoundAlert");
            }
        }
        public bool IsShowQueueOnCall
        {
            get => _isShowQueueOnCall;
            set
            {
                _isShowQueueOnCall = value;
                RaisePropertyChanged("IsShowQueueOnCall");
            }
        }
        public bool IsAuthorizedEmailNotification
        {
            get => _isAuthorizedEmailNotification;
            set
            {
                _isAuthorizedEmailNotification = value;
                RaisePropertyChanged("IsAuthorizedEmailNotification");
            }
        }

   
        public RelayCommand<object> Command_ChangeAlerterPosition
        {
            get
            {
                if (_command_ChangeAlerterPosition == null)
                {
                    _command_ChangeAlerterPosition = new RelayCommand<object>(onChangeAlerterPosition);
                }
                return _command_ChangeAlerterPosition;
            }
        }
        #endregion Properties

        #region Méthodes


        private void onChangeAlerterPosition (object obj)
        {
            // The argument must have public properties named ScreenDisplay and ScreenPosition
            // holding these enum types. If one is missing, GetProperty returns null and the
            // GetValue call throws.
            EScreenDisplay x = (EScreenDisplay)obj.GetType().GetProperty("ScreenDisplay").GetValue(obj);
            EScreenPosition xPos = (EScreenPosition)obj.GetType().GetProperty("ScreenPosition").GetValue(obj);

            // The display is set before the position, and each is stored as a separate parameter.
            ViewModelLocator.Parameters.ScreenDisplay.TypedValue = x;
            ViewModelLocator.Parameters.ScreenPosition.TypedValue = xPos;
        }

        private void onAlerts()
        {
            // All the flags are saved together as one JSON string.
            ViewModelLocator.Parameters.Alerts.TypedValue = JsonConvert.SerializeObject(this);
        }
        #endregion Méthodes
    }
}
