using System;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using TWS_ContextSvc;
using System.Threading;

namespace TWS_RulesController
{
    /// <summary>
    /// T_TOOLKIT on the WebSvc.
    /// </summary>
    public class CWebSvc
    {
        /// <summary>
        /// The singleton accessor.
        /// </summary>
        private static CWebSvc m_Instance = null;

        /// <summary>
        /// Instance getter.
        /// </summary>
        /// <returns>The CWebSvc singleton instance.</returns>
        public static CWebSvc Instance
        {
            get
            {
                // Lazily created on first access, and there is no locking around the check.
                if (m_Instance == null)
                {
                    m_Instance = new CWebSvc();
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// Test if fwd info structure are equal or not.
        /// <list type="bullet"><listheader>
        /// The test rule is to check each fwd number field (or info field) by pair given this condition:
        /// </listheader><item>
        /// field from param <tt>a</tt> is NULL or empty or at line drop.
        /// </item><item>
        /// <b>AND<b>
        /// </item><item>
        /// field from param <tt>b</tt> is NULL or empty or at line drop.
        /// </item></list>
        /// </summary>
        /// <param name="a">structure a to test to structure b.</param>
        /// <param name="b">structure b to test to structure a</param>
        /// <returns><ul><li>
        /// <b>true</b>: if <paramref name="a"/> equals <paramref name="b"/>.
        /// </item><li>
        /// <b>false</b>: otherwise.
        /// </item></ul></returns>
        private bool AreForwardInfoEquals(CForwardInfo a, CForwardInfo b)
        {
            // Starts true and is AND-ed per field, so one failing field makes the whole result
            // false.
            bool areEquals = true;

            // Either side null counts as a mismatch. A poll that never returned data therefore
            // reports as a forward error, not success.
            if (a == null || b == null)
            {
                return false;
            }

            // A field in a passes when it is null or empty, since that condition was not
            // requested. A field set to HELPER_LINE_DROP passes only when b's field came back null
            // or empty. Any other value in a always fails. For example, a.Busy = HELPER_LINE_DROP
            // with b.Busy = "" gives true, but with b.Busy = "1234" gives false.
            areEquals &= string.IsNullOrEmpty(a.Busy) || ((a.Busy == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.Busy));
            areEquals &= string.IsNullOrEmpty(a.BusyExt) || ((a.BusyExt == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.BusyExt));
            areEquals &= string.IsNullOrEmpty(a.BusyInt) || ((a.BusyInt == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.BusyInt));

            areEquals &= string.IsNullOrEmpty(a.Imm) || ((a.Imm == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.Imm));
            areEquals &= string.IsNullOrEmpty(a.ImmExt) || ((a.ImmExt == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.ImmExt));
            areEquals &= string.IsNullOrEmpty(a.ImmInt) || ((a.ImmInt == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.ImmInt));

            areEquals &= string.IsNullOrEmpty(a.NoAns) || ((a.NoAns == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.NoAns));
            areEquals &= string.IsNullOrEmpty(a.NoAnsExt) || ((a.NoAnsExt == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.NoAnsExt));
            areEquals &= string.IsNullOrEmpty(a.NoAnsInt) || ((a.NoAnsInt == CStringDefs.HELPER_LINE_DROP) && string.IsNullOrEmpty(b.NoAnsInt));

            return areEquals;
        }
        /// <summary>
        /// Set forward off from condition.
        /// </summary>
        /// <param name="domainGuid">the domain of the user.</param>
        /// <param name="userGuid">this user.</param>
        /// <param name="condition">the forward keys condition to set off.</param>
        /// <returns>
        /// <para>
        /// An error code listy by <c>RaldaNo.EError</c>:
        /// </para>
        /// <ul><li>
        /// <c>EError.SUCCESS</c> if all went well.
        /// </li><li>
        /// <c>EError.TOOLKIT_ERROR_FWDINFO</c> if the forward info query are different as as sent.
        /// </li><li>
        /// <c>EError.INTERNAL_BACKEND_ERROR</c> if something unspected happen.
        /// </li></ul>
        /// </returns>
        public EError Toolkit_Rules_SetAllPBXForwardOFF(string domainGuid, string userGuid, int[] condition)
        {
            EError ret = EError.SUCCESS;
            CForwardInfo fwdinfo = null;

            // When condition is null, nothing is sent and SUCCESS is returned.
            if (condition != null && condition.Length >= 0)
            {
                try
                {
                    // Only the fields named by condition are set. Fields left null are treated as
                    // "not requested" by the later comparison.
                    CForwardInfo fwds = new CForwardInfo();

                    condition.ToList().ForEach(c =>
                    {
                        // Negative codes are skipped. Codes missing from the switch are ignored,
                        // so they add no field and are not checked afterwards. Repeating a code
                        // just sets the same field again.
                        if (c >= 0)
                        {
                            switch (c)
                            {
                                case 2:
                                    fwds.Busy = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 8:
                                    fwds.BusyExt = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 6:
                                    fwds.BusyInt = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 0:
                                    fwds.Imm = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 16:
                                    fwds.ImmExt = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 14:
                                    fwds.ImmInt = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 4:
                                    fwds.NoAns = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 12:
                                    fwds.NoAnsExt = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 10:
                                    fwds.NoAnsInt = CStringDefs.HELPER_LINE_DROP;
                                    break;
                                case 18:
                                    fwds.PersonnalNumber = CStringDefs.HELPER_LINE_DROP;
                                    break;
                            }
                        }
                    });

                    // The set call's own return is checked first. If it already reports IsUpdated,
                    // the polling loop is skipped.
                    fwdinfo = CContextSvc.Services.Toolkit(domainGuid)
                        .TWS_SetAllForwards(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid, fwds, null);
                    int timeout = 4000;
                    DateTime start = DateTime.Now;
                    TimeSpan elapsed = DateTime.Now - start;

                    // Polls every 300 ms until the device reports IsUpdated or more than 4000 ms
                    // have passed. That gives roughly 13 to 14 queries at most, so the call can
                    // block the thread for over four seconds. On timeout, fwdinfo holds whatever
                    // the last query returned, possibly null.
                    while ((fwdinfo == null || !fwdinfo.IsUpdated) && (elapsed.TotalMilliseconds <= timeout))
                    {
                        Thread.Sleep(300);
                        fwdinfo = CContextSvc.Services.Toolkit(domainGuid)
                            .TWS_QueryDeviceForwardInfo(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid);
                        elapsed = DateTime.Now - start;
                    }

                    // Compared against fwds, the request, not against what was sent. An empty
                    // condition array leaves fwds all null, so any non-null reply matches.
                    if (!AreForwardInfoEquals(fwds, fwdinfo))
                    {
                        ret = EError.TOOLKIT_ERROR_FWDINFO;
                    }

                    if (ret != EError.SUCCESS)
                    {
                        CLogger.Info("Rules_SetAllPBXForwardOFF: error={0}", ret.ToString());
                    }
                    else
                    {
                        CLogger.Info("Rules_SetAllPBXForwardOFF: userGuid={0}, cond.length={1}, ret={2}",
                            userGuid, condition.Length, ret);
                    }
                }
                catch (Exception)
                {
                    ret = EError.INTERNAL_BACKEND_ERROR;
                }
            }

            return ret;
        }

        /// <summary>
        /// Resolve a number whatever <tt>a</tt> is internal or external, according domain/user dialing plan.
        /// </summary>
        /// <param name="domainGuid">user domain.</param>
        /// <param name="userGuid">user to check.</param>
        /// <param name="number">number to resolve.</param>
        /// <returns>the resolve number, or the input number if not syntaxe has been matched.</returns>
        public string ResolveNumber(string domainGuid, string userGuid, string number)
        {
            // If no dialing-plan syntax matches, the input number comes back unchanged, which the
            // comparison relies on.
            return CContext.Controllers.DialingPlan.ResolveNumber(domainGuid, userGuid, number);
        }

        /// <summary>
        /// Test if fwd info structure are equal or not.
        /// <list type="bullet"><listheader>
        /// The test rule is to check each fwd number field (or info field) by pair given this condition:
        /// </listheader><item>
        /// <b>NOT</b>
        /// </item><item>
        /// field from param <tt>a</tt> is NULL or empty or at line drop. 
        /// </item><item>
        /// <b>AND NOT</b>
        /// </item><item>
        /// field from param <tt>b</tt> is NULL or empty or at line drop.
        /// </item><item>
        /// <b>AND</b>
        /// </item><item>
        /// number form param <tt>a</tt> resolved as a total number eq. number from param <tt>b</tt>
        /// </item></list>
        /// </summary>
        /// <param name="a">structure a to test to structure b.</param>
        /// <param name="b">structure b to test to structure a</param>
        /// <returns><ul><li>
        /// <b>true</b>: if <paramref name="a"/> equals <paramref name="b"/>.
        /// </item><li>
        /// <b>false</b>: otherwise.
        /// </item></ul></returns>
        private bool AreForwardInfoEquals(string domainGuid, string userGuid, CForwardInfo a, CForwardInfo b)
        {
            bool areEquals = true;

            // Null on either side is a mismatch, so a timed-out poll with no data yields
            // TOOLKIT_ERROR_FWDINFO.
            if (a == null || b == null)
            {
                return false;
            }

            // A field passes when a's field is empty, when the dialing-plan resolution of a's
            // number equals b's, or when the raw strings are equal. This accepts a device that
            // reports either the resolved or the raw form of the number.
            areEquals &= string.IsNullOrEmpty(a.Busy) ||
                (ResolveNumber(domainGuid, userGuid, a.Busy) == b.Busy) || (a.Busy == b.Busy);
            areEquals &= string.IsNullOrEmpty(a.BusyExt) ||
                (ResolveNumber(domainGuid, userGuid, a.BusyExt) == b.BusyExt) || (a.BusyExt == b.BusyExt);
            areEquals &= string.IsNullOrEmpty(a.BusyInt) ||
                (ResolveNumber(domainGuid, userGuid, a.BusyInt) == b.BusyInt) || (a.BusyInt == b.BusyInt);

            areEquals &= string.IsNullOrEmpty(a.Imm) ||
                (ResolveNumber(domainGuid, userGuid, a.Imm) == b.Imm) || (a.Imm == b.Imm);
            areEquals &= string.IsNullOrEmpty(a.ImmExt) ||
                (ResolveNumber(domainGuid, userGuid, a.ImmExt) == b.ImmExt) || (a.ImmExt == b.ImmExt);
            areEquals &= string.IsNullOrEmpty(a.ImmInt) ||
                (ResolveNumber(domainGuid, userGuid, a.ImmInt) == b.ImmInt) || (a.ImmInt == b.ImmInt);

            areEquals &= string.IsNullOrEmpty(a.NoAns) ||
                (ResolveNumber(domainGuid, userGuid, a.NoAns) == b.NoAns) || (a.NoAns == b.NoAns);
            areEquals &= string.IsNullOrEmpty(a.NoAnsExt) ||
                (ResolveNumber(domainGuid, userGuid, a.NoAnsExt) == b.NoAnsExt) || (a.NoAnsExt == b.NoAnsExt);
            areEquals &= string.IsNullOrEmpty(a.NoAnsInt) ||
                (ResolveNumber(domainGuid, userGuid, a.NoAnsInt) == b.NoAnsInt) || (a.NoAnsInt == b.NoAnsInt);

            return areEquals;
        }

        /// <summary>
        /// Set forward off from condition.
        /// </summary>
        /// <param name="domainGuid">the domain of the user.</param>
        /// <param name="userGuid">this user.</param>
        /// <param name="condition">the forward keys condition to set off.</param>
        /// <param name="to">the number to forward to.</param>
        /// <returns>
        /// <para>
        /// An error code listy by <c>RaldaNo.EError</c>:
        /// </para>
        /// <ul><li>
        /// <c>EError.SUCCESS</c> if all went well.
        /// </li><li>
        /// <c>EError.INVALID_PARAMETER</c> if the size of <c>to</c> & the size of <c>condition</c> are different.
        /// </li><li>
        /// <c>EError.TOOLKIT_ERROR_FWDINFO</c> if the forward info query are different as as sent.
        /// </li><li>
        /// <c>EError.INTERNAL_BACKEND_ERROR</c> if something unspected happen.
        /// </li></ul>
        /// </returns>
        public EError Toolkit_Rules_SetAllPBXForwardON(string domainGuid, string userGuid,
            int[] condition, string[] to)
        {
            EError ret = EError.SUCCESS;
            CForwardInfo fwdinfo = null;

            // The two arrays are paired by index, so their lengths must match. If they are null or
            // of unequal length, nothing is sent and SUCCESS is returned.
            if (condition != null && condition.Length >= 0
                && to != null && to.Length >= 0
                && condition.Length == to.Length)
            {
                try
                {
                    // fwds and fwdTo are filled with identical values and passed as the two
                    // separate forward arguments of TWS_SetAllForwards. fwds is also the reference
                    // for the final check.
                    CForwardInfo fwds = new CForwardInfo();
                    CForwardInfo fwdTo = new CForwardInfo();

                    // If a condition code repeats, the later index overwrites the earlier target
                    // number.
                    for (int index = 0; index < condition.Length; index++)
                    {
                        if (condition[index] >= 0)
                        {
                            switch (condition[index])
                            {
                                case 2:
                                    fwds.Busy = to[index];
                                    fwdTo.Busy = to[index];
                                    break;
                                case 8:
                                    fwds.BusyExt = to[index];
                                    fwdTo.BusyExt = to[index];
                                    break;
                                case 6:
                                    fwds.BusyInt = to[index];
                                    fwdTo.BusyInt = to[index];
                                    break;
                                case 0:
                                    fwds.Imm = to[index];
                                    fwdTo.Imm = to[index];
                                    break;
                                case 16:
                                    fwds.ImmExt = to[index];
                                    fwdTo.ImmExt = to[index];
                                    break;
                                case 14:
                                    fwds.ImmInt = to[index];
                                    fwdTo.ImmInt = to[index];
                                    break;
                                case 4:
                                    fwds.NoAns = to[index];
                                    fwdTo.NoAns = to[index];
                                    break;
                                case 12:
                                    fwds.NoAnsExt = to[index];
                                    fwdTo.NoAnsExt = to[index];
                                    break;
                                case 10:
                                    fwds.NoAnsInt = to[index];
                                    fwdTo.NoAnsInt = to[index];
                                    break;
                                case 18:
                                    fwds.PersonnalNumber = to[index];
                                    fwdTo.PersonnalNumber = to[index];
                                    break;
                            }
                        }
                    }

                    // The set call's result may already carry IsUpdated, in which case no polling
                    // happens.
                    fwdinfo = CContextSvc.Services.Toolkit(domainGuid)
                        .TWS_SetAllForwards(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid, fwdTo, fwds);
                    int timeout = 4000;
                    DateTime start = DateTime.Now;
                    TimeSpan elapsed = DateTime.Now - start;

                    // Same wait as the OFF path: 300 ms sleeps with a bound of about 4000 ms,
                    // after which the last reply is kept.
                    while ((fwdinfo == null || !fwdinfo.IsUpdated) && (elapsed.TotalMilliseconds <= timeout))
                    {
                        Thread.Sleep(300);
                        fwdinfo = CContextSvc.Services.Toolkit(domainGuid)
                            .TWS_QueryDeviceForwardInfo(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid);
                        elapsed = DateTime.Now - start;
                    }

                    // Uses the dialing-plan-aware comparison, because the device may store the
                    // target in resolved form.
                    if (!AreForwardInfoEquals(domainGuid, userGuid, fwds, fwdinfo))
                    {
                        ret = EError.TOOLKIT_ERROR_FWDINFO;
                    }

                    if (ret != EError.SUCCESS)
                    {
                        CLogger.Info("Rules_SetAllPBXForwardON: error={0}", ret.ToString());
                    }
                    else
                    {
                       CLogger.Info("Rules_SetAllPBXForwardON: userGuid={0}, cond.length={1}, ret={2}",
                           userGuid, condition.Length, ret);
                    }
                }
                catch (Exception)
                {
                    ret = EError.INTERNAL_BACKEND_ERROR;
                }
            }

            return ret;
        }

        /// <summary>
        /// Query forward info from the phone.
        /// </summary>
        /// <param name="domainGuid">the user domain.</param>
        /// <param name="tokenGuid">the client auth token.</param>
        /// <param name="userGuid">the user guid.</param>
        /// <returns>the forwards. NULL othrewise.</returns>
        public CForwardInfo Toolkit_Rules_QueryDeviceForwardInfo(string domainGuid, string tokenGuid, string userGuid)
        {
            CForwardInfo retVal = null;
            CForwardInfo fwdinfo = null;

            // A failed query and an empty reply both yield null, so callers cannot tell them
            // apart.
            try
            {
                fwdinfo = CContextSvc.Services.Toolkit(domainGuid)
                    .TWS_QueryDeviceForwardInfo(tokenGuid, userGuid);

                if (fwdinfo != null)
                {
                    // Callers receive a separate object produced by CTools.CopyObject rather than
                    // the toolkit's own instance.
                    retVal = CTools.CopyObject<CForwardInfo, CForwardInfo>(fwdinfo);
                }
            }
            catch (Exception)
            {
                retVal = null;
            }

            return retVal;
        }
    }
}
