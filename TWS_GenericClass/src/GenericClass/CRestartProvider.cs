/*
 * Runs a provider restart on a background thread: for the Patton PBX type it signals a Brains
 * update for the provider's id through the shared context, otherwise it stops and restarts the
 * provider itself. Shutdown aborts a pending restart thread and waits for it.
 */
using System.Threading;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.GenericClass
{
    public class CRestartProvider
    {
        private IGenericProvider m_Cp;
        private Thread m_pThrRestart;

        public CRestartProvider(IGenericProvider cp)
        {
            m_Cp = cp;            
        }

        public void Restart()
        {
            m_pThrRestart = new Thread(RestartThread);
            // Background, so a restart that is still running does not keep the process alive.
            m_pThrRestart.IsBackground = true;
            m_pThrRestart.Start();
        }

        public void RestartThread()
        {
            if (m_Cp.m_pbxType == EPbxType.Patton)
            {
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Brains, m_Cp.m_Id, true);
            }
            else
            {
                m_Cp.Stop();
                m_Cp.Restart();
            }
        }

        public void Shutdown()
        {
            if (m_pThrRestart != null)
            {
                m_pThrRestart.Abort();
                m_pThrRestart.Join(5000);
                m_pThrRestart = null;
            }
        }
    }
}
