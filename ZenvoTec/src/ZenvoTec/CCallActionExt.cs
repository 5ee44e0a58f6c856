/*
 * Extends the base call-action type with a SIP transfer menu and lets an existing instance take
 * over another's action values.
 */
using System.Collections.ObjectModel;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
    public class CCallActionExt : Telvirex.TWS.GenericClass.CCallAction
    {
        public ObservableCollection<IMenuItem> TransferSipMenu { get; set; }

        /// <summary>
        /// Copies these thirteen action values one by one and leaves TransferSipMenu untouched, so
        /// the same object and its menu stay in place. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public void Update(Telvirex.TWS.GenericClass.CCallAction callAction)
        {
            Release = callAction.Release;
            Answer = callAction.Answer;
            Hold = callAction.Hold;
            UnHold = callAction.UnHold;
            Recover = callAction.Recover;
            Transfer = callAction.Transfer;
            Swaphold = callAction.Swaphold;
            Conference = callAction.Conference;
            Callback = callAction.Callback;
            HoldConference = callAction.HoldConference;
            UnholdConference = callAction.UnholdConference;
            AddToConference = callAction.AddToConference;
            MultiTransfer = callAction.MultiTransfer;
        }
    }
}
