/*
 * Exposes telephony operations as WCF service methods that check a caller token, bind to a device,
 * and pass the request to the current call monitor, returning its result as an int code. Most
 * methods run the same gate in order: InitContext on the token, InitDeviceContext on the token's
 * domain and device when a token object exists, then IsPhoneAuthorized and IsMyDevice, with each
 * failure mapped to an error code. The ByDefaultDevice variants check only the token and then act
 * on the defaultDevice field, returning an invalid-parameter code when it is empty. Instance state
 * such as token, contact, defaultDevice, forwardNumber and CurrentMonitor is read only after these
 * init calls, and the divert methods swap CurrentMonitor around their own device lookups.
 */
using System;
using System.Linq;
using Telvirex.TWS.GenericClass;
using DorsaLix;
using TWS_Context;
using System.ServiceModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel.Channels;
using System.Runtime.Remoting.Messaging;
using Telvirex.TWS.Toolkit;
using System.Collections.Concurrent;

namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        #region WCF 

        /// <summary>
        /// Reports or acts on the alternate-call state of a given device after the full token,
        /// device and ownership gate, returning the monitor's status as an int.
        /// </summary>
        public int TWS_AlternateCallActive(string tokenGuid, string szDevice)
        {
            // InitContext must come first: the token, contact and monitor fields read below are
            // used only after it reports Ok, and a failed token returns eINVALID_TOKEN before any
            // device work.
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // The device context is built only when a token object exists; with a null token the
            // method goes straight to the authorization checks. A failed InitDeviceContext is
            // turned into a code by parsing its ErrorMessage with EErrorParser.
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            // IsPhoneAuthorized is always called with false as its third argument in this class;
            // it and IsMyDevice must both pass, and either failure returns eINVALID_ACCESS without
            // reaching the monitor.
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);            
            if (!IsMyDevice(szDevice))            
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // The monitor's return value is cast straight to int, so the caller receives the
            // monitor's own status number.
            return (int)CurrentMonitor.AlternateCallActive(szDevice);
        }

        /// <summary>
        /// Takes no device argument, so neither InitDeviceContext nor IsPhoneAuthorized nor
        /// IsMyDevice runs; the defaultDevice field, read after InitContext succeeds, is the device
        /// acted on.
        /// </summary>
        public int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            return (int)CurrentMonitor.AlternateCallActive(defaultDevice);
        }

        /// <summary>
        /// Returns the ToPhone value of the first document that GetMyDocumentsByTypeWithAcls yields
        /// for the current contact, or an empty string. Every failed check and every exception also
        /// yields the empty string, so callers cannot tell a failure from a missing number.
        /// </summary>
        public string TWS_GetBisNumber(string tokenGuid, string szDevice)
        {
            string Number = String.Empty;
            try
            {
                // InitContext is called with false here, unlike the int-returning methods; each
                // failed gate below returns the still-empty Number instead of an error code.
                CResult rInitctx = InitContext(tokenGuid, false);
                if (!rInitctx.Ok) return Number;
                if (token != null && !InitDeviceContext(token.DomainGuid, szDevice).Ok) return Number;
                if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) return Number;
                if (!IsMyDevice(szDevice)) return Number;
                //Chemin d'accès au numéro
                if (CContext.Database.Queryable<CContact>().First(x => x.Guid == contact.Guid) != null)
                {
                    // Access list passed to the document query: the user entry prefixed "u|" and
                    // the domain entry prefixed "d|". For a contact with Guid G and DomainGuid D
                    // the array is {"u|G", "d|D"}.
                    List<string> lstDomains = new List<string>();
                    lstDomains.Add("u|" + contact.Guid);
                    lstDomains.Add("d|" + contact.DomainGuid);
                    List<CDocument> docs = CContext.Database.GetMyDocumentsByTypeWithAcls(contact.Guid, contact.PersonGuid, lstDomains.ToArray(), 1, 1, RaldaNo.EActionType.LIST, false);
                    // Only element 0 is read; a null list, an empty list or a null first element
                    // leaves Number empty.
                    if (docs != null && docs.Count > 0 && docs[0] != null)
                    {
                        Number = docs[0].ToPhone;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the context or database calls is logged with its message and
                // swallowed, and the method then returns Number as it stands.
                TWS_Logger.ClTrace.WriteLine("GetBisNumber() : DorsaLix.dll is missing ?", e.Message);
            }
            return Number;
        }

        /// <summary>
        /// MakeCall callBack action : Returns the number to join.
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="szDevice"></param>
        /// <returns></returns>
        public int TWS_Bis(string tokenGuid, string szDevice)
        {
            // Same gate as the other device methods: token, then device context when a token
            // exists, then authorization and ownership.
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // The number is fetched through the public TWS_GetBisNumber, which runs InitContext
            // again with false and repeats the device checks; on the MakeCall path an empty result
            // is passed through as is.
            var szNumber = TWS_GetBisNumber(tokenGuid, szDevice);
            // If WebService Account has GoBackPath : make a callback
            // to same user devices waiting on Tap Point
            if (!string.IsNullOrEmpty(forwardNumber) && forwardNumber != defaultDevice)
                return TWS_MakeCallbackByDefaultDevice(tokenGuid, forwardNumber, CurrentMonitor.GetBisNumber(szDevice));
            else// Wait a new call to szNumber
                return (int)CurrentMonitor.MakeCall(szDevice, szNumber);
        }

        public int TWS_BisByDefaultDevice(string tokenGuid)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (string.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            // Unlike TWS_Bis, the number is passed through NormalizeNumber before MakeCall, and
            // the forwardNumber route is not considered.
            string szNumber = TWS_GetBisNumber(tokenGuid, defaultDevice);
            szNumber = NormalizeNumber(szNumber);
            return (int)CurrentMonitor.MakeCall(defaultDevice, szNumber);
        }

        public int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice)
        {
            // Both InitContext and InitDeviceContext receive
            // EWhereToExecute.IfSIPCallAnswerFromCaller here, as in the other answer and
            // consultation methods.
            CResult rInitctx = InitContext(tokenGuid,true,SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            //check device
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // GenericSipMonitor : answer a call on a Flash (not declared at WebService startup)
            if (this.CurrentMonitor.GetType() == typeof(CSipTLKMonitor))
            {
                // Entered only when the current monitor is the SIP toolkit monitor: the monitor
                // for the contact's first device protocol and domain is fetched, and szCall is
                // rewritten only if that monitor is of a different type.
                IGenericMonitor monitor = getGenericMonitor(contact.Devices[0].Protocole, contact.DomainGuid);
                if (monitor.GetType() != typeof(CSipTLKMonitor))
                {
                    CGenericConnection connectionFromCaller = null;
                    // Scans each call object on the device for the first connection whose id
                    // starts with szCall; the length check keeps Substring from throwing on
                    // shorter ids. For szCall "12", an id "1234" matches and an id "1" is skipped.
                    CGenericCCo[] ccos = monitor.QueryGenericCCosByDevice(szDevice);
                    if (ccos != null && ccos.Length > 0)
                    {
                        foreach (CGenericCCo cco in ccos)
                        {
                            if (cco.m_Connections != null && cco.m_Connections.Length > 0)
                            {
                                connectionFromCaller = cco.m_Connections
                                    .Where(x => x.m_connectionId.Length >= szCall.Length &&
                                        x.m_connectionId.Substring(0, szCall.Length) == szCall)
                                    .FirstOrDefault();
                            }
                            // Breaking here keeps the match, because the next object's
                            // FirstOrDefault would reassign connectionFromCaller and could set it
                            // back to null.
                            if (connectionFromCaller != null)
                            {
                                break;
                            }
                        }
                    }
                    if (connectionFromCaller != null && connectionFromCaller.m_Users != null &&
                        connectionFromCaller.m_Users.Length > 0 && connectionFromCaller.m_Users[0] != null)
                    {                                                
                        // The id becomes "SIP/" plus the first user's public number plus "/" plus
                        // the connection start time in UTC ticks, for example
                        // "SIP/1001/638000000000000000". With no matching connection or user,
                        // szCall stays as given.
                        szCall = "SIP" + "/" + connectionFromCaller.m_Users[0].m_publicUserNumber
                            + "/" + connectionFromCaller.m_timeStart.ToUniversalTime().Ticks.ToString();
                    }
                }
            }            
            // The current monitor, not the one fetched above, answers the call using the possibly
            // rewritten id.
            return (int)CurrentMonitor.AnswerCall(szCall, szDevice);
        }

        /// <summary>
        /// Same gate as TWS_AnswerCall, including the IfSIPCallAnswerFromCaller option, but takes
        /// no call id; the monitor answers the queued call on the device.
        /// </summary>
        public int TWS_AnswerCallQueued(string tokenGuid, string szDevice)
        {
            CResult rInitctx = InitContext(tokenGuid, true, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            //check device
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.AnswerCallQueued(szDevice);
        }

        /// <summary>
        /// Token check only, still with IfSIPCallAnswerFromCaller, then the queued call is answered
        /// on defaultDevice.
        /// </summary>
        public int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid)
        {
            CResult rInitctx = InitContext(tokenGuid, true, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            return (int)CurrentMonitor.AnswerCallQueued(defaultDevice);
        }

        public int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom)
        { 
            // InitContext uses its default arguments here, while the InitDeviceContext call below
            // passes IfSIPCallAnswerFromCaller.
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // szFrom is passed to the monitor as given; it is not resolved or normalized.
            return (int)CurrentMonitor.AutoAnswerCallFrom(szDevice, szFrom);
        }

        /// <summary>
        /// Token check only; auto-answer is armed on defaultDevice for calls from szFrom.
        /// </summary>
        public int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            return (int)CurrentMonitor.AutoAnswerCallFrom(defaultDevice, szFrom);
        }

        /// <summary>
        /// Runs the full device gate, then asks the monitor to call back the given call on the
        /// device.
        /// </summary>
        public int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.CallbackConnection(szCall, szDevice);
        }

        /// <summary>
        /// Like TWS_CallbackConnection, but without a call id; the monitor works on the device's
        /// active connection.
        /// </summary>
        public int TWS_CallbackConnectionActive(string tokenGuid, string szDevice)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.CallbackConnectionActive(szDevice);
        }

        /// <summary>
        /// Full gate, then the monitor clears the named call on the device.
        /// </summary>
        public int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.ClearConnection(szCall, szDevice);
        }

        /// <summary>
        /// Only szDevice goes through the context, authorization and ownership checks;
        /// szOtherDevice is passed to the monitor as given.
        /// </summary>
        public int TWS_ConferenceClearConnection(string tokenGuid, string szCall, string szDevice, string szOtherDevice)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.ConferenceClearConnection(szCall, szDevice, szOtherDevice);
        }

        /// <summary>
        /// Full gate, then the monitor clears whichever connection is active on the device.
        /// </summary>
        public int TWS_ClearConnectionActive(string tokenGuid, string szDevice)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.ClearConnectionActive(szDevice);
        }

        /// <summary>
        /// Same steps and result as TWS_ClearConnectionActiveByDefaultDevice: token check, empty
        /// check, then ClearConnectionActive on defaultDevice.
        /// </summary>
        public int TWS_ClearActiveCallByDefaultDevice(string tokenGuid)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            return (int)CurrentMonitor.ClearConnectionActive(defaultDevice);
        }

        public int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            return (int)CurrentMonitor.ClearConnectionActive(defaultDevice);
        }

        /// <summary>
        /// Only the active device is checked; the held call and held device are passed to the
        /// monitor as given.
        /// </summary>
        public int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szActiveDev);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szActiveDev, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // An IsMyDevice failure returns -1 here instead of the eINVALID_ACCESS code that the
            // other checks return.
            if (!IsMyDevice(szActiveDev))
                return -1;
            return (int)CurrentMonitor.ConferenceCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }

        /// <summary>
        /// Full gate, then the monitor conferences the calls on the device without explicit call
        /// ids.
        /// </summary>
        public int TWS_ConferenceCallActive(string tokenGuid, string szDevice)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            return (int)CurrentMonitor.ConferenceCallActive(szDevice);
        }

        public int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid)
        {
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok)
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            return (int)CurrentMonitor.ConferenceCallActive(defaultDevice);
        }

        public int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            // Uses IfSIPCallAnswerFromCaller for both init calls, like the answer methods.
            CResult rInitctx = InitContext(tokenGuid, true, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // The destination is resolved against the device only after all checks pass, so the
            // monitor receives the resolved number.
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)CurrentMonitor.ConsultationCall(szCall, szDevice, szTo);
        }

        public int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo)
        {
            CResult rInitctx = InitContext(tokenGuid, true, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // As in TWS_ConsultationCall, szTo is resolved against the checked device before the
            // monitor call.
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)CurrentMonitor.ConsultationCallActive(szDevice, szTo);
        }

        public int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo)
        {
            CResult rInitctx = InitContext(tokenGuid, true, SytaTec.EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            // Check if szDevice device description is empty
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(RaldaNo.EError.eINVALID_PARAMETER);
            // The target is resolved against defaultDevice, the same device the consultation runs
            // on.
            szTo = TWS_ResolveNumber(defaultDevice, szTo);
            return (int)CurrentMonitor.ConsultationCallActive(defaultDevice, szTo);
        }

        public int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            // Full gate first; after it, the monitor may be switched to one bound to the device
            // itself.
            CResult rInitctx = InitContext(tokenGuid);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            if (token != null)
            {
                CResult r = InitDeviceContext(token.DomainGuid, szDevice);
                if (!r.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            if (!IsMyDevice(szDevice)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // if not the same user
            IGenericMonitor monitorSave = CurrentMonitor;
            // When the device is not the default one, AllowAllDevices is off, a contact exists and
            // its first device number is not "SIP/automatic", the monitor is looked up from the
            // device. CurrentMonitor is cleared first so a null afterwards means that lookup set
            // none; on failure or null the saved monitor is put back, and on success the device's
            // monitor stays.
            if (szDevice != defaultDevice && !AllowAllDevices && contact != null &&
                contact.Devices[0].Number != "SIP/automatic")
            {
                CurrentMonitor = null;
                if (!InitDeviceContext(szDevice, RaldaNo.EGuidType.DEVICE).Ok || null == CurrentMonitor)
                {
                    //Stay with main user's WS account
                    CurrentMonitor = monitorSave;
                }
            }
            // The device is normalized before resolving the target, so TWS_ResolveNumber and
            // DivertCall both receive the normalized form.
            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)CurrentMonitor.DivertCall(szCall, szDevice, szTo);
        }

        public int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            // InitContext runs with false, and the device context is built from the device itself
            // with EGuidType.DEVICE rather than from the token's domain; IsMyDevice is not applied
            // here.
            CResult rInitctx = InitContext(tokenGuid, false);
            if (!rInitctx.Ok) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_TOKEN);
            CResult r = InitDeviceContext(szDevice, RaldaNo.EGuidType.DEVICE);
            if (!r.Ok)
                return Convert.ToInt32(RaldaNo.EErrorParser.Parse(r.ErrorMessage));
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false)) 
                return Convert.ToInt32(RaldaNo.EError.eINVALID_ACCESS);
            // A missing monitor after the device lookup returns -1 rather than an enum error code.
            if (null == CurrentMonitor)
            {
                return -1;
            }
            szDevice = NormalizeNumber(szDevice);
            // A forwardNumber that differs from the default device replaces the requested target
            // before it is resolved.
            if (!string.IsNullOrEmpty(forwardNumber) && forwardNumber != defaultDevice)
                szTo = forwardNumber;
            szTo = TWS_ResolveNumber(szDevice, szTo);
            // The device's monitor is saved, then CurrentMonitor is cleared and contextInitialized
            // reset before the target's context is loaded, so a null CurrentMonitor after that
            // call means no monitor was set for the target.
            IGenericMonitor monitorSave = CurrentMonitor;
            CurrentMonitor = null;
            contextInitialized = false;
            // If devicce not managed by this toolkit, use TAP point to perform the call
            string szDomainGuid = contact != null ? contact.DomainGuid : domainGuid;
            // The domain comes from the contact when one exists, else from domainGuid. If the
            // target's context loads with a monitor, that monitor arms auto-answer on the target
            // for calls from szDevice; a failure here is ignored.
            if (InitDeviceContext(szDomainGuid, szTo).Ok && null != CurrentMonitor)
                CurrentMonitor.AutoAnswerCallFrom(szTo, szDevice);
            // The saved monitor is restored in every case, so the divert itself runs on the
            // monitor found for szDevice by the first InitDeviceContext.
            CurrentMonitor = monitorSave;
            TWS_Logger.CLogger.Debug("DivertCallFromQueue callId : {0} szDevice : {1} szTo : {2}", szCall, szDevice, szTo);
            return (int)CurrentMonitor.DivertCallFromQueue(szCall, szDevice, szTo);
        }
        #endregion
    }
    
}
