/*
 * Forwards a mute request to the softphone for Action-type call actions; other types do nothing.
 */
using System;
using TWS_Logger;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia_Mobile.ViewModels.Main.CallManager.Actions
{
    internal class Mute : CActionCall
    {
        public Mute(string value) : base(value)
        {
        }


        public override void Go(string value)
        {
            try
            {
                if (this.GetCallActionType() == ECallActionType.Action)
                {
                    // The string is passed through unparsed, so its format is whatever MuteCall
                    // accepts, and errors are only logged.
                    this.GetSoftphone().MuteCall(value);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
