/*
 * Administers PBX links, Telenor links, callback groups and A5000 and Intelligate directory
 * servers through the shared database context. Each entity has a by-domain query, a save or a
 * delete. Saves refuse records without a domain GUID. Once the database call succeeds, the PBX and
 * Telenor saves and deletes raise update signals so the controller server can refresh its state.
 * The public methods catch their own exceptions and log them: result-returning methods copy the
 * message into ErrorMessage, and array getters return null instead.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using TWS_Interfaces;
using DorsaLix;
using RaldaNo;
using System.Management;
using TWS_Context;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using TWS_Logger;


namespace RenleZo
{
    //APIs implemented by Library AdminController
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Saves a PBX link, first filling in a free TCP port for the port-based PBX types, then
        /// updates the domain's extension parameter and raises an Added or Changed signal, chosen
        /// by the save's WasNew flag and the saved protocol.
        /// </summary>
        public CResult<CPbxLink> SavePbxLink(CPbxLink pbxLink)
        {
            CLogger.Error("No Options parameter set in query");
            CResult<CPbxLink> result = new CResult<CPbxLink>();

            try
            {
                if (string.IsNullOrEmpty(pbxLink.DomainGuid))
                {
                    throw (new CTwsException("Error: No Domain GUID assigned to the PBX link"));
                }

                // Automatic port assignment applies only to these four PBX types; links of any
                // other type are saved with whatever Port they carry.
                if (pbxLink.PbxType == EPbxType.Aud8
                    || pbxLink.PbxType == EPbxType.Aud8Pbx
                    || pbxLink.PbxType == EPbxType.Com1DialINCallback
                    || pbxLink.PbxType == EPbxType.Com1Pbx)
                {
                    // A port of zero is taken as unassigned; a caller-supplied non-zero port is
                    // kept even if another link already uses it.
                    if (pbxLink.Port == 0)
                    {
                        int iPort = -1;
                        // The used ports are gathered from every link of the four port-based types
                        // in all domains, not just this link's domain, so allocated ports stay
                        // unique across the whole database.
                        int[] arrPortsUsed = CContext.Database.Queryable<CPbxLink>()
                            .Where(o => (o.PbxType == EPbxType.Aud8) || (o.PbxType == EPbxType.Aud8Pbx) ||
                                o.PbxType == EPbxType.Com1DialINCallback || o.PbxType == EPbxType.Com1Pbx).Select(o => o.Port).ToArray().OrderBy(o => o).ToArray();
                        // Takes the lowest free port in the inclusive range 7000 to 8000; for
                        // example, with 7000 and 7001 in use and 7002 free, the loop stops at
                        // 7002.
                        for (int iPortIndex = 7000; iPortIndex <= 8000; iPortIndex++)
                        {
                            if (!arrPortsUsed.Contains(iPortIndex))
                            {
                                iPort = iPortIndex;
                                break;
                            }
                        }
                        // When all 1001 ports in the range are already taken, no match is found
                        // and the link is saved with Port set to -1.
                        pbxLink.Port = iPort;
                    }
                }

                // The save result carries the stored record and WasNew, which decides below
                // whether an Added or a Changed signal is raised.
                result = CContext.Database.Save<CPbxLink>(pbxLink);
                // With no stored record in the result, the parameter rewrite and all signals are
                // skipped and the save result is returned as it came back.
                if (result.Result != null)
                {
                    //Convert all Telephone listing and customer reps numbers to legal characters based on the value of EXT_ALPHANUMERIC
                    if (result.Result.Protocol != EProtocol.DorsaLix)
                    {
                        // The extension character rule for the domain is rewritten for every
                        // protocol except DorsaLix. Failures there are logged inside
                        // SetProtocolParameter and do not stop the signals below.
                        SetProtocolParameter(result.Result.DomainGuid, result.Result.Protocol);
                    }

                    //Ask the controller server to update the allowed links filter (only if new, otherwise it was already asked for)
                    if (result.WasNew)
                    {
                        // Only four protocols raise an Added signal; a new link with any other
                        // protocol is stored without notifying the controller server.
                        switch (result.Result.Protocol)
                        {
                            case EProtocol.Intelligate_6:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerIntelligateAdded, result.Result.Guid);
                                break;
                            case EProtocol.TWS_A5000:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerA5000Added, result.Result.Guid);
                                break;
                            case EProtocol.TelenorSD:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorSdAdded, result.Result.Guid);
                                break;
                            case EProtocol.DorsaLix:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DatabaseScannerAdded, result.Result.Guid);
                                break;
                            default:
                                break;
                        }
                    }
                    else //update
                    {
                        // An existing link raises the matching Changed signal for the same four
                        // protocols, carrying the saved link's GUID.
                        switch (result.Result.Protocol)
                        {
                            case EProtocol.Intelligate_6:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerIntelligateChanged, result.Result.Guid);
                                break;
                            case EProtocol.TWS_A5000:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerA5000Changed, result.Result.Guid);
                                break;
                            case EProtocol.TelenorSD:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorSdChanged, result.Result.Guid);
                                break;
                            case EProtocol.DorsaLix:
                                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DatabaseScannerChanged, result.Result.Guid);
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // If the exception comes after the save, the returned result still holds the saved
                // record, now with an error message; a missing domain GUID leaves the fresh, empty
                // result.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Saves a PBX link like SavePbxLink, but leaves Port as supplied and ignores WasNew.
        /// </summary>
        public CResult<CPbxLink> SavePbxLink2(CPbxLink pbxLink)
        {
            CLogger.Error("No Options parameter set in query");
            CResult<CPbxLink> result = new CResult<CPbxLink>();

            try
            {
                if (string.IsNullOrEmpty(pbxLink.DomainGuid))
                {
                    throw (new CTwsException("Error: No Domain GUID assigned to the PBX link"));
                }

                result = CContext.Database.Save<CPbxLink>(pbxLink);
                if (result.Result != null)
                {
                    //Convert all Telephone listing and customer reps numbers to legal characters based on the value of EXT_ALPHANUMERIC
                    if (result.Result.Protocol != EProtocol.DorsaLix)
                    {
                        SetProtocolParameter(result.Result.DomainGuid, result.Result.Protocol);
                    }

                    // Because WasNew is not checked here, a newly inserted link also raises the
                    // Changed signal for its protocol, never an Added one.
                    switch (result.Result.Protocol)
                    {
                        case EProtocol.Intelligate_6:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerIntelligateChanged, result.Result.Guid);
                            break;
                        case EProtocol.TWS_A5000:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerA5000Changed, result.Result.Guid);
                            break;
                        case EProtocol.TelenorSD:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorSdChanged, result.Result.Guid);
                            break;
                        case EProtocol.DorsaLix:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DatabaseScannerChanged, result.Result.Guid);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Rewrites the trailing protocol marker of the domain's EXT_ALPHANUMERIC parameter so it
        /// names the given protocol, and writes it back for that domain.
        /// </summary>
        private void SetProtocolParameter(string guidDomain, EProtocol protocol)
        {
            try
            {
                string sAlphanumeric = CContext.Controllers.Parameters.GetValue(CControllerServer.EXT_ALPHANUMERIC, "", guidDomain, null);
                // A value equal to the empty default passed to GetValue is left alone, so nothing
                // is written for that domain.
                if (sAlphanumeric != "")
                {
                    // The pattern matches a final dash with optional spaces before it and only
                    // spaces, digits or pipes after it. For "abc - 3" and TWS_A5000, " - 3"
                    // becomes "-[s|TWS_A5000]", giving "abc-[s|TWS_A5000]"; a value ending in "]"
                    // does not match and is written back unchanged.
                    sAlphanumeric = Regex.Replace(sAlphanumeric, @"([\s]*-[\s|\d]*)$", "-[s|" + protocol.ToString() + "]");
                    CContext.Controllers.Parameters.SetValueForDomain(CControllerServer.EXT_ALPHANUMERIC, guidDomain, sAlphanumeric);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the calling save still reports success and still
                // raises its update signals.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the given PBX links, then sends every GUID in four signals covering the link
        /// filter, A5000 and Intelligate directory servers, and database scanners, whatever
        /// protocol each link had.
        /// </summary>
        public CResult DeletePbxLinks(string[] guidsPbxLinks)
        {
            CResult result = new CResult();

            try
            {
                result = CContext.Database.Delete<CPbxLink>(guidsPbxLinks);
                // A failed delete throws here, so none of the four signals are sent and the
                // delete's own result gets the exception message.
                result.ThrowIfError();

                //Ask the controller server to update the allowed links filter
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Blacklistupdate, guidsPbxLinks);

                //Ask the controller server to remove the A5000 Directory Servers
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerA5000Removed, guidsPbxLinks);

                //Ask the controller server to remove the Intelligate Directory Servers
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DirectoryServerIntelligateRemoved, guidsPbxLinks);

                //Ask the controller server to remove any Database Scanners that were part of the PbxLinks
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DatabaseScannerRemoved, guidsPbxLinks);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }


            return result;
        }

        /// <summary>
        /// Lists the usernames of user contacts that have at least one device bound to the given
        /// PBX link, for example to show who would be affected by removing it.
        /// </summary>
        public CResult<string[]> GetUsernamesUsedPbxLink(string guidPbxLink)
        {
            CResult<string[]> result = new CResult<string[]>();

            try
            {
                // Every device of a contact is checked, so a user is listed when any of its
                // devices uses the link. Any exception ends up in ErrorMessage.
                result.Result = CContext.Database.Queryable<CContact>().Where(o => o.IsUser == true && o.Devices.Any(d => d.PbxLinkGuid == guidPbxLink)).Select(o => o.UserInfos.Username).ToArray();
                result.ThrowIfError();
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Returns the domain's Telenor links; a domain with none gives an empty array, while a
        /// query failure is logged and gives null.
        /// </summary>
        public CTelenorLink[] GetTelenorLinksByDomain(string guidDomain)
        {
            CTelenorLink[] telenorLinks = null;

            try
            {
                telenorLinks = CContext.Database.Queryable<CTelenorLink>().Where(o => o.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return telenorLinks;
        }

        /// <summary>
        /// Saves a Telenor link after checking its domain GUID, then signals TelenorSmsChanged for
        /// new and existing links alike.
        /// </summary>
        public CResult<CTelenorLink> SaveTelenorLink(CTelenorLink telenorLink)
        {
            CResult<CTelenorLink> result = new CResult<CTelenorLink>();

            try
            {
                if (string.IsNullOrEmpty(telenorLink.DomainGuid))
                {
                    throw (new CTwsException("Error: No Domain GUID assigned to the Telenor Link"));
                }

                result = CContext.Database.Save<CTelenorLink>(telenorLink);

                if (result.Result != null)
                {
                    // Without a stored record in the save result no signal is sent.
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorSmsChanged, result.Result.Guid);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Deletes the given Telenor links and, only if the delete reports no error, signals
        /// TelenorSmsRemoved with the same GUIDs.
        /// </summary>
        public CResult DeleteTelenorLinks(string[] guidsTelenorLinks)
        {
            CResult result = new CResult();

            try
            {
                result = CContext.Database.Delete<CTelenorLink>(guidsTelenorLinks);
                result.ThrowIfError();

                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorSmsRemoved, guidsTelenorLinks);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }


            return result;
        }

        /// <summary>
        /// Returns the domain's callback groups, or null when the query throws.
        /// </summary>
        public CCallbackGroup[] GetCallbackGroupsByDomain(string guidDomain)
        {
            CCallbackGroup[] callbackGroups = null;

            try
            {
                callbackGroups = CContext.Database.Queryable<CCallbackGroup>().Where(o => o.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return callbackGroups;
        }

        /// <summary>
        /// Saves a callback group once its domain GUID is set; no update signal is raised for
        /// callback groups.
        /// </summary>
        public CResult<CCallbackGroup> SaveCallbackGroup(CCallbackGroup callbackGroup)
        {
            CResult<CCallbackGroup> result = new CResult<CCallbackGroup>();

            try
            {
                if (string.IsNullOrEmpty(callbackGroup.DomainGuid))
                {
                    throw (new CTwsException("Error: No Domain GUID assigned to the Callback Group"));
                }

                result = CContext.Database.Save<CCallbackGroup>(callbackGroup);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Deletes callback groups and returns the database result as is, without ThrowIfError and
        /// without an update signal.
        /// </summary>
        public CResult DeleteCallbackGroups(string[] guidsCallbackGroups)
        {
            CResult result = new CResult();

            try
            {
                result = CContext.Database.Delete<CCallbackGroup>(guidsCallbackGroups);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }


            return result;
        }

        /// <summary>
        /// Returns the domain's A5000 directory servers, or null when the query throws.
        /// </summary>
        public CDirectoryServerA5000[] GetDirectoryServersA5000ByDomain(string guidDomain)
        {
            CDirectoryServerA5000[] directoryServersA5000 = null;

            try
            {
                directoryServersA5000 = CContext.Database.Queryable<CDirectoryServerA5000>().Where(o => o.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return directoryServersA5000;
        }

        /// <summary>
        /// Saves an A5000 directory server after the domain check; unlike the PBX link saves, it
        /// sends no update signal.
        /// </summary>
        public CResult<CDirectoryServerA5000> SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000)
        {
            CResult<CDirectoryServerA5000> result = new CResult<CDirectoryServerA5000>();

            try
            {
                if (string.IsNullOrEmpty(directoryServerA5000.DomainGuid))
                {
                    throw (new CTwsException("Error: No Domain GUID assigned to the Callback Group"));
                }

                result = CContext.Database.Save<CDirectoryServerA5000>(directoryServerA5000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Deletes A5000 directory servers and returns the database result unchanged, sending no
        /// signal.
        /// </summary>
        public CResult DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000)
        {
            CResult result = new CResult();

            try
            {
                result = CContext.Database.Delete<CDirectoryServerA5000>(guidsDirectoryServersA5000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }


            return result;
        }

        /// <summary>
        /// Returns the domain's Intelligate directory servers, or null when the query throws.
        /// </summary>
        public CDirectoryServerIntelligate[] GetDirectoryServersIntelligateByDomain(string guidDomain)
        {
            CDirectoryServerIntelligate[] directoryServersIntelligate = null;

            try
            {
                directoryServersIntelligate = CContext.Database.Queryable<CDirectoryServerIntelligate>().Where(o => o.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return directoryServersIntelligate;
        }

        /// <summary>
        /// Saves an Intelligate directory server after the domain check, returning the database
        /// result or, on an exception, a result holding only the error message.
        /// </summary>
        public CResult<CDirectoryServerIntelligate> SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate)
        {
            CResult<CDirectoryServerIntelligate> result = new CResult<CDirectoryServerIntelligate>();

            try
            {
                if (string.IsNullOrEmpty(directoryServerIntelligate.DomainGuid))
                {
                    throw (new CTwsException("Error: No Domain GUID assigned to the Callback Group"));
                }

                result = CContext.Database.Save<CDirectoryServerIntelligate>(directoryServerIntelligate);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }
    }
}
