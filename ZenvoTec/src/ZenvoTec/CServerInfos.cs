/*
 * Holds server and supervision status for display and folds it into one status text. Setters store
 * values and raise change notifications, and the ones that feed the status also raise Display so
 * views recompute it. SetEventServiceState turns raw event-server state codes into the connected
 * flag and a readable label. Display reads that flag together with the supervised number and
 * supervision info. Reading Display also sets HasError, so error styling follows the last
 * evaluation.
 */
using GalaSoft.MvvmLight;

namespace ZenvoTec
{
    /// <summary>
    ///     Class CServerInfos.
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    public class CServerInfos : ViewModelBase
    {
        private string _servername;
        private string _ip;
        private string _ipFromServer;
        private string _supervisedNumber;
        private string _eventServerInfos;
        /// <summary>
        /// Three-state: null means connecting or not yet known, which Display shows as Connecting
        /// rather than Error.
        /// </summary>
        private bool? _eventServerConnected;
        private string _supervisionServerInfos;
        private string _addonInfos;
        private bool _hasError;

        /// <summary>
        /// Checks run in order. No supervised number gives MonitorCannotStart. Connection unknown,
        /// or connected with SupervisionServerInfos exactly empty, gives Connecting. Disconnected,
        /// or supervision info blank, null or anything other than 'Connected', gives Error with
        /// HasError set. Otherwise the result is the number itself. E.g. number '1234', connected
        /// true and info 'Connected' gives '1234'; the same with info null passes the Connecting
        /// check and gives Error.
        /// </summary>
        public string Display
        {
            get
            {
                // Reset on every read so a previous error clears; this raises a HasError
                // notification each time Display is evaluated.
                HasError = false;
                if (string.IsNullOrWhiteSpace(SupervisedNumber))
                    return TWS_Localizing.Languages.Language.MonitorCannotStart;
                if (EventServerConnected == null || EventServerConnected == true && SupervisionServerInfos == "")
                    return TWS_Localizing.Languages.Language.Connecting;
                if (EventServerConnected == false || string.IsNullOrWhiteSpace(SupervisionServerInfos) ||
                    SupervisionServerInfos != null && SupervisionServerInfos != "Connected")
                {
                    HasError = true;
                    return TWS_Localizing.Languages.Language.Error;
                }

                return SupervisedNumber;
            }
        }

        public string Servername
        {
            get { return _servername; }
            set
            {
                _servername = value;
                RaisePropertyChanged(nameof(Servername));
            }
        }

        public string Ip
        {
            get { return _ip; }
            set
            {
                _ip = value;
                RaisePropertyChanged(nameof(Ip));
            }
        }

        public string IpFromServer
        {
            get { return _ipFromServer; }
            set
            {
                _ipFromServer = value;
                RaisePropertyChanged(nameof(IpFromServer));
            }
        }

        public string SupervisedNumber
        {
            get { return _supervisedNumber; }
            set
            {
                _supervisedNumber = value;
                RaisePropertyChanged(nameof(SupervisedNumber));
                RaisePropertyChanged(nameof(Display));
            }
        }

        public string EventServerInfos
        {
            get { return _eventServerInfos; }
            set
            {
                _eventServerInfos = value;
                RaisePropertyChanged(nameof(EventServerInfos));
                RaisePropertyChanged(nameof(Display));
            }
        }

        public string SupervisionServerInfos
        {
            get { return _supervisionServerInfos; }
            set
            {
                _supervisionServerInfos = value;
                RaisePropertyChanged(nameof(Display));
                RaisePropertyChanged(nameof(SupervisionServerInfos));
            }
        }

        public string AddonInfos
        {
            get { return _addonInfos; }
            set
            {
                _addonInfos = value;
                RaisePropertyChanged(nameof(AddonInfos));
            }
        }

        public bool HasError
        {
            get { return _hasError; }
            set
            {
                _hasError = value;
                RaisePropertyChanged(nameof(HasError));
            }
        }


        public bool? EventServerConnected
        {
            get { return _eventServerConnected; }
            set
            {
                _eventServerConnected = value;
                RaisePropertyChanged(nameof(EventServerConnected));
                RaisePropertyChanged(nameof(Display));
            }
        }

        /// <summary>
        /// Null or blank input counts as connecting. EventServerConnected goes through several
        /// assignments, each raising notifications: for 'SERVER_EVENT_CONNECTING' it is true, then
        /// false, then null. An unrecognised code leaves it false and EventServerInfos unchanged.
        /// </summary>
        public void SetEventServiceState(string eventServerInfos)
        {
            EventServerConnected = true;
            if (string.IsNullOrWhiteSpace(eventServerInfos))
            {
                eventServerInfos = "SERVER_EVENT_CONNECTING";
            }
            if (eventServerInfos != "SERVER_EVENT_CONNECTED")
            {
                EventServerConnected = false;
            }
            switch (eventServerInfos)
            {
                case "SERVER_EVENT_CONNECTED":
                    EventServerInfos = "Connected";
                    EventServerConnected = true;
                    break;
                case "SERVER_EVENT_DISCONNECTED":
                    EventServerInfos = "Disconnected";
                    EventServerConnected = false;
                    break;
                case "SERVER_EVENT_CONNECTING":
                    EventServerInfos = "Connecting";
                    EventServerConnected = null;
                    break;
            }
        }
    }
}
