/*
 * Switches audio routing between hands-free and regular audio devices, but only for Action-type
 * call actions.
 */
using System;
using TWS_Logger;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia_Mobile.ViewModels.Main.CallManager.Actions
{
    internal class HandsFree : CActionCall
    {
        public HandsFree(string value) : base(value)
        {
        }


        /// <summary>
        /// Any other action type does nothing; exceptions are logged and swallowed, so the caller
        /// gets no failure signal.
        /// </summary>
        public override void Go(bool status)
        {
            try
            {
                if (this.GetCallActionType() == ECallActionType.Action)
                {
                    // A false value does not just turn hands-free off; it actively selects the
                    // regular audio devices.
                    if (status)
                    {
                        this.GetSoftphone().ActivateHandsFreeDevices();
                    }
                    else
                    {
                        this.GetSoftphone().ActivateAudioDevices();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
