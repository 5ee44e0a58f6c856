/*
 * Removes tokens that were never tied to a user once they are more than three minutes old. It runs
 * as a repeatable task with no scheduled time. Clean(string[]) does nothing.
 */
using System;
using System.Linq;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CClean_Token : CTask
    {
        /// <summary>
        /// The lock is static, so Clean calls from different instances run one at a time.
        /// </summary>
        private static readonly object mToken = new Object();

        public override bool IsRepeatable => true;

        public override void Clean()
        {
            lock (mToken)
            {
                try
                {
                    var tokens = CContext.Database.Queryable<CToken>().Where(p => p.UserGuid == null);
                    foreach (var token in tokens)
                    {
                        // A token delivered at 10:00 is kept at 10:02 and deleted at 10:04,
                        // because 10:03 is earlier than 10:04.
                        if (token.DeliveryTime.AddMinutes(3) < DateTime.Now)
                        {
                            var result = CContext.Database.Delete(token);
                            // If one delete fails, a warning is logged and the loop goes on with
                            // the next token.
                            if (result.Ok)
                            {
                                CLogger.Info("supprimé le token non utilisé {0}", token.Guid);
                            }
                            else
                            {
                                CLogger.Warn("le token non utilisé {0} n'a pas pu être supprimé {1}",
                                    token.Guid, result.ErrorMessage);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the pass. It is logged, and the tokens that remain are
                    // left for a later run.
                    CLogger.Error(ex);
                }
            }
        }

        public override void Clean(string[] ids, string userGuid = "")
        {
        }

        public override string GetTime()
        {
            return null;
        }

        public override bool LaunchOnStarted => false;
    }
}
