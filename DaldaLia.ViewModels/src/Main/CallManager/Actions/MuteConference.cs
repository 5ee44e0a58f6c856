/*
 * Mutes a conference, but only on the softphone: the web-service case and any other type do
 * nothing.
 */
using System;
using TWS_Logger;
using ZenvoTec.Enums;

namespace DaldaLia.ViewModels.Main.CallManager.Actions
{
    /// <summary>
    /// MuteConference
    /// </summary>
    internal class MuteConference : CActionCall
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MuteConference(string value) : base(value)
        {
        }

        /// <summary>
        /// Go
        /// </summary>
        public override void Go()
        {
            try
            {
                // The web-service case is empty, so muting has no effect there.
                switch (GetCallActionType())
                {
                    default:
                        break;

                    case ECallActionType.WebService:
                        break;

                    case ECallActionType.Softphone:
                        GetSoftphone().MuteConference();
                        break;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
