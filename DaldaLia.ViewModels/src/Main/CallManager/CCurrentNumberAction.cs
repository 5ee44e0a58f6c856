/*
 * Places an outgoing softphone call to a fixed out number and then redirects it to the number
 * passed to MakeCall. The constructor subscribes to generic call events and MakeCall stores the
 * target and dials. The event handler single-step transfers the matching connection on the given
 * device once it is reported HELD.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using RaldaNo;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Main.CallManager
{
    internal class CCurrentNumberAction
    {
        private readonly ISoftphone _softphone;
        private readonly string _deviceNumber;
        private readonly string _outNumber;
        private string _toNumber;

        /// <summary>
        /// The subscription starts here, before MakeCall, so any event handled earlier sees
        /// _toNumber still null.
        /// </summary>
        public CCurrentNumberAction(ISoftphone softphone, string deviceNumber, string outNumber)
        {
            _softphone = softphone;
            _deviceNumber = deviceNumber;
            _outNumber = outNumber;
            CLogger.Debug("device=" + _deviceNumber + " outNumber=" + _outNumber);
            CMessengerManager.GENERICEVENT_CALL.Receive(this, onReceiveGenericCall);
        }

        /// <summary>
        /// Dials _outNumber, not toNumber; toNumber is only kept for the transfer made when the
        /// connection reaches HELD.
        /// </summary>
        public void MakeCall(string toNumber)
        {
            _toNumber = toNumber;
            CLogger.Debug("MakeCall outNumber=" + _outNumber + " device=" + _deviceNumber + " toNumber=" + _toNumber);
            _softphone.MakeCall(_outNumber, null);
        }

        private void onReceiveGenericCall(NotificationMessage<CGenericCCo[]> message)
        {
            try
            {
                // A connection matches when it is on _deviceNumber and its first user's public
                // number equals _outNumber; the same test first picks the CCo and then the
                // connection inside it. Example: a connection on device D whose m_Users[0] has
                // public number O is chosen, while null or empty user arrays never match.
                var cco = message.Content.Where(u => u.m_Connections != null && u.m_Connections.Any(v => v.m_deviceNumber == _deviceNumber && v.m_Users != null && v.m_Users.Length != 0 && v.m_Users[0] != null && v.m_Users[0].m_publicUserNumber == _outNumber)).FirstOrDefault();
                var connection = cco?.m_Connections.Where(u => u.m_deviceNumber == _deviceNumber && u.m_Users != null && u.m_Users.Length != 0 && u.m_Users[0] != null && u.m_Users[0].m_publicUserNumber == _outNumber).FirstOrDefault();
                CLogger.Debug("connState=" + connection?.m_currentState.ToString() + " outNumber=" + _outNumber + " _toNumber=" + _toNumber);
                if (connection != null && connection.m_currentState == EConnectionState.HELD)
                {
                    _softphone.SingleStepTransfer(connection.m_connectionId, _deviceNumber, _toNumber);
                }
                else if (connection != null && (connection.m_currentState == EConnectionState.ESTABLISHED || connection.m_currentState == EConnectionState.cleared))
                {
                    // The subscription is dropped once the call is established, or cleared when it
                    // fails, is refused or is abandoned before that.
                    CMessengerManager.GENERICEVENT_CALL.Unreceive(this, onReceiveGenericCall);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return;
        }

    }
}
