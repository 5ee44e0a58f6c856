/*
 * Implements the call-control operations of the web-service interface: divert, hold, intercept,
 * make call, callback and device queries. Each public method first loads the caller's context from
 * the token with InitContext, usually narrows it to one device with InitDeviceContext, checks
 * IsPhoneAuthorized and IsMyDevice, and then forwards the request to the monitor held in
 * CurrentMonitor (or ContactMonitor for queries). The methods share instance state
 * (CurrentMonitor, contact, token, defaultDevice, forwardNumber), which the init calls fill in, so
 * that order of calls must be kept. Some operations swap CurrentMonitor to another device's
 * monitor for part of the work. Failures are returned as integer codes, mostly from RaldaNo.EError
 * or parsed from an error message.
 */
namespace SytaTec
{
    using System;
    using System.Linq;

    public partial class SytaTec : IToolkitWebSvc
    {
        #region IToolkitWebSvc_Members

        /// <summary>
        /// Diverts queued call szCall from szDevice to szTo. The caller's monitor is used for the
        /// divert, but the target device's monitor is first set up and asked to auto-answer the
        /// call coming from szDevice with szCaller as the caller.
        /// </summary>
        public int TWS_DivertCallFromQueue2(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, false, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            // A token failure maps to CTI_ERROR_TOOLKITFAIL, while a device-context failure is
            // mapped from its error message through EErrorParser, so the two cases give different
            // codes.
            res = InitDeviceContext(szDevice, RaldaNo.EGuidType.PHONE_USER);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));


            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;


            // Returns -1 before any shared state is changed, so a missing monitor leaves the
            // context as it was.
            if (CurrentMonitor == null)
                return -1;

            szDevice = NormalizeNumber(szDevice);
            // An active forward number replaces the requested target. For example, with
            // forwardNumber "2001" and defaultDevice "1000", szTo becomes "2001" whatever the
            // request said.
            if (!string.IsNullOrEmpty(forwardNumber) && forwardNumber != defaultDevice)
                szTo = this.forwardNumber;
            szTo = TWS_ResolveNumber(szDevice, szTo);
            // The monitor is saved and then cleared together with contextInitialized, so the check
            // on CurrentMonitor below only sees a monitor that the target's InitDeviceContext
            // produced, not the old one.
            Telvirex.TWS.GenericClass.IGenericMonitor gtspSave = CurrentMonitor;
            CurrentMonitor = null;
            contextInitialized = false;
            //Lors de l'utilisation de Telec5, il arrive que la connexion soit perdue lors de la réponse. Rétablissement en secours
            DorsaLix.CResult rs = InitDeviceContext(contact != null ? contact.DomainGuid : domainGuid, szTo, EWhereToExecute.None, null);
            // If the target context cannot be set up, only the auto-answer step is skipped and the
            // divert still runs.
            if (rs.Ok)
            {
                if (CurrentMonitor != null)
                {
                    CurrentMonitor.AutoAnswerCallFrom2(szTo, szDevice, szCaller);
                }
            }
            // The saved monitor is restored whether or not the target setup succeeded, so the
            // divert is always issued from the caller device's monitor.
            CurrentMonitor = gtspSave;

            return (int)CurrentMonitor.DivertCallFromQueue(szCall, szDevice, szTo);
        }
        /// <summary>
        /// Diverts the active call on szDevice to szTo after token, device, authorization and
        /// ownership checks. It may switch CurrentMonitor to the device's own monitor first.
        /// </summary>
        public int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            // Device context is only set up when InitContext loaded a token. Otherwise the context
            // already in place is used as it is.
            if (token != null)
            {
                res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }

            // This check and the IsMyDevice check both return CTI_WARN_DEVICENOTHANDLED, so a
            // caller cannot tell which one failed.
            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            Telvirex.TWS.GenericClass.IGenericMonitor gtspSave = CurrentMonitor;
            // Switches to the device's own monitor only for a non-default device, when
            // AllowAllDevices is off, a contact is loaded and its first device number is not
            // MagicString. This branch reads contact.Devices[0], so the contact needs at least one
            // device here. If the switch fails or yields no monitor, the saved one is put back. On
            // success, the device's monitor stays in CurrentMonitor after the method returns.
            if(szDevice != defaultDevice && !AllowAllDevices && contact != null && contact.Devices[0].Number != RaldaNo.RaldaNo.MagicString)
            {
                CurrentMonitor = null;
                res = InitDeviceContext(szDevice, RaldaNo.EGuidType.PHONE_USER);
                if (!res.Ok || CurrentMonitor == null)
                {
                    CurrentMonitor = gtspSave;
                }

            }
            // The number is normalized before TWS_ResolveNumber runs, so resolution sees the
            // normalized device number.
            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);

            return (int)CurrentMonitor.DivertCallActive(szDevice, szTo);
        }

        /// <summary>
        /// Same flow as TWS_DivertCallActive, but ends in DivertCallQueued on the chosen monitor.
        /// </summary>
        public int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (token != null)
            {
                res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            Telvirex.TWS.GenericClass.IGenericMonitor gtspSave = CurrentMonitor;
            if (szDevice != defaultDevice && !AllowAllDevices && contact != null && contact.Devices[0].Number != RaldaNo.RaldaNo.MagicString)
            {
                CurrentMonitor = null;
                res = InitDeviceContext(szDevice, RaldaNo.EGuidType.PHONE_USER);
                if (!res.Ok || CurrentMonitor == null)
                {
                    CurrentMonitor = gtspSave;
                }

            }
            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);

            return (int)CurrentMonitor.DivertCallQueued(szDevice, szTo);
        }

        /// <summary>
        /// The default-device variant skips device context, authorization and ownership checks. It
        /// only requires defaultDevice to be non-empty, otherwise it returns
        /// CTI_ERROR_BADPARAMETER. Only the target is resolved; defaultDevice is not normalized.
        /// </summary>
        public int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)RaldaNo.EError.CTI_ERROR_BADPARAMETER;

            szTo = TWS_ResolveNumber(defaultDevice, szTo);

            return (int)CurrentMonitor.DivertCallQueued(defaultDevice, szTo);

        }

        /// <summary>
        /// Same checks and monitor switch as TWS_DivertCallActive, but diverts the specific call
        /// szCall instead of the device's active call.
        /// </summary>
        public int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (token != null)
            {
                res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            Telvirex.TWS.GenericClass.IGenericMonitor gtspSave = CurrentMonitor;
            if (szDevice != defaultDevice && !AllowAllDevices && contact != null && contact.Devices[0].Number != RaldaNo.RaldaNo.MagicString)
            {
                CurrentMonitor = null;
                res = InitDeviceContext(szDevice, RaldaNo.EGuidType.PHONE_USER);
                if (!res.Ok || CurrentMonitor == null)
                {
                    CurrentMonitor = gtspSave;
                }

            }
            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);

            return (int)CurrentMonitor.DivertCall(szCall, szDevice, szTo);
        }

        /// <summary>
        /// Puts call szCall on szDevice on hold. Unlike the divert methods, szDevice is passed to
        /// the monitor without NormalizeNumber.
        /// </summary>
        public int TWS_HoldCall(string tokenGuid, string szCall, string szDevice)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (token != null)
            {
                res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }


            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            return (int)CurrentMonitor.HoldCall(szCall, szDevice);
        }
        /// <summary>
        /// Holds whatever call is active on szDevice, with the same checks as TWS_HoldCall.
        /// </summary>
        public int TWS_HoldCallActive(string tokenGuid, string szDevice)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (token != null)
            {
                res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            return (int)CurrentMonitor.HoldCallActive(szDevice);
        }

        /// <summary>
        /// Holds the active call on defaultDevice with only the token check and a non-empty test on
        /// defaultDevice, like TWS_DivertCallQueuedByDefaultDevice.
        /// </summary>
        public int TWS_HoldCallActiveByDefaultDevice(string tokenGuid)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)RaldaNo.EError.CTI_ERROR_BADPARAMETER;

            return (int)CurrentMonitor.HoldCallActive(defaultDevice);
        }

        /// <summary>
        /// Picks up a call ringing on szTo from szDevice. When no token is loaded and szTo belongs
        /// to a contact whose first device differs in protocol or PBX link, the roles are reversed.
        /// The other side's context is loaded, the two numbers are swapped, and instead of an
        /// intercept the saved monitor is asked to auto-answer while the other side diverts its
        /// active call.
        /// </summary>
        public int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo)
        {
            int nRes;
            bool bAutoAnswer = false;

            DorsaLix.CResult initRes = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!initRes.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            // Kept before any InitDeviceContext call replaces CurrentMonitor. In the reversed path
            // it is the original user's monitor that receives the auto-answer request.
            Telvirex.TWS.GenericClass.IGenericMonitor save_tsp = CurrentMonitor;

            // Uses this.contact.DomainGuid, so InitContext must have loaded a contact. The lookup
            // runs before the token test and its result is only used when no token is present.
            DorsaLix.CContact[] ct = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(szTo, this.contact.DomainGuid, true, null);

            if (token != null)
            {
                DorsaLix.CResult res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.None, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }
            else if(ct != null && ct.Length > 0 && ct[0] != null  && !HaveSameDeviceProtocol(ct[0], contact))
            {
                bAutoAnswer = true;

                DorsaLix.CResult res = InitDeviceContext(ct[0].DomainGuid, szTo, EWhereToExecute.None, ct[0]);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));

                // Swap example: intercepting "2000" from "1000" across protocols gives szDevice
                // "2000" and szTo "1000", so the checks below run against the other contact's
                // device.
                string sas = szDevice;
                szDevice = szTo;
                szTo = sas;

                // The token switches to that contact's user so the authorization check matches the
                // swapped device. If the user has no token, the original token is kept.
                DorsaLix.CToken userToken = TWS_Context.CContext.Controllers.Tokens.GetTokenByUser(ct[0].Guid);
                if (userToken != null)
                    tokenGuid = userToken.Guid;
            }


            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            // Interception is refused with -29 while a forward number other than the default
            // device is active. This is checked after authorization.
            if (!string.IsNullOrEmpty(forwardNumber) && forwardNumber != defaultDevice)
                return -29;

            string szNumberCalled = string.Empty;
            // Only the target is normalized; szDevice goes to the monitor as given.
            szNumberCalled = NormalizeNumber(szTo);

            if (!bAutoAnswer)
            {
                nRes = (int)CurrentMonitor.InterceptCall(szDevice, szNumberCalled);
            }
            else
            {
                // The auto-answer request on the saved monitor is issued before the divert. In the
                // swap example that is AutoAnswerCallFrom("1000", "2000") followed by
                // DivertCallActive("2000", "1000") on the other side's monitor.
                if (save_tsp != null)
                    save_tsp.AutoAnswerCallFrom(szNumberCalled, szDevice);

                nRes = (int)CurrentMonitor.DivertCallActive(szDevice, szNumberCalled);
            }

            return nRes;
        }

        /// <summary>
        /// Compares the first device of each contact. When both PbxLinkGuid values are blank, only
        /// Protocole must match. Otherwise both Protocole and PbxLinkGuid must be equal, so one
        /// blank link and one set link gives false. A false result sends callers into the
        /// cross-protocol auto-answer path.
        /// </summary>
        private bool HaveSameDeviceProtocol(DorsaLix.CContact firstContact, DorsaLix.CContact secondContact)
        {
            bool ok = false;
            try
            {
                TWS_Logger.CLogger.Info("Device {0}, device {1} to check", firstContact.Devices[0], secondContact.Devices[0]);

                if (firstContact != null && firstContact.Devices[0] != null && secondContact != null && secondContact.Devices[0] != null)
                {
                    DorsaLix.CDevice firstDevice = firstContact.Devices[0];
                    DorsaLix.CDevice secondDevice = secondContact.Devices[0];

                    // Example: same protocol with links "" and "" gives true; same protocol with
                    // links "A" and "" goes to the else branch and gives false.
                    if (string.IsNullOrWhiteSpace(firstDevice.PbxLinkGuid) && string.IsNullOrWhiteSpace(secondDevice.PbxLinkGuid))
                    {
                        ok = firstDevice.Protocole == secondDevice.Protocole;
                    }
                    else
                    {
                        ok = firstDevice.Protocole == secondDevice.Protocole && firstDevice.PbxLinkGuid == secondDevice.PbxLinkGuid;
                    }

                    TWS_Logger.CLogger.Info("Device {0} check with device {1} PbxLinkGuid {2} check with PbxLinkGuid {3} result {4}", firstDevice.Protocole, secondDevice.Protocole, firstDevice.PbxLinkGuid, secondDevice.PbxLinkGuid, ok.ToString());

                }

            }
            catch (Exception exc)
            {
                // Any exception, such as one from indexing an empty Devices list, is logged and
                // leaves ok false, which callers treat as differing protocols.
                TWS_Logger.CLogger.Error(exc);
            }

            return ok;
        }

        /// <summary>
        /// Default-device form of TWS_InterceptCall. It has no token branch and no authorization or
        /// ownership checks. The cross-protocol test always runs when szTo matches a contact.
        /// </summary>
        public int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo)
        {
            bool bAutoAnswer = false;

            DorsaLix.CResult initRes = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!initRes.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            Telvirex.TWS.GenericClass.IGenericMonitor save_tsp = CurrentMonitor;

            DorsaLix.CContact[] ct = TWS_Context.CContext.Controllers.Contacts.GetByPhoneNumber(szTo, this.contact.DomainGuid, true, null);

            if (ct != null && ct.Length > 0 && ct[0] != null && !HaveSameDeviceProtocol(ct[0], contact))
            {
                bAutoAnswer = true;
                // The default device is captured before InitDeviceContext runs, so szTo gets the
                // original default device even if that call changes the field. The later calls
                // then use defaultDevice as it stands after the switch.
                string memDevice = defaultDevice;
                DorsaLix.CResult res = InitDeviceContext(ct[0].DomainGuid, szTo, EWhereToExecute.None, ct[0]);

                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));

                szTo = memDevice;
            }

            string szNumberCalled = string.Empty;
            szNumberCalled = NormalizeNumber(szTo);
            if (!bAutoAnswer)
            {
                // Same-protocol or unknown target: a plain intercept from the default device.
                return (int)CurrentMonitor.InterceptCall(defaultDevice, szNumberCalled);
            }
            else
            {
                // As in TWS_InterceptCall, the auto-answer is requested on the saved monitor
                // before the divert is issued on the switched one.
                if (save_tsp != null)
                    save_tsp.AutoAnswerCallFrom(szNumberCalled, defaultDevice);

                return (int)CurrentMonitor.DivertCallActive(defaultDevice, szNumberCalled);
            }
        }
        /// <summary>
        /// Dials szTo, or adds a consultation call when a call is already in progress. When
        /// defaultDevice is not MagicString and AllowAllDevices is off, the call always goes out
        /// from defaultDevice, and an active forward number turns it into a callback. Otherwise
        /// szDevice is used.
        /// </summary>
        public int TWS_MakeCall(string tokenGuid, string szDevice, string szTo)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            if (token != null)
            {
                res = InitDeviceContext(token.DomainGuid, szDevice, EWhereToExecute.IfSIPCallAnswerFromCaller, null);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EErrorParser.Parse(res.ErrorMessage));
            }

            if (!IsPhoneAuthorized(tokenGuid, szDevice, false))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;

            if (!IsMyDevice(szDevice))
                return (int)RaldaNo.EError.CTI_WARN_DEVICENOTHANDLED;


            string number;
            if (defaultDevice != RaldaNo.RaldaNo.MagicString && !AllowAllDevices)
            {
                if(!String.IsNullOrEmpty(forwardNumber) && forwardNumber != defaultDevice)
                {
                    // The callback rings the forward number first and then links it to szTo
                    // through Make2CallTransfer.
                    return TWS_MakeCallbackByDefaultDevice(tokenGuid, forwardNumber, szTo);
                }
                // This method passes tokenGuid as the first argument of TWS_ResolveNumber, while
                // the divert methods pass the device.
                number = TWS_ResolveNumber(tokenGuid, szTo);
                Telvirex.TWS.GenericClass.CGenericCCo cco = CurrentMonitor.GetActiveCCo(defaultDevice);
                if (cco == null)
                {
                    return (int)CurrentMonitor.MakeCall(defaultDevice, number);
                }
                else
                {
                    // Only a stable incoming or outgoing call leads to a consultation. Any other
                    // call type or state, including a call still ringing, falls through to a plain
                    // MakeCall.
                    if (cco.m_ccoType == RaldaNo.ECCoType.OUTGOING_CCO || cco.m_ccoType == RaldaNo.ECCoType.INCOMING_CCO)
                    {
                        if (cco.m_ccoState == RaldaNo.ECCoState.STABLE_CCO)
                        {
                            return (int)CurrentMonitor.ConsultationCallActive(defaultDevice, number);
                        }
                    }
                    return (int)CurrentMonitor.MakeCall(defaultDevice, number);
                }
            }
            else
            {
                string number2 = TWS_ResolveNumber(tokenGuid, szTo);

                Telvirex.TWS.GenericClass.CGenericCCo cco = CurrentMonitor.GetActiveCCo(szDevice);
                if (cco == null)
                {
                    return (int)CurrentMonitor.MakeCall(szDevice, number2);
                }
                else
                {
                    if (cco.m_ccoType == RaldaNo.ECCoType.OUTGOING_CCO || cco.m_ccoType == RaldaNo.ECCoType.INCOMING_CCO)
                    {
                        if (cco.m_ccoState == RaldaNo.ECCoState.STABLE_CCO)
                        {
                            // The first connection decides the case: an established outgoing leg
                            // gets a new MakeCall, any other stable call gets a consultation.
                            if (cco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.ESTABLISHED_CONNECTION && cco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTGOING_CONNECTION)
                            {
                                return (int)CurrentMonitor.MakeCall(szDevice, number2);
                            }
                            else
                            {
                                return (int)CurrentMonitor.ConsultationCallActive(szDevice, number2);
                            }
                        }
                    }
                    return (int)CurrentMonitor.MakeCall(szDevice, number2);
                }
            }
        }

        /// <summary>
        /// Dials from the default device. For external numbers it first checks whether the user's
        /// line is marked busy, and in that case it warns the user and does not dial.
        /// </summary>
        public int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.IfSIPCallAnswerFromCaller);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);

            // Returns -250 when the token context produced no monitor.
            if (CurrentMonitor == null)
                return -250;

            if (!String.IsNullOrEmpty(tokenGuid) && !String.IsNullOrEmpty(szTo))
            {
                // The internal length defaults to 7 unless the domain's dialing plan gives one.
                // Only numbers longer than this take the busy check; for example, with length 4,
                // "0612345678" is checked and "1234" is not.
                int internalLength = 7;
                DorsaLix.CDialingPlan dp = null;
                if (this.contact != null)
                {
                    dp = TWS_Context.CContext.Controllers.DialingPlan.GetByDomain(this.contact.DomainGuid, true);

                    if(dp != null)
                    {
                        internalLength = dp.InternalLength;
                    }

                    
                }
                if (szTo.Length > internalLength)
                {
                    // This local contact, found by token, shadows the field inside this block. It
                    // is not null-checked before contact.Guid is used.
                    DorsaLix.CContact contact = TWS_Context.CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);

                    DorsaLix.CResult<DorsaLix.CPresenceInfo[]> actualPresence = TWS_Context.CContext.Controllers.Contacts.GetContactActualPresence(contact.Guid);
                    // The check needs a successful, non-empty presence result and the
                    // ANTENNA.TOBUSY.ENABLED user parameter, which defaults to false.
                    if (actualPresence != null && (actualPresence as DorsaLix.CResult).Ok && actualPresence.Result != null && actualPresence.Result.Length > 0 && TWS_Context.CContext.Controllers.Parameters.GetValue<bool>("ANTENNA.TOBUSY.ENABLED", false, contact.Guid, RaldaNo.UserProfil.DEFAULT) && !String.IsNullOrEmpty(szTo))
                    {
                        DorsaLix.CPresenceInfo presence = actualPresence.Result.FirstOrDefault(a => a.IsPresent && a.StatusAfterEnd);

                        // Only the first present entry with StatusAfterEnd is examined. A
                        // StatusBusy of exactly "OCCONN" sends a SHOW.WARNING event to the user's
                        // mobile token and returns 20 without dialing.
                        if (presence != null && presence.StatusBusy == "OCCONN")
                        {
                            Telvirex.TWS.GenericClass.CGenericMessageEvent msg = new Telvirex.TWS.GenericClass.CGenericMessageEvent("SHOW.WARNING", RaldaNo.UserProfil.DEFAULT, "The call to Token:" + tokenGuid + " CalledNumber:" + szTo + " is impossible because your phone line is already in use.");
                            Telvirex.TWS.GenericClass.CGenericEvent genericEvent = new Telvirex.TWS.GenericClass.CGenericEvent(contact.Guid, TWS_Context.CContext.Controllers.Tokens.MOBILE_TOKEN, string.Empty, msg);
                            EventProvider.sendGenericEvent(genericEvent, false);

                            return 20;
                        }
                    }
                }

            }

            // As in TWS_MakeCall, an active forward number turns the request into a callback
            // through that number.
            if (!string.IsNullOrEmpty(forwardNumber) && forwardNumber != defaultDevice)
                return TWS_MakeCallbackByDefaultDevice(tokenGuid, this.forwardNumber, szTo);
            string number = szTo;
            // With a SIP toolkit monitor, szTo is dialed unresolved; every other monitor type gets
            // the resolved number.
            if (CurrentMonitor != null && !(CurrentMonitor is Telvirex.TWS.Toolkit.CSipTLKMonitor))
                number = TWS_ResolveNumber(tokenGuid, szTo);
            TWS_Logger.CLogger.Debug("TWS_MakeCallByDefaultDevice number = " + number + " szTo = " + szTo + " szDefaultDevice = " + defaultDevice);

            // Same active-call decision as the non-default branch of TWS_MakeCall: no call means
            // MakeCall, a stable call with an established outgoing first leg means MakeCall, any
            // other stable incoming or outgoing call means a consultation.
            Telvirex.TWS.GenericClass.CGenericCCo cco = CurrentMonitor.GetActiveCCo(defaultDevice);
            if (cco == null)
            {
                return (int)CurrentMonitor.MakeCall(defaultDevice, number);
            }
            if (cco.m_ccoType == RaldaNo.ECCoType.OUTGOING_CCO || cco.m_ccoType == RaldaNo.ECCoType.INCOMING_CCO)
            {
                if (cco.m_ccoState == RaldaNo.ECCoState.STABLE_CCO)
                {
                    if (cco.m_Connections[0].m_currentState == RaldaNo.EConnectionState.ESTABLISHED_CONNECTION && cco.m_Connections[0].m_connectionDirection == RaldaNo.EConnectionDirection.OUTGOING_CONNECTION)
                    {
                        return (int)CurrentMonitor.MakeCall(defaultDevice, number);
                    }
                    else
                    {
                        return (int)CurrentMonitor.ConsultationCallActive(defaultDevice, number);
                    }
                }
            }
            return (int)CurrentMonitor.MakeCall(defaultDevice, number);
        }
        /// <summary>
        /// Links two numbers through the default device. Both are resolved against defaultDevice,
        /// and the method returns -1 without dialing when that device already has an active
        /// connection.
        /// </summary>
        public int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2)
        {
            DorsaLix.CResult res = InitContext(tokenGuid, true, EWhereToExecute.None);
            if (!res.Ok)
                return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);
            string realNum1 = TWS_ResolveNumber(defaultDevice, szNum1);
            string realNum2 = TWS_ResolveNumber(defaultDevice, szNum2);

            if (CurrentMonitor.GetActiveConnection(defaultDevice) != null)
                return -1;
            else
                return (int)CurrentMonitor.Make2CallTransfer(defaultDevice, realNum1, realNum2);
        }

        /// <summary>
        /// Queries the default device's state through ContactMonitor. MAGIC_TOKEN loads the context
        /// by user GUID, and the result of that load is not checked. SIP over TCP/IP returns 0
        /// without a query.
        /// </summary>
        public int TWS_QueryDevice(string tokenGuid, string userGuid, short mode)
        {
            int nRes = -1;
            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                DorsaLix.CResult res = InitContext(tokenGuid, false, EWhereToExecute.None);
                if (!res.Ok)
                    return Convert.ToInt32(RaldaNo.EError.CTI_ERROR_TOOLKITFAIL);
            }

            if (mediaProtocol == RaldaNo.EMediaProtocol.MEDIAPROTOCOL_TCPIP && protocol == RaldaNo.EProtocol.PROTOCOL_SIP)
                return 0;

            UpdateContactMonitor();
            if (ContactMonitor == null)
                return nRes;
            Int64 requestID;
            nRes = (int)ContactMonitor.QueryDevice(defaultDevice, mode, out requestID);
            // A positive first result means an asynchronous answer follows, so the method waits
            // for the event tied to requestID.
            if (nRes > 0)
            {
                nRes = (int)ContactMonitor.waitResponseEvent(requestID);
            }
            // A zero result returns the request ID instead. For example, QueryDevice returning 1
            // with requestID 42, then a wait returning 0, gives 42. Negative results pass through
            // unchanged.
            if (nRes == 0)
            {
                nRes = (int)requestID;
            }
            return nRes;
        }

        /// <summary>
        /// Returns forwarding info for the default device, or null when the token context fails or
        /// no contact monitor exists.
        /// </summary>
        public DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid)
        {
            DorsaLix.CForwardInfo rqCForwardInfo = null;

            if (tokenGuid == TWS_Context.CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                DorsaLix.CResult res = InitContext(tokenGuid, false, EWhereToExecute.None);
                if (!res.Ok)
                    return null;
            }

            // For SIP over TCP/IP the answer comes from CurrentMonitor and is marked IsSoftPhone
            // true. For other devices ContactMonitor answers and the flag is set false.
            if (mediaProtocol == RaldaNo.EMediaProtocol.MEDIAPROTOCOL_TCPIP && protocol == RaldaNo.EProtocol.PROTOCOL_SIP)
            {
                rqCForwardInfo = CurrentMonitor.QueryDeviceForwardInfo(defaultDevice);
                if (rqCForwardInfo != null)
                    rqCForwardInfo.IsSoftPhone = true;

                return rqCForwardInfo;
            }

            UpdateContactMonitor();
            if (ContactMonitor != null)
            {
                rqCForwardInfo = ContactMonitor.QueryDeviceForwardInfo(defaultDevice);
                if (rqCForwardInfo != null)
                    rqCForwardInfo.IsSoftPhone = false;

                return rqCForwardInfo;
            }
            else
            {
                return null;
            }
        }

        #endregion IToolkitWebSvc_Members
    }
}
