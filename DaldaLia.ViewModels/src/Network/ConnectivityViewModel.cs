/*
 * Exposes network connectivity for binding. The constructor subscribes to the connection-changed
 * message and then asks the IConnectivity service to check the network. Each message sets
 * IsConnected from its bool content and notifies the UI.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using TWS_Localizing;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Network
{
    public class ConnectivityViewModel : ViewModelBase 
    {

        #region Constructeurs

        public ConnectivityViewModel()
        {
            // Subscribing before the check is requested means a change message sent during that
            // check reaches OnRefreh.
            InitMessenger();
            IsNetworkConnected();
        }
        #endregion Constructeurs

        #region Attributs

        bool _isconnected;

        public bool IsConnected
        {
            get => _isconnected;
            set
            {
                _isconnected = value;
                RaisePropertyChanged("IsConnected");
            }
        }

        string _typeNetwork;

        IConnectivity connectivity;

        #endregion Attributs

        #region Properties

        /// <summary>
        /// The message's bool becomes IsConnected and raises PropertyChanged.
        /// </summary>
        private void OnRefreh(NotificationMessage<bool> obj)
        {
            IsConnected = obj.Content;
        }

        public string TypeNetwork
        {
            get => _typeNetwork;

            set
            {
                _typeNetwork = value;
                RaisePropertyChanged("TypeNetwork");
            }
        }

        #endregion Properties

        #region Public method

         /// <summary>
         /// IsConnected is set by OnRefreh when a message arrives, not by this method.
         /// </summary>
         public void IsNetworkConnected()
        {
            if (connectivity == null)
            {
                SimpleIoc.Default.GetInstance<IConnectivity>().IsNetworkConnected();
            }
        }

        #endregion Public method

        #region Private methode

        private void InitMessenger()
        {
            CMessengerManager.CONNECTION_CNAHGED.Receive(this, OnRefreh);
        }
        #endregion Private methode
    }
}
