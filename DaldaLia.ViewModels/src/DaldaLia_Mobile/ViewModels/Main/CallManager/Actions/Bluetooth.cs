/*
 * Turns the softphone's Bluetooth call mode on or off for Action-type call actions, and ignores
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
    internal class Bluetooth : CActionCall
    {
        public Bluetooth(string value) : base(value)
        {
        }


        /// <summary>
        /// Nothing is awaited, so the task is already complete when the method returns; exceptions
        /// are logged and never rethrown.
        /// </summary>
        public override async Task GoAsync(bool StateBluetooth)
        {
            try
            {
                switch (GetCallActionType())
                {
                    case ECallActionType.Action:
                        this.GetSoftphone().BluetoothCallMode(StateBluetooth);
                        break;
                    // Hook, like any unlisted action type, leaves the softphone untouched.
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
