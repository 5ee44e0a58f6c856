/*
 * Serves web-service requests that set, clear and query call forwarding, switch the message light,
 * and control calls (snapshot, reconnect, retrieve, transfer) on telephone devices. Each operation
 * first builds a request context from the token, or from the user GUID when the token equals the
 * magic token. Most device-specific operations then check the device through InitDeviceContext,
 * IsPhoneAuthorized and IsMyDevice. The fields protocol, mediaProtocol, defaultDevice, contact and
 * token are read only after those init calls, so the init calls must stay first. Forwarding work
 * goes to CurrentMonitor when the protocol is PBXTWS with TIM media, and otherwise to
 * ContactMonitor after UpdateContactMonitor; call-control operations always use CurrentMonitor.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Xml.Serialization;
using Telvirex.TWS.GenericClass;
using Alchemy;
using Alchemy.Classes;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using RaldaNo;
using DorsaLix;

namespace SytaTec
{
    /// <summary>
    /// Implementaion of the service
    /// </summary>
    public partial class SytaTec : IToolkitWebSvc
    {
        #region Forwards
        /// <summary>
        /// Queries forward info for a specific device
        /// </summary>
        /// <param name="tokenGuid">A valid token GUID</param>
        /// <param name="szDevice">The device number</param>
        /// <returns>A <see cref="CForwardInfo"/> object</returns>
        public CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice)
        {
            CForwardInfo result = null;
            // A rejected token ends the query with null rather than an error code, because the
            // return type is CForwardInfo.
            if (!InitContext(tokenGuid).Ok)
            {
                return null;
            }

            // The device context is checked only when a token is present; if it fails, the method
            // returns null and drops the error message, unlike the int-returning methods, which
            // parse that message into an EError code.
            if (token != null && !InitDeviceContext(token.DomainGuid, szDevice).Ok)
            {
                return null;
            }

            // PBXTWS with TIM media is served by CurrentMonitor and marks the result as a soft
            // phone; every other protocol goes to ContactMonitor and marks it as not a soft phone.
            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                if (contact == null)
                {
                    // With no contact, a phone queue whose device number equals szDevice supplies
                    // defaultDevice. Because the filter matches on that same number, a hit sets
                    // defaultDevice to szDevice itself: asking for 4711 with a queue on device
                    // 4711 gives defaultDevice 4711. No hit leaves defaultDevice unchanged.
                    CDevice getPhoneQDevice = TWS_Context.CContext.Database.Queryable<CPhoneQueue>().Where(phoneQueue => phoneQueue.Device.Number == szDevice).Select(phoneQueue => phoneQueue.Device).FirstOrDefault();
                    if (getPhoneQDevice != null)
                    {
                        defaultDevice = getPhoneQDevice.Number;
                    }
                }

                // A defaultDevice other than DEFAULT_VALUE overrides the requested device unless
                // AllowAllDevices is set. For example, defaultDevice 200 and szDevice 300 with
                // AllowAllDevices false queries 200, while AllowAllDevices true queries 300.
                if (defaultDevice != DEFAULT_VALUE && !AllowAllDevices)
                {
                    result = CurrentMonitor.QueryDeviceForwardInfo(defaultDevice);
                }
                else
                {
                    result = CurrentMonitor.QueryDeviceForwardInfo(szDevice);
                }

                // The monitor may return null; the flag is set only on a real result, and null is
                // passed back as is.
                if (result != null)
                {
                    result.IsSoftPhone = true;
                }
                return result;
            }
            // ContactMonitor is refreshed right before use on every non-TIM path in this file.
            UpdateContactMonitor();

            if (defaultDevice != DEFAULT_VALUE && !AllowAllDevices)
            {
                result = ContactMonitor.QueryDeviceForwardInfo(defaultDevice);
            }
            else
            {
                result = ContactMonitor.QueryDeviceForwardInfo(szDevice);
            }

            if (result != null)
            {
                result.IsSoftPhone = false;
            }
            return result;
        }

        /// <summary>
        /// Turns on forwarding of type intType for the default device in context, sending calls to
        /// szTo after it has been resolved for the user. Returns the monitor result as int,
        /// EtwsInvalidToken for a rejected token, or -251 when the target resolves to null or
        /// empty.
        /// </summary>
        public int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType)
        {
            // The magic token selects the context by userGuid instead of by token; the result of
            // InitContextByUserGuid is not checked, so the method continues either way.
            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                // get sessionContext for userGuid ! => to find UserDomain + UserDevice ...
                InitContextByUserGuid(userGuid);
            }
            else
            {
                if (!InitContext(tokenGuid).Ok)
                {
                    return Convert.ToInt32(EError.EtwsInvalidToken);
                }
            }

            // The target is resolved with the same token and userGuid; an empty result stops the
            // call before any monitor is touched.
            szTo = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, szTo);
            if (String.IsNullOrEmpty(szTo))
            {
                return -251;
            }
            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                long tmp;
                // The forward is set on defaultDevice, not on a caller-supplied device; the
                // literal 2 and intType are passed through unchanged, and the out value is
                // discarded.
                return (int)CurrentMonitor.SetForward(defaultDevice, 2, intType, szTo, out tmp);
            }
            UpdateContactMonitor();
            long tmp2;
            return (int)ContactMonitor.SetForward(defaultDevice, 2, intType, szTo, out tmp2);
        }

        /// <summary>
        /// Works like TWS_SetForwardOn but for a named device. The device context is checked first,
        /// and on failure its error message is parsed into an EError code, which is returned.
        /// </summary>
        public int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType)
        {
            if (!InitContext(tokenGuid).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            // With a contact in context, the target is resolved for that contact's GUID; without
            // one it is resolved through TWS_ResolveNumber with no user.
            if (contact != null)
            {
                szTo = TWS_ResolveNumberByUserGuid(tokenGuid, contact.Guid, szTo);
            }
            else
            {
                szTo = TWS_ResolveNumber(szTo);
            }
            if (String.IsNullOrEmpty(szTo))
            {
                return -251;
            }
            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                // Here the phone-queue lookup runs when defaultDevice is null, not when contact is
                // null as in the query method. A match sets defaultDevice to szDevice; otherwise
                // defaultDevice stays null.
                if (defaultDevice == null)
                {
                    CDevice getPhoneQDevice = TWS_Context.CContext.Database.Queryable<CPhoneQueue>().Where(phoneQueue => phoneQueue.Device.Number == szDevice).Select(phoneQueue => phoneQueue.Device).FirstOrDefault();
                    if (getPhoneQDevice != null)
                    {
                        defaultDevice = getPhoneQDevice.Number;
                    }
                }
                long tmp;
                return (int)CurrentMonitor.SetForward(defaultDevice, 2, intType, szTo, out tmp);
            }
            UpdateContactMonitor();
            long tmp2;
            // Outside TIM, the query's override rule applies: defaultDevice wins unless it equals
            // DEFAULT_VALUE or AllowAllDevices is set, in which case szDevice is used.
            if (defaultDevice != DEFAULT_VALUE && !AllowAllDevices)
            {
                return (int)ContactMonitor.SetForward(defaultDevice, 2, intType, szTo, out tmp2);
            }
            return (int)ContactMonitor.SetForward(szDevice, 2, intType, szTo, out tmp2);
        }

        /// <summary>
        /// Turns off forwarding of type intType on the default device; no target is given, so no
        /// number resolution is done.
        /// </summary>
        public int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType)
        {
            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                // get sessionContext for userGuid ! => to find UserDomain + UserDevice ...
                InitContextByUserGuid(userGuid);
            }
            else
            {
                if (!InitContext(tokenGuid).Ok)
                {
                    return Convert.ToInt32(EError.EtwsInvalidToken);
                }
            }

            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                long tmp;
                // Passing string.Empty as the destination, with the same 2 and intType, is the
                // only difference from the monitor call in TWS_SetForwardOn.
                return (int)CurrentMonitor.SetForward(defaultDevice, 2, intType, string.Empty, out tmp);
            }
            UpdateContactMonitor();
            long tmp2;
            return (int)ContactMonitor.SetForward(defaultDevice, 2, intType, string.Empty, out tmp2);
        }

        /// <summary>
        /// Device-specific counterpart of TWS_SetForwardOff: it repeats the device-context check,
        /// phone-queue fallback and device selection of TWS_SetForwardOnByDevice, but passes an
        /// empty destination and skips target resolution.
        /// </summary>
        public int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType)
        {
            if (!InitContext(tokenGuid).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                if (defaultDevice == null)
                {
                    CDevice getPhoneQDevice = TWS_Context.CContext.Database.Queryable<CPhoneQueue>().Where(phoneQueue => phoneQueue.Device.Number == szDevice).Select(phoneQueue => phoneQueue.Device).FirstOrDefault();
                    if (getPhoneQDevice != null)
                    {
                        defaultDevice = getPhoneQDevice.Number;
                    }
                }
                long tmp;
                return (int)CurrentMonitor.SetForward(defaultDevice, 2, intType, string.Empty, out tmp);
            }
            UpdateContactMonitor();
            long tmp2;
            if (defaultDevice != DEFAULT_VALUE && !AllowAllDevices)
            {
                return (int)ContactMonitor.SetForward(defaultDevice, 2, intType, string.Empty, out tmp2);
            }
            return (int)ContactMonitor.SetForward(szDevice, 2, intType, string.Empty, out tmp2);
        }

        /// <summary>
        /// Hands fwdToDelete and fwdToSet to the monitor's SetAllForwards for defaultDevice and
        /// returns the CForwardInfo it produces; a rejected token gives null.
        /// </summary>
        public CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                // get sessionContext for userGuid ! => to find UserDomain + UserDevice ...
                InitContextByUserGuid(userGuid);
            }
            else
            {
                if (!InitContext(tokenGuid).Ok)
                {
                    return null;
                }
            }

            // Each non-empty target in fwdToSet is resolved for the user and written back into the
            // same object, so the caller's instance is changed. Empty fields are left alone,
            // fwdToDelete is passed on unresolved, and a null fwdToSet skips this block.
            if (fwdToSet != null)
            {
                // The Imm, NoAns and Busy groups each have a plain, Int and Ext field, nine in
                // all, and each is resolved the same way.
                if (!String.IsNullOrEmpty(fwdToSet.Imm))
                {
                    fwdToSet.Imm = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.Imm);
                }

                if (!String.IsNullOrEmpty(fwdToSet.ImmInt))
                {
                    fwdToSet.ImmInt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.ImmInt);
                }

                if (!String.IsNullOrEmpty(fwdToSet.ImmExt))
                {
                    fwdToSet.ImmExt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.ImmExt);
                }

                if (!String.IsNullOrEmpty(fwdToSet.NoAns))
                {
                    fwdToSet.NoAns = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.NoAns);
                }

                if (!String.IsNullOrEmpty(fwdToSet.NoAnsInt))
                {
                    fwdToSet.NoAnsInt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.NoAnsInt);
                }

                if (!String.IsNullOrEmpty(fwdToSet.NoAnsExt))
                {
                    fwdToSet.NoAnsExt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.NoAnsExt);
                }

                if (!String.IsNullOrEmpty(fwdToSet.Busy))
                {
                    fwdToSet.Busy = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.Busy);
                }

                if (!String.IsNullOrEmpty(fwdToSet.BusyInt))
                {
                    fwdToSet.BusyInt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.BusyInt);
                }

                if (!String.IsNullOrEmpty(fwdToSet.BusyExt))
                {
                    fwdToSet.BusyExt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.BusyExt);
                }
            }

            // No InitDeviceContext call is made in this method, so the forwards apply to whatever
            // defaultDevice the context holds.
            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                return CurrentMonitor.SetAllForwards(defaultDevice, fwdToDelete, fwdToSet);
            }
            UpdateContactMonitor();
            return ContactMonitor.SetAllForwards(defaultDevice, fwdToDelete, fwdToSet);
        }
        #endregion

        /// <summary>
        /// Asks the monitor to update forward state for the default device. Only PBXTWS with TIM
        /// media does anything; every other protocol returns 0 without a monitor call.
        /// </summary>
        public int TWS_ForwardUpdate(string tokenGuid, string userGuid)
        {
            int result = 0;
            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                // get sessionContext for userGuid ! => to find UserDomain + UserDevice ...
                InitContextByUserGuid(userGuid);
            }
            else
            {
                // This method and the call-control methods pass true as the second InitContext
                // argument, unlike the other forwarding methods.
                if (!InitContext(tokenGuid, true).Ok)
                {
                    return Convert.ToInt32(EError.EtwsInvalidToken);
                }
            }

            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                // InitializeMonitor is called just before CurrentMonitor is used; this is the only
                // method in this file that calls it.
                InitializeMonitor(EWhereToExecute.None);
                result = (int)CurrentMonitor.ForwardUpdate(defaultDevice);
            }
            return (result);
        }

        /// <summary>
        /// Switches the message light of the default device through ContactMonitor; for PBXTWS with
        /// TIM media it returns 0 and does nothing.
        /// </summary>
        public int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState)
        {
            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                // get sessionContext for userGuid ! => to find UserDomain + UserDevice ...
                InitContextByUserGuid(userGuid);
            }
            else
            {
                if (!InitContext(tokenGuid).Ok)
                {
                    return Convert.ToInt32(EError.EtwsInvalidToken);
                }
            }

            if (protocol == EProtocol.PBXTWS && mediaProtocol == EMediaProtocol.TIM)
            {
                return 0;
            }
            UpdateContactMonitor();
            return (int)ContactMonitor.SetMessageLight(defaultDevice, bState);
        }

        #region Calls
        /// <summary>
        /// Requests a snapshot of szDevice. Unlike the other call methods, it checks only
        /// IsMyDevice, with no device-context or IsPhoneAuthorized step, and returns
        /// EtwsNotSupported for a device that does not pass that check.
        /// </summary>
        public int TWS_SnapshotDevice(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }
            if (!IsMyDevice(szDevice))
            {
                return Convert.ToInt32(EError.EtwsNotSupported);
            }
            return (int)CurrentMonitor.SnapshotDevice(szDevice);
        }

        /// <summary>
        /// Call-control methods share a fixed guard order: token context, device context when a
        /// token exists, IsPhoneAuthorized, then IsMyDevice. A failure in either of the last two
        /// gives EtwsNotSupported, and only then is CurrentMonitor called, whatever the protocol.
        /// </summary>
        public int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            return (int)CurrentMonitor.ReconnectCall(szCall, szDevice);
        }

        /// <summary>
        /// Reconnects the active call on szDevice without naming a call, after the same guards as
        /// TWS_ReconnectCall.
        /// </summary>
        public int TWS_ReconnectCallActive(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            return (int)CurrentMonitor.ReconnectCallActive(szDevice);
        }

        /// <summary>
        /// Default-device shortcut: no device is supplied, so the device-context and authorization
        /// checks are skipped, and a null or empty defaultDevice gives EtwsParameterError.
        /// </summary>
        public int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }
            if (string.IsNullOrEmpty(defaultDevice))
            {
                return Convert.ToInt32(EError.EtwsParameterError);
            }
            return (int)CurrentMonitor.ReconnectCallActive(defaultDevice);
        }

        /// <summary>
        /// Retrieves the call szCall on szDevice after the shared guards.
        /// </summary>
        public int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            return (int)CurrentMonitor.RetrieveCall(szCall, szDevice);
        }

        /// <summary>
        /// Retrieves the held call on szDevice without naming it, after the shared guards.
        /// </summary>
        public int TWS_RetrieveCallHeld(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            return (int)CurrentMonitor.RetrieveCallHeld(szDevice);
        }

        /// <summary>
        /// Like the other ByDefaultDevice variants, this uses defaultDevice from the context and
        /// rejects it only when it is null or empty.
        /// </summary>
        public int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }
            if (string.IsNullOrEmpty(defaultDevice))
            {
                return Convert.ToInt32(EError.EtwsParameterError);
            }
            return (int)CurrentMonitor.RetrieveCallHeld(defaultDevice);
        }

        /// <summary>
        /// Transfers szCall from szDevice to szTo in one step after the shared guards.
        /// </summary>
        public int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            // The device is normalised only after IsPhoneAuthorized and IsMyDevice have checked
            // the raw value; the normalised number is then used both to resolve szTo and for the
            // transfer.
            szDevice = NormalizeNumber(szDevice);
            // szTo is resolved relative to the normalised device through the two-argument
            // TWS_ResolveNumber.
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)CurrentMonitor.SingleStepTransfer(szCall, szDevice, szTo);
        }

        public int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            // The active call is transferred in the same order: checks on the raw device, then
            // normalisation, then target resolution against the normalised number.
            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)CurrentMonitor.SingleStepTransferActive(szDevice, szTo);
        }

        public int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }
            if (string.IsNullOrEmpty(defaultDevice))
            {
                return Convert.ToInt32(EError.EtwsParameterError);
            }
            // defaultDevice is used as the context holds it, both to resolve szTo and for the
            // transfer.
            szTo = TWS_ResolveNumber(defaultDevice, szTo);
            return (int)CurrentMonitor.SingleStepTransferActive(defaultDevice, szTo);
        }

        /// <summary>
        /// Transfers between a call on szDevice and a held call after the shared guards; szDevice
        /// is normalised before the monitor call.
        /// </summary>
        public int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev)
        {
            if (!InitContext(tokenGuid, true).Ok)
            {
                return Convert.ToInt32(EError.EtwsInvalidToken);
            }

            if (token != null)
            {
                DorsaLix.CResult initDev = InitDeviceContext(token.DomainGuid, szDevice);
                if (!initDev.Ok)
                {
                    return Convert.ToInt32(EErrorParser.Parse(initDev.ErrorMessage));
                }
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            if (!IsMyDevice(szDevice))
            {
                return (Convert.ToInt32(EError.EtwsNotSupported));
            }
            szDevice = NormalizeNumber(szDevice);
            return (int)CurrentMonitor.TransferCall(szCall, szDevice, szHeldCall, szHeldDev);
        }
        #endregion
    }
}
