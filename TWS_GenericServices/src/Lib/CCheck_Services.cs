/*
 * A repeatable task that runs when the host starts and, on each Clean pass, walks a fixed sequence
 * of Windows service entries, passing each to TProgram.CallSvc or TProgram.StopSvc. Core services
 * are always requested. Others depend on parameters read through CContext.Controllers.Parameters
 * and on whether certain database tables have rows. A static lock keeps passes from overlapping. A
 * static counter records how many passes finished without an exception.
 */
using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CCheck_Services : CTask
    {
        /// <summary>
        /// Static, so every instance shares one lock and two Clean passes never run their service
        /// sequence at the same time.
        /// </summary>
        private static object mLocker = new object();

        public override bool IsRepeatable => true;
        public override bool LaunchOnStarted => true;

        /// <summary>
        /// Incremented only at the end of a pass that threw nothing, so a failed pass leaves it
        /// unchanged.
        /// </summary>
        private static int nCountStartSvc = 0;
        public static int CountStartSvc => nCountStartSvc;

        /// <summary>
        /// Null means not read yet; after the first read of StartToolkitWebSvc the value is kept
        /// for the process lifetime, so later parameter changes are not seen.
        /// </summary>
        private static bool? bStartToolkitWebSvc = null;
        /// <summary>
        /// Read fresh on every call, with a default of true when the parameter is absent.
        /// </summary>
        private bool GetStartMediaSIS()
        {
            return CContext.Controllers.Parameters.GetValue<bool>(CRaldaNo.CTwsParametasName.PARAMETER_CALL_RECORD_LEGAL, true);
        }
        public static bool StartToolkitWebSvc
        {
            get
            {
                if (bStartToolkitWebSvc == null)
                    bStartToolkitWebSvc = CContext.Controllers.Parameters.GetValue<bool>(CRaldaNo.CTwsParametasName.PARAMETER_LINK_WEB_TOOLKIT, false);  //PARAMETER_LINK_WEB_TOOLKIT
                return bStartToolkitWebSvc.Value;
            }
        }

        public override void Clean()
        {
            lock (mLocker)
            {
                try
                {
                    CLogger.Info("CHECK TOOLKIT SERVICES (VERSION 20/06/2024)..");

                    TProgram.CallSvc(CTwsWindowsServices.Database);
                    TProgram.CallSvc(CTwsWindowsServices.DatabaseFS);
                    TProgram.CallSvc(CTwsWindowsServices.WebApi);
                    TProgram.CallSvc(CTwsWindowsServices.Web);
                    TProgram.CallSvc(CTwsWindowsServices.Event);
                    TProgram.CallSvc(CTwsWindowsServices.Script);
                    // Collects the distinct PbxType values of all CPbxLink rows; Distinct runs in
                    // memory after ToList, e.g. links typed A, A, B yield [A, B] for GetByPbxType.
                    foreach (var svc in CTwsWindowsServices.GetByPbxType(CContext.Database.Queryable<CPbxLink>().Select(l => l.PbxType).ToList().Distinct().ToArray()))
                        TProgram.CallSvc(svc);

                    TProgram.CallSvc(CTwsWindowsServices.Toolkit);
                    TProgram.CallSvc(CTwsWindowsServices.ESearch);
                    TProgram.CallSvc(CTwsWindowsServices.UCC);
                    string turnConfigFile = CContext.Controllers.Parameters.GetValue<string>(CRaldaNo.CTwsParametasName.PARAMETER_TURN_CONFIG_FILE, "");
                    // An empty setting or a path to a missing file skips all three of the
                    // following services.
                    if (!string.IsNullOrEmpty(turnConfigFile) && System.IO.File.Exists(turnConfigFile))
                    {
                        TProgram.CallSvc(CTwsWindowsServices.WebRTC);
                        TProgram.CallSvc(CTwsWindowsServices.RMTAccess);
                        TProgram.CallSvc(CTwsWindowsServices.Files);
                    }
                    TProgram.CallSvc(CTwsWindowsServices.Router);
                    TProgram.CallSvc(CTwsWindowsServices.Flash);
                    TProgram.CallSvc(CTwsWindowsServices.Cloud);

                    // True if any link has Protocol 7 or any contact has a device with Protocole
                    // 6; contacts whose Devices is null are skipped rather than throwing.
                    bool isPjsip = CContext.Database.Queryable<CPbxLink>().Any(s => (int)s.Protocol == 7) || CContext.Database.Queryable<CContact>().Any(c => c.Devices != null && c.Devices.Any(d => (int)d.Protocole == 6));

                    if (isPjsip) TProgram.CallSvc(CTwsWindowsServices.PJSIP);

                    // With no CBotsGroup rows this whole block is skipped, so Media, Conference,
                    // AppSharing and MediaSIP are neither called nor stopped.
                    if (CContext.Database.Queryable<CBotsGroup>().Count() > 0)
                    {
                        // When true, Media, Conference and AppSharing are stopped before MediaSIP
                        // and PJSIP are called, so the two groups are not requested together.
                        if (GetStartMediaSIS())//PARAMETER_CALL_RECORD_LEGAL
                        {
                            TProgram.StopSvc(CTwsWindowsServices.Media);
                            TProgram.StopSvc(CTwsWindowsServices.Conference);
                            TProgram.StopSvc(CTwsWindowsServices.AppSharing);
                            TProgram.CallSvc(CTwsWindowsServices.MediaSIP);
                            TProgram.CallSvc(CTwsWindowsServices.PJSIP);
                        }
                        else
                        {
                            TProgram.StopSvc(CTwsWindowsServices.MediaSIP);
                            // PJSIP is stopped only when isPjsip is false, so this stop never
                            // undoes the call made above for PJSIP links or devices.
                            if (!isPjsip) TProgram.StopSvc(CTwsWindowsServices.PJSIP);
                            TProgram.CallSvc(CTwsWindowsServices.Media);

                            TProgram.CallSvc(CTwsWindowsServices.Conference);
                            string[] vis = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.VIS, EGuidType.App);
                            // AppSharing is called only when at least one authorized user guid
                            // exists for the VIS app; a null or empty result stops it.
                            if (vis != null && vis.Length > 0)
                            {
                                TProgram.CallSvc(CTwsWindowsServices.AppSharing);
                            }
                            else
                            {
                                TProgram.StopSvc(CTwsWindowsServices.AppSharing);
                            }
                        }
                    }

                    // Each optional service from here on is called only when its table has rows,
                    // and is never stopped when the table is empty.
                    if (CContext.Database.Queryable<CDirectoryServerIntelligate>().Count() > 0)
                    {
                        TProgram.CallSvc(CTwsWindowsServices.Atns);
                    }

                    if (CContext.Database.Queryable<CRecorderConfig>().Count() > 0)
                    {
                        TProgram.CallSvc(CTwsWindowsServices.Recorder);
                    }

                    if (CContext.Database.Queryable<CTelenorLink>().Count() > 0)
                    {
                        TProgram.CallSvc(CTwsWindowsServices.Telenor);
                    }

                    if (CContext.Database.Queryable<CDirectoryServerA5000>().Count() > 0)
                    {
                        TProgram.CallSvc(CTwsWindowsServices.Browser);
                    }
                    nCountStartSvc++;

                    CLogger.Info("FINISH CHECK TOOLKIT SERVICES with counter {0}", nCountStartSvc);

                }
                catch (Exception e)
                {
                    // Any exception skips the rest of the sequence and the counter increment; the
                    // lock is still released on leaving the lock block.
                    CLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// This overload takes ids and a user guid but does nothing.
        /// </summary>
        public override void Clean(string[] ids, string userGuid = "")
        {

        }

        public override string GetTime()
        {
            // Returns null.
            return null;
        }
    }
}
