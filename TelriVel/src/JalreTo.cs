/*
 * Picks one of two vendor headset managers and forwards call events to it. Init creates a Jabra
 * and a Plantronics manager, records each one's probe result in jabraPresent and
 * plantronicPresent, and returns true if either succeeded. SetActiveDevice must come after Init:
 * it asks the managers whose probes succeeded, Jabra first, whether the named device is theirs,
 * and the one that claims it becomes the target. Every On... call is passed to that target and is
 * dropped while none is chosen.
 */
using System;
using Interop.Plantronics;
using JabraSDK;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ZenvoTec;
using ZenvoTec.Messenger;

namespace TelriVel
{
    public class JalreTo : IHeadsetManager
    {
        #region Variables	        

        #region Setters/Getters
        #endregion Setters/Getters

        #region Public       
        #endregion Public

        #region Private
        /// <summary>
        /// Target of every forwarded call; null until SetActiveDevice finds an owner, and reset to
        /// null by a failed Init or an unclaimed name.
        /// </summary>
        private IHeadsetManager headsetManager;
        private SELDAREX_JabraManager jabraManager;
        private SELDAREX_PlantronicsManager plantronicsManager;
        #endregion Private

        #endregion Variables

        #region Setters/Getters
        /// <summary>
        /// Holds the Jabra manager's Init result; SetActiveDevice asks the Jabra manager only when
        /// this is true.
        /// </summary>
        public bool jabraPresent
        {
            get;
            set;
        }

        public bool plantronicPresent
        {
            get;
            set;
        }
        #endregion Setters/Getters

        #region Public Methods
        public JalreTo()
        {
        }

        /// <summary>
        /// Example: a Jabra probe returning true and a Plantronics probe returning false give
        /// jabraPresent true, plantronicPresent false and a result of true.
        /// </summary>
        public bool Init()
        {
            bool result = false;

            try
            {
                jabraManager = new SELDAREX_JabraManager();

                if (jabraManager != null)
                {
                    // The chained assignment stores the probe result both here and on the manager,
                    // so the two flags agree.
                    jabraManager.jabraPresent = jabraPresent = jabraManager.Init();
                }

                plantronicsManager = new SELDAREX_PlantronicsManager();

                if (plantronicsManager != null)
                {
                    plantronicsManager.plantronicPresent = plantronicPresent = plantronicsManager.Init();
                }
            }
            catch (Exception ex)
            {
                // A throw from either constructor or probe is logged and swallowed; a flag set
                // before it keeps its value and still counts in the result below.
                CLogger.Info("JalreTo()->Init()->Exception: {0}", ex.Message);
            }

            result = jabraPresent || plantronicPresent;

            // Init returns false and clears any active manager when neither vendor's probe
            // succeeded.
            if (!result)
            {
                headsetManager = null;
            }

            return result;
        }

        /// <summary>
        /// Jabra wins when both managers would claim the name, because its check runs first.
        /// </summary>
        public void SetActiveDevice(string name)
        {
            // Cleared first so that an unclaimed name leaves no earlier target, and later call
            // events are dropped.
            headsetManager = null;

            if (jabraPresent && jabraManager.IsMyDevice(name))
            {
                headsetManager = jabraManager;
            }
            else if (plantronicPresent && plantronicsManager.IsMyDevice(name))
            {
                headsetManager = plantronicsManager;
            }
        }
        #endregion Public Methods
        #region Move Towards Existing API for BLM
        /// <summary>
        /// Each forwarding method below does nothing while no target is chosen, through the
        /// null-conditional call.
        /// </summary>
        public void OnMuteCall()
        {
            headsetManager?.OnMuteCall();
        }

        public void OnUnmuteCall()
        {
            headsetManager?.OnUnmuteCall();
        }

        public void OnIcommingCall(int callid)
        {
            headsetManager?.OnIcommingCall(callid);
        }

        public void OnOutgoingCall(int callid)
        {
            headsetManager?.OnOutgoingCall(callid);
        }

        public void OnAnswerCall(int callid)
        {
            headsetManager?.OnAnswerCall(callid);
        }

        public void OnHoldCall(int callid)
        {
            headsetManager?.OnHoldCall(callid);
        }

        public void OnResumeCall(int callid)
        {
            headsetManager?.OnResumeCall(callid);
        }

        public void OnTerminateCall(int callid)
        {
            headsetManager?.OnTerminateCall(callid);
        }
        #endregion Move Towards Existing API for BLM
        #region Private Methods

        #endregion Private Methods
    }
}
