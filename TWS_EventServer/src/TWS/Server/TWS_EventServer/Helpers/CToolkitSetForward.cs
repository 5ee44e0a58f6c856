/*
 * Turns call-forward requests for a user into toolkit service calls, then checks the outcome by
 * polling the forward state read back from the PBX. Callers use SetPBXForwardON or
 * SetPBXForwardOFF, which map a forward type to an integer condition code and pass it to
 * Toolkit_Rules_SetAllPBXForwardON or Toolkit_Rules_SetAllPBXForwardOFF. Those either set every
 * requested condition for the user in one call, or, when a device number is given, send each
 * condition to that device with a super token. Both then poll the forward info for about four
 * seconds and compare it with the request through IsAllForwardsOn or IsAllForwardsOff. The integer
 * codes are shared by GetIntForwardCondition and every switch block, and GetCondition adds one to
 * a code for the off direction.
 */
using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Security;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// CToolkitSetForward class which implement several functionalities on Set Forward side
    /// </summary>
    public class CToolkitSetForward
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static CToolkitSetForward _instance;
        /// <summary>
        /// CToolkitSetForward instance
        /// </summary>
        public static CToolkitSetForward Instance
        {
            get
            {
                // The object is created on the first read and the same object is returned after
                // that. The class declares no constructor, so the implicit public one still lets
                // other code create separate instances with new.
                if (_instance == null)
                {
                    _instance = new CToolkitSetForward();
                }
                return _instance;
            }
        }

        #region private methods
        /// <summary>
        /// Every toolkit call in this class goes through this accessor. It reads the services
        /// object from the service context on each call instead of keeping it in a field.
        /// </summary>
        private CServices GetService()
        {
            return TWS_ContextSvc.CContextSvc.Services;
        }
        #endregion

        /// <summary>
        /// get Super Token
        /// </summary>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public string get_SUPER_TOKEN(string userGuid)
        {
            string superToken = string.Empty;
            // Finds the contact whose Guid equals userGuid. If there is no match, contact is null
            // and the method returns an empty string.
            var contact = CContext.Database.Queryable<DorsaLix.CContact>().FirstOrDefault(obj => obj.Guid == userGuid);
            // Only contacts flagged as users get a token, because the request needs
            // contact.UserInfos.Username.
            if (contact != null && contact.IsUser)
            {
                // Requests a token for that username. The API key is built from the cached server
                // name with Agent scope, and the third argument is an empty string.
                var res = CContext.Controllers.Tokens.GetMyToken2(CApiKeysManager.Create(CHelps.GetServerNameCached(), EApiKeyScope.Agent), contact.UserInfos.Username, "");
                // If the result is not Ok, superToken stays empty, and the device path below then
                // passes an empty token to the toolkit.
                if (res.Ok)
                {
                    superToken = res.Result.Guid;
                }
            }
            return superToken;
        }

        /// <summary>
        /// Return Condition from EForwardType
        /// </summary>
        /// <param name="fwdType"></param>
        /// <returns></returns>
        public int GetIntForwardCondition(EForwardType fwdType)
        {
            // Matching is by member name, not by numeric value: fwdType.ToString() is compared
            // with each EForwardPBXType name. For example, an EForwardType member named BusyExt
            // maps to 8 whatever its own number is. These are the codes that the switch blocks
            // below recognize.
            if (fwdType.ToString() == EForwardPBXType.Busy.ToString()) return 2;
            if (fwdType.ToString() == EForwardPBXType.BusyExt.ToString()) return 8;
            if (fwdType.ToString() == EForwardPBXType.BusyInt.ToString()) return 6;
            if (fwdType.ToString() == EForwardPBXType.Imm.ToString()) return 0;
            if (fwdType.ToString() == EForwardPBXType.ImmExt.ToString()) return 16;
            if (fwdType.ToString() == EForwardPBXType.ImmInt.ToString()) return 14;
            if (fwdType.ToString() == EForwardPBXType.NoAns.ToString()) return 4;
            if (fwdType.ToString() == EForwardPBXType.NoAnsExt.ToString()) return 12;
            if (fwdType.ToString() == EForwardPBXType.NoAnsInt.ToString()) return 10;
            if (fwdType.ToString() == EForwardPBXType.PersonnalNumber.ToString()) return 18;
            // Any other name gives -1, which SetPBXForwardON and SetPBXForwardOFF treat as a
            // signal to make no toolkit call.
            return -1;
        }

        /// <summary>
        /// Resolve Number
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <param name="userGuid"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public string ResolveNumber(string domainGuid, string userGuid, string number)
        {
            // Delegates to the dialing plan. IsAllForwardsOn uses it so that a requested target
            // can be compared with the number read back from the PBX.
            return CContext.Controllers.DialingPlan.ResolveNumber(domainGuid, userGuid, number);
        }

        /// <summary>
        /// Check if all forwards are off.
        /// </summary>
        /// <param name="verify"></param>
        /// <returns></returns>
        private bool IsAllForwardsOff(CForwardInfo forward, CForwardInfo verify)
        {
            // Starts as true and is ANDed with one test per field, so one failing field makes the
            // whole result false.
            var currentCheck = true;

            // A missing request, or a read-back that was never obtained while polling, counts as
            // not off.
            if (forward == null || verify == null) return false;

            // Each field follows the same rule. An empty request field passes. The AAAA marker,
            // which the callers set for a condition to switch off, passes only if the PBX reports
            // that field empty. Any other value fails. Example: forward.Busy is AAAA and
            // verify.Busy is empty, so the test passes; if verify.Busy still holds a number, it
            // fails.
            currentCheck &= string.IsNullOrEmpty(forward.Busy) ? true : forward.Busy == "AAAA" ? string.IsNullOrEmpty(verify.Busy) : false;
            currentCheck &= string.IsNullOrEmpty(forward.BusyExt) ? true : forward.BusyExt == "AAAA" ? string.IsNullOrEmpty(verify.BusyExt) : false;
            currentCheck &= string.IsNullOrEmpty(forward.BusyInt) ? true : forward.BusyInt == "AAAA" ? string.IsNullOrEmpty(verify.BusyInt) : false;
            currentCheck &= string.IsNullOrEmpty(forward.Imm) ? true : forward.Imm == "AAAA" ? string.IsNullOrEmpty(verify.Imm) : false;
            currentCheck &= string.IsNullOrEmpty(forward.ImmExt) ? true : forward.ImmExt == "AAAA" ? string.IsNullOrEmpty(verify.ImmExt) : false;
            currentCheck &= string.IsNullOrEmpty(forward.ImmInt) ? true : forward.ImmInt == "AAAA" ? string.IsNullOrEmpty(verify.ImmInt) : false;
            currentCheck &= string.IsNullOrEmpty(forward.NoAns) ? true : forward.NoAns == "AAAA" ? string.IsNullOrEmpty(verify.NoAns) : false;
            currentCheck &= string.IsNullOrEmpty(forward.NoAnsExt) ? true : forward.NoAnsExt == "AAAA" ? string.IsNullOrEmpty(verify.NoAnsExt) : false;
            currentCheck &= string.IsNullOrEmpty(forward.NoAnsInt) ? true : forward.NoAnsInt == "AAAA" ? string.IsNullOrEmpty(verify.NoAnsInt) : false;

            // PersonnalNumber can be marked by the callers, but it is not among the fields
            // compared here, so it has no effect on the result.
            return currentCheck;
        }

        /// <summary>
        /// Inactivate all forwards.
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <param name="userGuid"></param>
        /// <param name="condition"></param>
        public EError Toolkit_Rules_SetAllPBXForwardOFF(string domainGuid, string userGuid, int[] condition, string deviceFrom = "")
        {
            // Stays NoError unless a device call is rejected, the read-back does not match, or an
            // exception is caught.
            EError res = EError.NoError;
            // Null means nothing has been read back yet; the polling loop below treats null as not
            // updated.
            CForwardInfo verify = null;

            // A null condition array skips all work and returns NoError. An empty array still
            // reaches the service calls, with no field marked.
            if (condition != null && condition.Length >= 0)
            {
                try
                {
                    // Collects the conditions to switch off as AAAA markers. IsAllForwardsOff
                    // later reads these markers to know which fields must come back empty.
                    var forward = new CForwardInfo();

                    // With no device number, all conditions go to the user in a single
                    // TWS_SetAllForwards call authenticated with the magic token.
                    if (string.IsNullOrWhiteSpace(deviceFrom))
                    {
                        condition.ToList().ForEach((c) =>
                        {
                            // Negative codes are skipped. Codes not listed in the switch mark
                            // nothing.
                            if (c >= 0)
                            {
                                switch (c)
                                {
                                    case 2: { forward.Busy = "AAAA"; } break;
                                    case 8: { forward.BusyExt = "AAAA"; } break;
                                    case 6: { forward.BusyInt = "AAAA"; } break;
                                    case 0: { forward.Imm = "AAAA"; } break;
                                    case 16: { forward.ImmExt = "AAAA"; } break;
                                    case 14: { forward.ImmInt = "AAAA"; } break;
                                    case 4: { forward.NoAns = "AAAA"; } break;
                                    case 12: { forward.NoAnsExt = "AAAA"; } break;
                                    case 10: { forward.NoAnsInt = "AAAA"; } break;
                                    case 18: { forward.PersonnalNumber = "AAAA"; } break;
                                }
                            }
                        });

                        // The return value becomes the first read-back. If it already reports
                        // IsUpdated, the polling loop does not run.
                        verify = GetService().Toolkit(domainGuid).TWS_SetAllForwards(CContext.Controllers.Tokens.MAGIC_TOKEN,
                                                                                        userGuid, forward, null);
                    }
                    else
                    {
                        // With a device number, each condition is sent in its own call with the
                        // user's super token, and get_SUPER_TOKEN runs once per condition.
                        for (int i = 0; i < condition.Length; i++)
                        {
                            // GetCondition with on set to false adds one to the code, so Busy (2)
                            // is sent as 3 and Imm (0) as 1. Convert.ToInt16 throws for a value
                            // outside the short range, which ends in the catch as UnexpectedError.
                            if (GetService()
                                    .Toolkit(domainGuid)
                                    .TWS_SetForwardOffByDevice(this.get_SUPER_TOKEN(userGuid), deviceFrom, Convert.ToInt16(GetCondition(condition[i], false))) == 0)
                            {
                                // Only conditions the device call accepted with 0 are marked; a
                                // rejected one makes the result ValuesDoesntMatch.
                                switch (condition[i])
                                {
                                    case 2: 
                                    {
                                        forward.Busy = "AAAA";
                                    } break;
                                    case 8:
                                    {
                                        forward.BusyExt = "AAAA";
                                    } break;
                                    case 6:
                                    {
                                        forward.BusyInt = "AAAA";
                                    } break;
                                    case 0:
                                    {
                                        forward.Imm = "AAAA";
                                    } break;
                                    case 16:
                                    {
                                        forward.ImmExt = "AAAA";
                                    } break;
                                    case 14:
                                    {
                                        forward.ImmInt = "AAAA";
                                    } break;
                                    case 4:
                                    {
                                        forward.NoAns = "AAAA";
                                    } break;
                                    case 12:
                                    {
                                        forward.NoAnsExt = "AAAA";
                                    } break;
                                    case 10:
                                    {
                                        forward.NoAnsInt = "AAAA";
                                    } break;
                                    case 18: 
                                    {
                                        forward.PersonnalNumber = "AAAA";
                                    } break;
                                }
                            }
                            else
                            {
                                res = EError.ValuesDoesntMatch;
                            }
                        }
                    }

                    // Polls until the read-back reports IsUpdated or 4000 ms have passed since
                    // this point.
                    int timeOut = 4000;
                    DateTime initial = DateTime.Now;
                    TimeSpan diff = DateTime.Now - initial;

                    // On the device path verify is still null here, so at least one poll happens.
                    // Each pass sleeps 500 ms first, which gives about eight polls before the
                    // limit when the queries return quickly.
                    while (
                        (verify == null || (verify != null && !verify.IsUpdated))
                        && diff.TotalMilliseconds <= timeOut
                        )
                    {
                        System.Threading.Thread.Sleep(500);

                        // The query follows the same route as the update: magic token and user
                        // guid without a device, or super token and device number with one.
                        if (string.IsNullOrWhiteSpace(deviceFrom))
                        {
                            verify = GetService().Toolkit(domainGuid).TWS_QueryDeviceForwardInfo(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid);
                        }
                        else
                        {
                            verify = GetService()
                                    .Toolkit(domainGuid)
                                    .TWS_QueryDeviceForwardInfoByDevice(this.get_SUPER_TOKEN(userGuid), deviceFrom);
                        }

                        // Time is measured from the start of polling, so slow queries mean fewer
                        // polls and do not extend the limit.
                        diff = DateTime.Now - initial;
                    }

                    // This check also runs after a timeout, so a read-back that never reached
                    // IsUpdated is still compared. A null verify always fails.
                    if (!IsAllForwardsOff(forward, verify))
                    {
                        res = EError.ValuesDoesntMatch;
                    }

                    // Failures log the reason. The success line reports how many conditions were
                    // sent, not which ones.
                    if (res != EError.NoError)
                    {
                        CLogger.Info("UpdateForwards failed, Reason: {0}", res.ToString());
                    }
                    else
                    {
                        CLogger.Info("UpdateForwards(userGuid:{0}, Conditions:{1}) Result:{2}", userGuid, condition.Length, res);
                    }
                }
                catch (Exception)
                {
                    // Any exception, including one from the toolkit or the conversions, becomes
                    // UnexpectedError and is not logged here.
                    res = EError.UnexpectedError;
                }
            }

            return res;
        }

        /// <summary>
        /// Check if all forwards are on.
        /// </summary>
        /// <param name="verify"></param>
        /// <returns></returns>
        private bool IsAllForwardsOn(string domainGuid, string userGuid, CForwardInfo forward, CForwardInfo verify)
        {
            // Same pattern as IsAllForwardsOff: one AND per field, so any mismatch makes the
            // result false.
            var currentCheck = true;

            // A null request or a null read-back counts as not on.
            if (forward == null || verify == null) return false;

            // A field that is empty in the request passes. A field that is set must equal the
            // reported value after it goes through ResolveNumber, so each set field costs one
            // dialing-plan call. Example: forward.Busy set to 123 passes only if ResolveNumber
            // returns exactly verify.Busy.
            currentCheck &= string.IsNullOrEmpty(forward.Busy) ? true : this.ResolveNumber(domainGuid, userGuid, forward.Busy) == verify.Busy;
            currentCheck &= string.IsNullOrEmpty(forward.BusyExt) ? true : this.ResolveNumber(domainGuid, userGuid, forward.BusyExt) == verify.BusyExt;
            currentCheck &= string.IsNullOrEmpty(forward.BusyInt) ? true : this.ResolveNumber(domainGuid, userGuid, forward.BusyInt) == verify.BusyInt;
            currentCheck &= string.IsNullOrEmpty(forward.Imm) ? true : this.ResolveNumber(domainGuid, userGuid, forward.Imm) == verify.Imm;
            currentCheck &= string.IsNullOrEmpty(forward.ImmExt) ? true : this.ResolveNumber(domainGuid, userGuid, forward.ImmExt) == verify.ImmExt;
            currentCheck &= string.IsNullOrEmpty(forward.ImmInt) ? true : this.ResolveNumber(domainGuid, userGuid, forward.ImmInt) == verify.ImmInt;
            currentCheck &= string.IsNullOrEmpty(forward.NoAns) ? true : this.ResolveNumber(domainGuid, userGuid, forward.NoAns) == verify.NoAns;
            currentCheck &= string.IsNullOrEmpty(forward.NoAnsExt) ? true : this.ResolveNumber(domainGuid, userGuid, forward.NoAnsExt) == verify.NoAnsExt;
            currentCheck &= string.IsNullOrEmpty(forward.NoAnsInt) ? true : this.ResolveNumber(domainGuid, userGuid, forward.NoAnsInt) == verify.NoAnsInt;

            // As in IsAllForwardsOff, PersonnalNumber is not among the fields compared.
            return currentCheck;
        }

        /// <summary>
        /// Get conditions from EventServer to TAPI
        /// <para>Work on mulitple conditions</para>
        /// </summary>
        /// <param name="conditions"></param>
        /// <param name="on"></param>
        /// <returns></returns>
        public static int[] GetConditions(int[] conditions, bool on)
        {
            // Null or empty input returns null, not an empty array.
            int[] ret = null;

            if (conditions != null && conditions.Length != 0)
            {
                ret = new int[conditions.Length];

                // The output keeps the input order, with one converted code per input code.
                for (int i = 0; i < conditions.Length; i++)
                {
                    ret[i] = GetCondition(conditions[i], on);
                }
            }

            return ret;
        }

        /// <summary>
        /// Get condition from EventServer to TAPI
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="on"></param>
        /// <returns></returns>
        public static int GetCondition(int condition, bool on)
        {
            // An on request keeps the code and an off request adds one. Example: NoAns 4 is sent
            // as 4 to switch on and as 5 to switch off.
            if (on)
            {
                return Convert.ToInt32(condition);
            }
            else
            {
                return Convert.ToInt32(condition + 1);
            }
        }

        /// <summary>
        /// Activate a forward.
        /// </summary>
        public EError SetPBXForwardON(string domainGuid, string guidUser, string from, string to, EForwardType fwdType)
        {
            // Starts as FeatureNotSupported, which is what the caller gets when the forward type
            // has no condition code.
            EError result = EError.FeatureNotSupported;
            try
            {
                CLogger.Info("Activate forward for user : {0} on : {1}", guidUser, to);
                // A -1 code skips the toolkit call, so the initial result is returned unchanged.
                var condition = GetIntForwardCondition(fwdType);
                if (condition != -1)
                {
                    // Wraps the single condition and target in one-element arrays so the length
                    // check in the multi-condition method passes. A non-blank from becomes
                    // deviceFrom and selects the per-device path.
                    result = Toolkit_Rules_SetAllPBXForwardON(domainGuid, guidUser, new int[] { condition }, new string[] { to }, from);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged here and reported as UnexpectedError.
                CLogger.Error(e);
                result = EError.UnexpectedError;
            }
            return result;
        }

        /// <summary>
        /// Deactivate a forward.
        /// </summary>
        public EError SetPBXForwardOFF(string domainGuid, string guidUser, string from, EForwardType fwdType)
        {
            // Starts as NoError, so an unmapped forward type returns success without any toolkit
            // call, unlike SetPBXForwardON.
            EError result = EError.NoError;
            try
            {
                CLogger.Info("Inactivate forward for user : {0}", guidUser);
                var condition = GetIntForwardCondition(fwdType);
                if (condition != -1)
                {
                    // A non-blank from becomes deviceFrom and selects the per-device path in the
                    // called method.
                    result = Toolkit_Rules_SetAllPBXForwardOFF(domainGuid, guidUser, new int[] { condition }, from);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result = EError.UnexpectedError;
            }
            return result;
        }

        /// <summary>
        /// Update the user forwards with a number
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <param name="userGuid"></param>
        /// <param name="condition"></param>
        /// <param name="to"></param>
        public EError Toolkit_Rules_SetAllPBXForwardON(string domainGuid, string userGuid, int[] condition, string[] to, string deviceFrom = "")
        {
            // Stays NoError unless a device call is rejected, the read-back does not match, or an
            // exception is caught.
            EError res = EError.NoError;
            CForwardInfo verify = null;

            // A null array, or condition and to of different lengths, skips all work and returns
            // NoError. condition[i] is always paired with to[i].
            if (condition != null && condition.Length >= 0 &&
                to != null && to.Length >= 0 &&
                condition.Length == to.Length)
            {
                try
                {
                    // forward holds the targets for the IsAllForwardsOn comparison. On the
                    // single-call path, check receives the same values and is passed to
                    // TWS_SetAllForwards ahead of forward.
                    var forward = new CForwardInfo();
                    var check = new CForwardInfo();

                    if (string.IsNullOrWhiteSpace(deviceFrom))
                    {
                        for (int i = 0; i < condition.Length; i++)
                        {
                            // Negative codes are skipped, and codes not listed in the switch
                            // record nothing.
                            if (condition[i] >= 0)
                            {
                                switch (condition[i])
                                {
                                    case 2:
                                    {
                                        // If a code appears twice, the later target overwrites the
                                        // earlier one in both objects, so the last pair wins.
                                        forward.Busy = to[i];
                                        check.Busy = to[i];
                                    } break;
                                    case 8:
                                    {
                                        forward.BusyExt = to[i];
                                        check.BusyExt = to[i];
                                    } break;
                                    case 6:
                                    {
                                        forward.BusyInt = to[i];
                                        check.BusyInt = to[i];
                                    } break;
                                    case 0:
                                    {
                                        forward.Imm = to[i];
                                        check.Imm = to[i];
                                    } break;
                                    case 16:
                                    {
                                        forward.ImmExt = to[i];
                                        check.ImmExt = to[i];
                                    } break;
                                    case 14:
                                    {
                                        forward.ImmInt = to[i];
                                        check.ImmInt = to[i];
                                    } break;
                                    case 4:
                                    {
                                        forward.NoAns = to[i];
                                        check.NoAns = to[i];
                                    }
                                    break;
                                    case 12:
                                    {
                                        forward.NoAnsExt = to[i];
                                        check.NoAnsExt = to[i];
                                    } break;
                                    case 10:
                                    {
                                        forward.NoAnsInt = to[i];
                                        check.NoAnsInt = to[i];
                                    } break;
                                    case 18:
                                    {
                                        forward.PersonnalNumber = to[i];
                                        check.PersonnalNumber = to[i];
                                    } break;
                                }
                            }
                        }

                        // The return value becomes the first read-back. If it already reports
                        // IsUpdated, the polling loop does not run.
                        verify = GetService().Toolkit(domainGuid).TWS_SetAllForwards(CContext.Controllers.Tokens.MAGIC_TOKEN, 
                                                                                        userGuid, check, forward);
                    }
                    else
                    {
                        // With a device number, each condition is sent in its own call with the
                        // user's super token, and get_SUPER_TOKEN runs once per condition.
                        for (int i = 0; i < condition.Length; i++)
                        {
                            // GetCondition with on set to true passes the code unchanged, so Busy
                            // stays 2. to[i] is sent as given; dialing-plan resolution happens
                            // only later, in the comparison.
                            if (GetService()
                                    .Toolkit(domainGuid)
                                    .TWS_SetForwardOnByDevice(this.get_SUPER_TOKEN(userGuid), deviceFrom, to[i], Convert.ToInt16(GetCondition(condition[i], true))) == 0)
                            {
                                // Only conditions the device accepted with 0 are recorded; a
                                // rejected one makes the result ValuesDoesntMatch.
                                switch (condition[i])
                                {
                                    case 2:
                                    {
                                        forward.Busy = to[i];
                                    } break;
                                    case 8:
                                    {
                                        forward.BusyExt = to[i];
                                    } break;
                                    case 6:
                                    {
                                        forward.BusyInt = to[i];
                                    } break;
                                    case 0:
                                    {
                                        forward.Imm = to[i];
                                    } break;
                                    case 16:
                                    {
                                        forward.ImmExt = to[i];
                                    } break;
                                    case 14:
                                    {
                                        forward.ImmInt = to[i];
                                    } break;
                                    case 4:
                                    {
                                        forward.NoAns = to[i];
                                    } break;
                                    case 12:
                                    {
                                        forward.NoAnsExt = to[i];
                                    } break;
                                    case 10:
                                    {
                                        forward.NoAnsInt = to[i];
                                    } break;
                                    case 18:
                                    {
                                        forward.PersonnalNumber = to[i];
                                    } break;
                                }
                            }
                            else
                            {
                                res = EError.ValuesDoesntMatch;
                            }
                        }
                    }

                    // Polls for up to 4000 ms, as in the off method, until the read-back reports
                    // IsUpdated.
                    int timeOut = 4000;
                    DateTime initial = DateTime.Now;
                    TimeSpan diff = DateTime.Now - initial;

                    // On the device path verify is still null here, so at least one poll happens.
                    // Each pass sleeps 500 ms before querying.
                    while ((verify == null || (verify != null && !verify.IsUpdated))
                        && diff.TotalMilliseconds <= timeOut
                        )
                    {
                        System.Threading.Thread.Sleep(500);

                        // The query uses the same route as the update: magic token without a
                        // device, or super token and device number with one.
                        if (string.IsNullOrWhiteSpace(deviceFrom))
                        {
                            verify = GetService().Toolkit(domainGuid).TWS_QueryDeviceForwardInfo(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid);
                        }
                        else
                        {
                            verify = GetService()
                                    .Toolkit(domainGuid)
                                    .TWS_QueryDeviceForwardInfoByDevice(this.get_SUPER_TOKEN(userGuid), deviceFrom);
                        }

                        // Time is measured from the start of polling, so slow queries mean fewer
                        // polls and do not extend the limit.
                        diff = DateTime.Now - initial;
                    }

                    // Compares the requested targets, after resolution, with the last read-back,
                    // even if it never reported IsUpdated. A null verify always fails.
                    if (!IsAllForwardsOn(domainGuid, userGuid, forward, verify))
                    {
                        res = EError.ValuesDoesntMatch;
                    }

                    // Failures log the reason. The success line reports how many conditions were
                    // sent.
                    if (res != EError.NoError)
                    {
                        CLogger.Info("UpdateForwards failed, Reason: {0}", res.ToString());
                    }
                    else
                    {
                        CLogger.Info("UpdateForwards(userGuid:{0}, Conditions:{1}) Result:{2}", userGuid, condition.Length, res);
                    }
                }
                catch (Exception)
                {
                    // Any exception, including a conversion overflow, becomes UnexpectedError and
                    // is not logged here.
                    res = EError.UnexpectedError;
                }
            }

            return res;
        }

        /// <summary>
        /// Retrieves forwarding information from TAPI 
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <param name="tokenGuid"></param>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public CForwardInfo Toolkit_Rules_QueryDeviceForwardInfo(string domainGuid, string tokenGuid, string userGuid)
        {
            CForwardInfo forwardResult = null;
            CForwardInfo forwardInfo = null;

            try
            {
                // Unlike the set methods, this query uses the token supplied by the caller, not
                // the magic token or a super token.
                forwardInfo = GetService().Toolkit(domainGuid).TWS_QueryDeviceForwardInfo(tokenGuid, userGuid);
                // A null answer from the toolkit leaves forwardResult null.
                if (forwardInfo != null)
                {
                    // A non-null answer is passed through CTools.CopyObject, and that call's
                    // result is returned.
                    forwardResult = CTools.CopyObject<CForwardInfo, CForwardInfo>(forwardInfo);
                }
            }
            catch (Exception)
            {
                // Any exception also yields null, so callers cannot tell a failed query from one
                // that returned no info.
                forwardResult = null;
            }
            return forwardResult;
        }
    }
}
