/*
 * Turns the softphone's smartphone call mode on or off for Action-type call actions, and ignores
 * Hook types.
 */
using System;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using ZenvoTec.Enums;
using DaldaLia.ViewModels.Main.CallManager;

namespace DaldaLia_Mobile.ViewModels.Main.CallManager.Actions
{
    internal class Smartphone : CActionCall
    {
        public Smartphone(string value) : base(value)
        {
        }


        /// <summary>
        /// Nothing is awaited, so the returned task is already complete; exceptions are logged, not
        /// rethrown.
        /// </summary>
        public override async Task GoAsync(bool StateSmartphone)
        {
            try
            {
                switch (GetCallActionType())
                {
                    case ECallActionType.Action:
                        this.GetSoftphone().SmartphoneCallMode(StateSmartphone);
                        break;
                    // Hook, like any unlisted action type, leaves the softphone's mode unchanged.
                    case ECallActionType.Hook:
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
