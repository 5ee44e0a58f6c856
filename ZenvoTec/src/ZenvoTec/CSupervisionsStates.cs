/*
 * Keeps the call colors used for supervision states as a bindable list of three entries. The
 * constructor adds NONE, ONLINE and RINGING in that order. It also subscribes to preference-change
 * messages for the two call-color preferences, and the handler writes each new color into the
 * matching entry. Init builds the shared instance that Get returns; Get gives null before Init.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Enums;

namespace ZenvoTec
{
    public class CSupervisionsStates : ObservableCollection<CSupervisionsState>
    {
        public CSupervisionsStates(string colorOnline, string colorRing)
        {
            // Create item for states none
            Add(new CSupervisionsState
            {
                State = ESupervisionsStates.NONE,
                Color = "#00000000"
            });

            // Create item for states online
            Add(new CSupervisionsState
            {
                State = ESupervisionsStates.ONLINE,
                Color = colorOnline
            });

            // Create item for states ringing
            Add(new CSupervisionsState
            {
                State = ESupervisionsStates.RINGING,
                Color = colorRing
            });

            // Registration is keyed by the preference names, which onColorChanged then matches as
            // the notification text.
            Messenger.CMessengerManager.PREFERENCECHANGED.Receive(this, EPreferences.DeliveredCallColor.ToString(),
                onColorChanged);
            Messenger.CMessengerManager.PREFERENCECHANGED.Receive(this, EPreferences.EstablishedCallColor.ToString(),
                onColorChanged);
        }

        private void onColorChanged(GalaSoft.MvvmLight.Messaging.NotificationMessage<CMiniParameter> obj)
        {
            switch (obj.Notification)
            {
                case "DeliveredCallColor":
                    // Indexing by the enum's int value relies on NONE, ONLINE and RINGING being 0,
                    // 1 and 2, the order the constructor adds them; the message's Content.Value
                    // becomes the new color.
                    this[(int) ESupervisionsStates.RINGING].Color = ((GalaSoft.MvvmLight.Messaging.GenericMessage<CMiniParameter>) obj).Content.Value;
                    break;
                case "EstablishedCallColor":
                    this[(int) ESupervisionsStates.ONLINE].Color = ((GalaSoft.MvvmLight.Messaging.GenericMessage<CMiniParameter>) obj).Content.Value;
                    break;
            }
        }

        #region Singleton

        private static CSupervisionsStates _instance;

        public static void Init(string deliveredCallColor, string establishedCallColor)
        {
            // Arguments are swapped to match the constructor's order: the established-call color
            // goes to ONLINE and the delivered-call color to RINGING, the same pairing
            // onColorChanged uses.
            _instance = new CSupervisionsStates(establishedCallColor, deliveredCallColor);
        }

        public static CSupervisionsStates Get()
        {
            return _instance;
        }

        #endregion
    }

    public class CSupervisionsState : ObservableObject
    {
        private ESupervisionsStates _state;

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public ESupervisionsStates State
        {
            set
            {
                _state = value;
                RaisePropertyChanged(nameof(State));
            }
            get { return _state; }
        }

        private string _color;

        public string Color
        {
            set
            {
                _color = value;
                RaisePropertyChanged(nameof(Color));
            }
            get { return _color; }
        }
    }
}
