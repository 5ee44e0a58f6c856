/*
 * Exposes the web service entry points of the partial SytaTec class for IVR call data, the event
 * service, monitor state queries and telephony actions such as make call, transfer, park,
 * forwarding, agent login and device sets. Most methods that act on a caller's device first run
 * InitContext with the token, then InitDeviceContext, IsPhoneAuthorized and IsMyDevice, and only
 * then hand the request to CurrentMonitor or ContactMonitor. Failures come back as integer EError
 * codes, -1, -25, an empty string or null rather than as exceptions, so callers must test the
 * return value. Instance members such as token, contact, defaultDevice and CurrentMonitor are read
 * only after a successful InitContext in every method that uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alchemy;
using Alchemy.Classes;
using Telvirex.TWS.GenericClass;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using TWS_Sockets;

namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        // Call Data

        // $Section="Call Data"
        /// <summary>
        /// TWS_SetCallData Call-Data functions for change information about 
        /// IVR applications
        /// </summary>
        /// <param name="key">key Object identifier</param>
        /// <param name="data">data object data</param>
        /// <param name="add">if flag is set for key-entry with same key the data for this entry will be added</param>
        public int TWS_SetCallData(string key, string data, bool add)
        {
            // Starts as UnspecifiedError so that any exception from the store leaves this code.
            // Only a call that returns normally turns it into ResultOk, and the enum is converted
            // to its integer value for the web service caller.
            var result = RaldaNo.EError.UnspecifiedError;
            // Only the key is traced; the data value is never written to the trace.
            ClTrace.WriteLine("Calldata: TWS_SetCallData: {0}", key);
            try
            {
                // The add flag is passed through unchanged, so what happens to an entry that
                // already has this key is decided inside CallData.
                CallData.SetCallData(key, data, add);
                result = RaldaNo.EError.ResultOk;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("Calldata: EXCEPTION by TWS_SetCallData : {0}", ex.Message);
            }
            return Convert.ToInt32(result);
        }
        /// <summary>
        /// TWS_GetCallData Call-Data functions for change information about 
        /// IVR applications
        /// </summary>
        /// <param name="key">key Object identifier</param>
        public string TWS_GetCallData(string key)
        {
            // Null is both the starting value and what the caller gets when the lookup throws, so
            // a null return may also mean the lookup failed.
            string result = null;
            ClTrace.WriteLine("Calldata: TWS_GetCallData: {0}", key);
            try
            {
                result = CallData.GetCallData(key);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("Calldata: EXCEPTION by TWS_GetCallData : {0}", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Renames a call-data key through CallData.ChangeKeyCallData, with the same pattern as
        /// TWS_SetCallData: UnspecifiedError unless the call returns without throwing, then
        /// ResultOk, with exceptions traced and swallowed. Only the old key is traced.
        /// </summary>
        public int TWS_ChangeKeyCallData(string oldkey, string newkey)
        {
            var result = RaldaNo.EError.UnspecifiedError;
            ClTrace.WriteLine("Calldata: TWS_ChangeKeyCallData: {0}", oldkey);
            try
            {
                CallData.ChangeKeyCallData(oldkey, newkey);
                result = RaldaNo.EError.ResultOk;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("Calldata: EXCEPTION by TWS_ChangeKeyCallData : {0}", ex.Message);
            }
            return Convert.ToInt32(result);
        }
        // $Section="Event opened socket"
        public string TWS_ConnectToEventService(string tokenGuid)
        {
            // EventService is created and connected with a string from the string table the first
            // time it is still null, and this happens before the token is checked, so a call with
            // an invalid token still sets it up. Later calls reuse the same instance without
            // reconnecting.
            if (EventService == null)
            {
                EventService = new CEvent();
                EventService.ConnectToEventService(StringTable.Strings.ImiAnnPyqJ(2724));
            }
            // An invalid token yields an empty string instead of an error code, so callers must
            // treat an empty result as failure.
            if (!InitContext(tokenGuid, false, EWhereToExecute.None).Ok)
            {
                return string.Empty;
            }
            // The caller receives whatever string Connect returns for the contact's Guid; the
            // contact read here is the one in place after the successful InitContext above.
            return EventService.Connect(contact.Guid);
        }

        public int TWS_DisconnectFromEventService(string eventId)
        {
            // Returns -1 while EventService is still null, meaning neither
            // TWS_ConnectToEventService nor TWS_GetEvent has created it yet.
            if (EventService == null)
            {
                return -1;
            }
            return EventService.Disconnect(eventId);
        }

        public CTLKGenericEvent TWS_GetEvent(string eventId)
        {
            // Unlike TWS_ConnectToEventService, this creates the service without calling
            // ConnectToEventService on it and without checking any token; the event is then read
            // from whatever instance is present.
            if (EventService == null)
            {
                EventService = new CEvent();
            }
            return EventService.GetEvent(eventId);
        }

        /// <summary>
        /// Returns the providers state of the domain monitor for the given protocol
        /// </summary>
        /// <param name="domainGuid">The domaine Guid</param>
        /// <param name="protocol">The protocol to use</param>
        public CProviderInfos[] TWS_GetProvidersState(string domainGuid, EProtocol protocol)
        {
            IGenericMonitor iGenericMonitor = null;
            CProviderInfos[] result = null;
            try
            {
                // Routeur maps to DefaultMonitors, CSTA to Protocol1Monitors and AVAYA to
                // Protocol4Monitors, each looked up by domainGuid. Any other protocol leaves the
                // monitor null.
                switch (protocol)
                {
                    case EProtocol.Routeur:
                        iGenericMonitor = DefaultMonitors.getControl(domainGuid);
                        break;
                    case EProtocol.CSTA:
                        iGenericMonitor = Protocol1Monitors.getControl(domainGuid);
                        break;
                    case EProtocol.AVAYA:
                        iGenericMonitor = Protocol4Monitors.getControl(domainGuid);
                        break;
                    default:
                        iGenericMonitor = null;
                        break;
                }
                // A null monitor, whether from an unmapped protocol or from getControl, leaves the
                // result null without logging anything.
                if (iGenericMonitor != null)
                {
                    result = iGenericMonitor.GetProvidersState();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or the state query are logged and swallowed, so the
                // caller sees null exactly as for an unmapped protocol. Both state methods log the
                // same TWS_GetState text.
                CLogger.ErrorLog("EXCEPTION TWS_GetState: {0}", ex);
            }
            return result;
        }
        /// <summary>
        /// Uses the same protocol-to-monitor mapping as TWS_GetProvidersState. firstNumber and
        /// lastNumber are passed to the monitor as strings, and how they bound the returned devices
        /// is left to GetDevicesState.
        /// </summary>
        public CDeviceInfos[] TWS_GetDevicesState(string domainGuid, EProtocol protocol, string firstNumber, string lastNumber)
        {
            IGenericMonitor iGenericMonitor = null;
            CDeviceInfos[] result = null;
            try
            {
                switch (protocol)
                {
                    case EProtocol.Routeur:
                        iGenericMonitor = DefaultMonitors.getControl(domainGuid);
                        break;
                    case EProtocol.CSTA:
                        iGenericMonitor = Protocol1Monitors.getControl(domainGuid);
                        break;
                    case EProtocol.AVAYA:
                        iGenericMonitor = Protocol4Monitors.getControl(domainGuid);
                        break;
                    default:
                        iGenericMonitor = null;
                        break;
                }
                if (iGenericMonitor != null)
                {
                    result = iGenericMonitor.GetDevicesState(firstNumber, lastNumber);
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog("EXCEPTION TWS_GetState: {0}", ex);
            }
            return result;
        }
        /// <summary>
        /// Static handler that writes the connecting client's address to the console. It takes an
        /// Alchemy websocket UserContext and uses no instance state.
        /// </summary>
        public static void OnWsConnect(UserContext aContext)
        {
            Console.WriteLine("Client connection from: " + aContext.ClientAddress.ToString());
        }
        /// <summary>
        /// Specify the user by its Guid
        /// Specify the event data (class, application and xml specification)
        /// The event will only be sent to client connected on the EventService
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <param name="_userGuid"></param>
        /// <param name="_class"></param>
        /// <param name="_application"></param>
        /// <param name="_xmlEvent"></param>
        public void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent)
        {
            // Only the token is checked here. InitContext is not run, so the instance's contact
            // and device members are neither set nor used, and the target user comes solely from
            // _userGuid. An invalid token simply returns, because the method is void.
            if (!TWS_Context.CContext.Controllers.Tokens.CheckToken(tokenGuid).Ok)
            {
                return;
            }
            // The class, application and XML strings are wrapped as given; the XML is not parsed
            // or checked here.
            var polymorphicEvent = new CGenericMessageEvent(_class, _application, _xmlEvent);
            // The event is addressed to _userGuid with its two other identifiers left empty, then
            // handed to EventProvider.sendGenericEvent with false as its second argument.
            var ev = new CGenericEvent(_userGuid, string.Empty, string.Empty, polymorphicEvent);
            EventProvider.sendGenericEvent(ev, false);
        }

        /// <summary>
        /// Opens a call from the default device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szTo">The called number</param>
        public int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo)
        {
            // controller user context
            var result = this.InitContext(tokenGuid, false, EWhereToExecute.None);
            // Passes false as the second InitContext argument, whereas the device-based methods
            // below pass true.
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // Returns -1, not DefaultDeviceNotSet, when the user has no default device.
            if (string.IsNullOrEmpty(this.defaultDevice))
            {
                return -1;
            }
            // user authorization check
            bool permit = false;
            // The user needs authorization for either the OMK or the CAL application, and one of
            // them is enough. Without either, the method returns -25 before any number is
            // resolved.
            if (TWS_Context.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(RaldaNo.CTwsApplicationsGuids.OMK, this.contact.Guid) || TWS_Context.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(RaldaNo.CTwsApplicationsGuids.CAL, this.contact.Guid))
            {
                permit = true;
            }
            if (!permit)
            {
                return -25;
            }
            // number resolution
            szTo = TWS_ResolveNumber(tokenGuid, szTo);
            // The number is resolved first. UpdateContactMonitor then runs right before
            // ContactMonitor is used, so this call goes through the contact's monitor rather than
            // CurrentMonitor.
            UpdateContactMonitor();
            // make call invocation
            return Convert.ToInt32(this.ContactMonitor.OpenMakeCall(this.defaultDevice, szTo));
        }
        /// <summary>
        /// Opens a call from the given device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">The calling device</param>
        /// <param name="szTo">The called number</param>
        public int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (!IsPhoneAuthorized(tokenGuid, szDevice, true))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // When defaultDevice is anything other than "CTLG" and AllowAllDevices is false, the
            // call is placed from the default device and szDevice only takes part in the checks
            // above. Otherwise it is placed from szDevice. Example: defaultDevice "201",
            // AllowAllDevices false and szDevice "202" dial from "201".
            string targetDevice;
            if (this.defaultDevice != "CTLG" && !this.AllowAllDevices)
            {
                // Master execution
                targetDevice = this.defaultDevice;
            }
            else
            {
                // Slave execution
                targetDevice = szDevice;
            }
            // The same condition gates the OMK/CAL check. When defaultDevice is "CTLG" or
            // AllowAllDevices is true, no application authorization is asked for here and -25
            // cannot be returned.
            if (this.defaultDevice != "CTLG" && !this.AllowAllDevices)
            {
                bool permit = false;
                if (TWS_Context.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(RaldaNo.CTwsApplicationsGuids.OMK, this.contact.Guid) || TWS_Context.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(RaldaNo.CTwsApplicationsGuids.CAL, this.contact.Guid))
                {
                    permit = true;
                }
                if (!permit)
                {
                    return -25;
                }
            }
            // number resolution
            szTo = TWS_ResolveNumber(tokenGuid, szTo);
            // As in TWS_OpenMakeCallByDefaultDevice, the contact monitor is refreshed after number
            // resolution and just before ContactMonitor.OpenMakeCall uses it.
            UpdateContactMonitor();
            // make call request
            return Convert.ToInt32(this.ContactMonitor.OpenMakeCall(targetDevice, szTo));
        }
        /// <summary>
        /// Makes a two-call transfer from the first idle device of a callback group
        /// </summary>
        /// <param name="DomainName">The domaine Name</param>
        /// <param name="GroupName">The Group Name</param>
        /// <param name="FirstCall">The first called number</param>
        /// <param name="SecondCall">The second called number</param>
        public int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall)
        {
            // The domain is found by a linear scan over all domains comparing Name with ==, which
            // is exact and case-sensitive. The first match wins, and an unknown name falls through
            // to -25.
            CDomain _domain = null;
            var domains = TWS_Context.CContext.Database.Queryable<CDomain>().ToArray();
            for (int i = 0; i < domains.Length; i++)
            {
                if (domains[i].Name == DomainName)
                {
                    _domain = domains[i];
                    break;
                }
            }

            if (_domain != null)
            {
                // Only groups of the found domain are loaded. Every group whose Name equals
                // GroupName is tried in order, so groups sharing that name are all searched.
                var groups = TWS_Context.CContext.Database.Queryable<CCallbackGroup>().Where(c => c.DomainGuid == _domain.Guid).ToArray();

                for (int g = 0; g < groups.Length; g++)
                {
                    if (groups[g].Name == GroupName)
                    {
                        for (int d = 0; d < groups[g].Devices.Count; d++)
                        {
                            // The monitor is chosen per device from its Protocole and the domain
                            // Guid, so devices of one group may be served by different monitors.
                            var iGenericMonitor = this.getGenericMonitor(groups[g].Devices[d].Protocole, _domain.Guid);
                            if (iGenericMonitor != null)
                            {
                                // A device counts as idle when its monitor returns an empty array.
                                // A null array, or an array with any entry, skips the device and
                                // the search moves on.
                                var ccos = iGenericMonitor.QueryGenericCCosByDevice(groups[g].Devices[d].Number);
                                if (ccos != null)
                                {
                                    if (ccos.Length == 0)
                                    {
                                        // The first idle device ends the search. Its monitor
                                        // places the two-call transfer, and the monitor's own
                                        // return value goes back to the caller.
                                        return iGenericMonitor.Make2CallTransfer(groups[g].Devices[d].Number, FirstCall, SecondCall);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // -25 covers an unknown domain, an unknown group, a group with no devices and a group
            // with no idle device alike.
            return -25;
        }

        /// <summary>
        /// Activates a device set by its identifier
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">The device we are ask for settingActive</param>
        /// <param name="szId">A device set identifier</param>
        public int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                // The device context is built only when a token object exists. Its failure message
                // is mapped back to an EError by EErrorParser.Parse, so the caller gets that
                // specific code rather than a generic one.
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            // The phone must then pass IsPhoneAuthorized, with false as its third argument, and
            // IsMyDevice. Either failure returns InvalidDeviceError.
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // The device set is applied to defaultDevice, not to szDevice; szDevice only decides
            // whether the request gets past the checks above.
            return Convert.ToInt32(this.CurrentMonitor.setMyActiveDeviceSet(this.defaultDevice, szId));
        }
        /// <summary>
        /// Activates a device set by its name
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">The device whose device set is to be activated</param>
        /// <param name="szName">The device set name</param>
        public int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                // Uses the same token, device-context and phone checks as
                // TWS_SetMyActiveDeviceSet, in the same order.
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            if (!this.IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // A device that is not the user's returns -1 here, while TWS_SetMyActiveDeviceSet
            // returns InvalidDeviceError in the same case.
            if (!this.IsMyDevice(szDevice))
            {
                return -1;
            }
            // As in TWS_SetMyActiveDeviceSet, the set named szName is applied to defaultDevice.
            return Convert.ToInt32(this.CurrentMonitor.setMyActiveDeviceSetByName(this.defaultDevice, szName));
        }

        /// <summary>
        /// Sets or clears call forwarding on the default device by facility code
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szTo">The forwarding destination, empty to clear</param>
        /// <param name="szType">The forwarding type</param>
        public int TWS_SetForwardByFacility(string tokenGuid, string szTo, string szType)
        {
            // Only the token is checked. There is no device context and no test that defaultDevice
            // is set, and the facility string is dialled from defaultDevice through
            // CurrentMonitor.MakeCall.
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            string szFaCode = string.Empty;
            // A destination that differs from "" sets forwarding. The type picks a star code
            // followed by a space and the number, so Type4 with szTo "5551" gives "*74 5551". A
            // null szTo also differs from "" and takes this branch. An unlisted type leaves
            // szFaCode empty, and MakeCall still receives that empty string.
            if (szTo != "")
            {
                if (szType == "Type4")
                {
                    szFaCode = "*74 " + szTo;
                }
                else if (szType == "Type2")
                {
                    szFaCode = "*72 " + szTo;
                }
                else if (szType == "Type5")
                {
                    szFaCode = "*75 " + szTo;
                }
                else if (szType == "Type7")
                {
                    szFaCode = "*77 " + szTo;
                }
                else if (szType == "Type9")
                {
                    szFaCode = "*79 " + szTo;
                }
                return Convert.ToInt32(CurrentMonitor.MakeCall(defaultDevice, szFaCode));
            }
            else
            {
                // An empty destination clears forwarding with a hash code and no space, so Type2
                // gives "#72". Type7 and Type9 append szTo, which is empty in this branch, so they
                // yield "#76" and "#79". An unlisted type again dials an empty string.
                if (szType == "Type4")
                {
                    szFaCode = "#74";
                }
                else if (szType == "Type2")
                {
                    szFaCode = "#72";
                }
                else if (szType == "Type5")
                {
                    szFaCode = "#75";
                }
                else if (szType == "Type7")
                {
                    szFaCode = "#76" + szTo;
                }
                else if (szType == "Type9")
                {
                    szFaCode = "#79" + szTo;
                }
                return Convert.ToInt32(CurrentMonitor.MakeCall(defaultDevice, szFaCode));
            }
        }

        /// <summary>
        /// Voice mail script execution, not supported (always returns 0)
        /// </summary>
        /// <param name="vmProfile"></param>
        /// <param name="szSequence"></param>
        public int TWS_vmExecByDefaulDevice(string vmProfile, string szSequence)
        {
            // Ignores both arguments and returns 0 without touching any context or monitor.
            return 0;
        }

        /// <summary>
        /// Voice mail profile, not supported (always returns an empty string)
        /// </summary>
        /// <param name="vmNumber"></param>
        public string TWS_vmGetMyProfil(string vmNumber)
        {
            // Ignores vmNumber and returns an empty string without any context check.
            return string.Empty;
        }

        /// <summary>
        /// Transfers the active call of the device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">The device we are ask for transfering its active call</param>
        public int TWS_TransferCallTransActive(string tokenGuid, string szDevice)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                // Same device-context step as in TWS_SetMyActiveDeviceSet: skipped when token is
                // null, with its error message parsed into an EError on failure.
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // The number is normalized only after the checks. InitDeviceContext, IsPhoneAuthorized
            // and IsMyDevice see szDevice as the caller sent it, while TransferCallActive receives
            // the normalized form.
            szDevice = NormalizeNumber(szDevice);

            // transfer call
            return Convert.ToInt32(this.CurrentMonitor.TransferCallActive(szDevice));
        }

        /// <summary>
        /// Get agent state
        /// </summary>
        public int TWS_QueryAgentState(string tokenGuid, string szDevice)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // The monitor's integer is returned directly, without Convert.ToInt32. The caller
            // therefore receives either that value or one of the error codes above.
            return this.CurrentMonitor.QueryAgentState(szDevice);
        }
        /// <summary>
        /// Get agent state
        /// </summary>
        public int TWS_QueryAgentStateByDefaultDevice(string tokenGuid)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // Acts on defaultDevice with no device context or phone checks. Only a valid token and
            // a non-empty default device are required.
            if (string.IsNullOrEmpty(this.defaultDevice))
            {
                return Convert.ToInt32(EError.DefaultDeviceNotSet);
            }
            return this.CurrentMonitor.QueryAgentState(this.defaultDevice);
        }
        /// <summary>
        /// ParkCall the active call of the device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">The device whose cal is to be parked</param>
        /// <param name="szTo">Destination number</param>
        public int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // The call id, device and destination go to the monitor unchanged. Unlike
            // TWS_TransferCallTransActive, the device is not normalized here.
            return Convert.ToInt32(this.CurrentMonitor.ParkCall(szCall, szDevice, szTo));
        }
        /// <summary>
        /// ParkCall the active call of the default device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        public int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // Like the other default-device methods, this skips InitDeviceContext,
            // IsPhoneAuthorized and IsMyDevice. It relies on the token and on defaultDevice being
            // set, and returns DefaultDeviceNotSet when it is null or empty.
            if (string.IsNullOrEmpty(this.defaultDevice))
            {
                return Convert.ToInt32(EError.DefaultDeviceNotSet);
            }
            // device context
            return Convert.ToInt32(this.CurrentMonitor.ParkCallActive(this.defaultDevice, szTo));
        }
        /// <summary>
        /// TransferCallTransActive the active call of the default device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        public int TWS_TransferCallActiveByDefaultDevice(string tokenGuid)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            if (string.IsNullOrEmpty(this.defaultDevice))
            {
                return Convert.ToInt32(EError.DefaultDeviceNotSet);
            }
            // Transfers the active call of defaultDevice as stored, without the NormalizeNumber
            // step used by TWS_TransferCallTransActive.
            return Convert.ToInt32(this.CurrentMonitor.TransferCallActive(this.defaultDevice));
        }

        /// <summary>
        /// Sends a facility request from defaultDevice. The prefix and argument go to
        /// CurrentMonitor.SendFacility unchanged, after the same token and default-device checks as
        /// the other default-device methods.
        /// </summary>
        public int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            if (string.IsNullOrEmpty(this.defaultDevice))
            {
                return Convert.ToInt32(EError.DefaultDeviceNotSet);
            }
            return Convert.ToInt32(this.CurrentMonitor.SendFacility(this.defaultDevice, szPrefix, szArg));
        }

        /// <summary>
        /// Changes agent state for default device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="agentId">agent id</param>
        /// <param name="state">agent state</param>
        public int TWS_SetAgentState(string tokenGuid, string agentId, int state)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            if (string.IsNullOrEmpty(this.defaultDevice))
            {
                return Convert.ToInt32(EError.DefaultDeviceNotSet);
            }
            // The state is passed as a raw integer together with agentId, and its meaning is left
            // to the monitor's SetAgentState.
            return Convert.ToInt32(this.CurrentMonitor.SetAgentState(this.defaultDevice, agentId, state));
        }

        /// <summary>
        /// Make an agent login by device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">szDevice device</param>
        /// <param name="agentDevice">agent device</param>
        /// <param name="agentID">agent id</param>
        /// <param name="agentGroup">agent group</param>
        /// <param name="password">password</param>
        public int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                // The device context is built for szDevice before the phone checks, and its parsed
                // error code is returned if that fails.
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // szDevice, which passed the checks above, is the device given to AgentLogin.
            // agentDevice, agentID, agentGroup and password are passed through unchecked.
            return Convert.ToInt32(this.CurrentMonitor.AgentLogin(szDevice, agentDevice, agentID, agentGroup, password));
        }

        /// <summary>
        /// Make an agent logout by device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">szDevice device</param>
        /// <param name="agentID">agent id</param>
        /// <param name="password">password</param>
        public int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!result.Ok)
            {
                return Convert.ToInt32(EError.InvalidTokenError);
            }
            // device context
            if (this.token != null)
            {
                DorsaLix.CResult deviceResult = this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!deviceResult.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(deviceResult.ErrorMessage));
                }
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.InvalidDeviceError);
            }
            // Logout uses the same checks as TWS_AgentLogin and hands szDevice, agentID and
            // password to the monitor unchanged.
            return Convert.ToInt32(this.CurrentMonitor.AgentLogout(szDevice, agentID, password));
        }

        /// <summary>
        /// Returns the device sets of the device
        /// </summary>
        /// <param name="tokenGuid">The authentication token identifier</param>
        /// <param name="szDevice">The device whose device sets are to be returned</param>
        public CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice)
        {
            // controller user context
            DorsaLix.CResult result = this.InitContext(tokenGuid, true, EWhereToExecute.None);
            // Every failure in this method returns null rather than an error code, so a caller
            // cannot tell an invalid token from a refused device.
            if (!result.Ok)
            {
                return null;
            }
            // device context
            if (this.token != null && !this.InitDeviceContext(this.token.DomainGuid, szDevice, EWhereToExecute.None, null).Ok)
            {
                return null;
            }
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return null;
            }
            if (!IsMyDevice(szDevice))
            {
                return null;
            }

            // For PHOENIX monitors, the list is built here from the administration record of
            // szDevice in the contact's domain instead of being requested from the monitor.
            if (this.CurrentMonitor.MonitorType == RaldaNo.EMonitorType.PHOENIX)
            {
                var device = TWS_Context.CContext.Controllers.Admin.GetDeviceByNumber(szDevice, this.contact.DomainGuid);
                var ret = new System.Collections.Generic.List<CGenericDeviceSet>();

                // A device with IsOneNumber set gets two entries and any other device gets one.
                // All of them use the prtOne PBX type and the instance's protocol, and the first
                // entry is the same in both cases.
                if (device.IsOneNumber)
                {
                    ret.Add(new CGenericDeviceSet(StringTable.Strings.ImiAnnPyqJ(4390), StringTable.Strings.ImiAnnPyqJ(4396), RaldaNo.EPbxType.prtOne, this.protocol, string.Empty, true, ""));
                    ret.Add(new CGenericDeviceSet(StringTable.Strings.ImiAnnPyqJ(4390), StringTable.Strings.ImiAnnPyqJ(2036), RaldaNo.EPbxType.prtOne, this.protocol, string.Empty, true, ""));
                }
                else
                {
                    ret.Add(new CGenericDeviceSet(StringTable.Strings.ImiAnnPyqJ(4390), StringTable.Strings.ImiAnnPyqJ(4396), RaldaNo.EPbxType.prtOne, this.protocol, string.Empty, true, ""));
                }
                
                return ret.ToArray();
            }
            // Other monitor types are asked for the list of defaultDevice, not of szDevice.
            return this.CurrentMonitor.getMyDeviceSetList(this.defaultDevice);
        }
    }
}
