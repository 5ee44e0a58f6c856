/*
 * Unmutes a call through the softphone when the action type is VOIP. For every other type the
 * method does nothing, and exceptions are only logged.
 */
using System;
using TWS_Logger;
using ZenvoTec.Enums;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class Unmute : CActionCall
    {
        public Unmute(string value) : base(value) { }

        public override void Go(string value)
        {
            try
            {
                var action = GetCallActionType();
                switch (action)
                {
                    case ECallActionType.VOIP:
                        // The value is passed to the softphone unchanged.
                        GetSoftphone().UnmuteCall(value);
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
