/*
 * Ends the wrap-up phase for a connection through the unified client; other action types return
 * without effect.
 */
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using TWS_Logger;
using ZenvoTec.Enums;
using BrideNor;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    internal class WrapUp : CActionCall
    {
        public WrapUp(string value) : base(value) { }

        public override Task GoAsync(CGenericConnection genericConnection)
        {
            // Unlike the other actions, this one resolves its type through the overload that takes
            // the action itself.
            var callActionType = GetCallActionType(this);
            switch (callActionType)
            {
                case ECallActionType.UNIFIED:
                    GetAkioUnified().EndWrapUp(genericConnection.m_connectionId);
                    break;
            }
            // With no try/catch and no async, an exception escapes from GoAsync directly rather
            // than through the returned task, which is otherwise already completed.
            return Task.FromResult(0);
        }
    }
}
