/*
 * Unmutes the softphone conference as a whole when the action type is VOIP. The parameterless Go
 * takes no connection, and other types do nothing.
 */
using System;
using TWS_Logger;
using ZenvoTec.Enums;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class UnmuteConference : CActionCall
    {
        public UnmuteConference(string value) : base(value) { }

        public override void Go()
        {
            try
            {
                var action = GetCallActionType();
                switch (action)
                {
                    case ECallActionType.VOIP:
                        GetSoftphone().UnmuteConference();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged here and never reach the caller.
                CLogger.Error(ex);
            }
        }
    }
}
