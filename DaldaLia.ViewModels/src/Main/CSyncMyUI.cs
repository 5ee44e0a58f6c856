/*
 * Sends a UI synchronisation message to the server: the message type and text are wrapped with the
 * application id, serialised to JSON and sent as a "SyncMyUI" message event using the current
 * user's token.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using GalaSoft.MvvmLight;
using DorsaLix;
using TWS_Logger;
using BrideNor;
using ZenvoTec.Messenger;
using ZenvoTec;
using TWS_Manager;

namespace DaldaLia.ViewModels.Main
{
    public class CSyncMyUI
    {
        public CSyncMyUI()
        {
        }

        public void SendUpdate(string messageType, string message)
        {
            CSyncMyUIMessage syncMyUIMessage = new CSyncMyUIMessage()
            {
                ID = CTwsManager.AppId,
                Message = message,
                MessageType = messageType
            };
            string result = JsonConvert.SerializeObject(syncMyUIMessage);

            // Nothing from the send call is awaited or inspected, so callers get no outcome.
            CWebServicesManager.Instance.Toolkit.TWS_SendMessageEventAsync(ViewModelLocator.CurrentUser.Token.Guid, ViewModelLocator.CurrentUser.Token.UserGuid, "SyncMyUI", "TWS-CAL", result);
        }
    }
}
