/*
 * Tells which call-forward kinds each PBX type supports, from three hard-coded tables that share
 * no data. Values exposes a bool grid built by FillValues on first read. ForwardTypeOriginList and
 * ForwardTypeShortListByPBX each build a new list from their own switch, filtered by the caller's
 * permission flags, and never return it empty. Changing a PBX's support means editing each switch
 * separately, and the tables can disagree: CISCO's grid row allows busy and no-answer forwards
 * while its short list offers only IMMEDIATE.
 */
using System.Collections.ObjectModel;
using RaldaNo;

namespace DorsaLix.RaldaNo
{
    public class CRuleForwardPBXLimit
    {
        /// <summary>
        /// Null until Values is first read. Indexed [PBX position, forward position], where a
        /// position is the index in Enum.GetValues, not the enum value; every cell starts false and
        /// FillValues only ever sets cells to true.
        /// </summary>
        private static bool[,] _constantValues;

        /// <summary>
        /// Matches the PBX at position i against the case groups and compares the forward type at
        /// position j by value, so alias names such as CFU or BusyBoth pass the same checks as
        /// IMMEDIATE_ALL and BUSY_ALL.
        /// </summary>
        private static void FillValues()
        {
            // GetValues sorts by unsigned value and lists each alias as its own entry, so
            // EForwardType repeats values (0 appears once per alias) and yields more columns than
            // its ten distinct forward types; QUEUE_FORWARD and Caller (0x100) get columns too.
            var myPbxList         = System.Enum.GetValues(typeof(EPbxType));
            var myForwardTypeList = System.Enum.GetValues(typeof(EForwardType));

            _constantValues = new bool[myPbxList.Length, myForwardTypeList.Length];

            for (var i = 0; i < myPbxList.Length; i++)
            {
                for (var j = 0; j < myForwardTypeList.Length; j++)
                {
                    switch ((EPbxType)myPbxList.GetValue(i))
                    {
                        // These two get the three immediate forwards plus NOANSWER_ALL, but no
                        // busy forward.
                        case EPbxType.AASTRA:
                        case EPbxType.PANASONIC_TDA_TDE:
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_EXTERNAL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_INTERNAL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.NOANSWER_ALL)
                                _constantValues[i, j] = true;
                            break;
                        case EPbxType.ALCATEL4400: // systèmes proposant les 3 types de renvoi
                        case EPbxType.ALCATELOMNI: // systèmes proposant les 3 types de renvoi
                        case EPbxType.ASCOTEL: // systèmes proposant les 3 types de renvoi
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.BUSY_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.NOANSWER_ALL)
                                _constantValues[i, j] = true;
                            break;
                        case EPbxType.CISCO:
                        case EPbxType.ALCATELOXO:
                        case EPbxType.ALCATEL:
                        case EPbxType.GENERIC:
                        case EPbxType.CISCO_CME:
                            // Every column whose value is not 18 becomes true, QUEUE_FORWARD (20)
                            // and Caller (0x100) included; the aliases Personal, eFwdGateway and
                            // StatusBusyOrRingingOrWarping equal 18 and stay false.
                            if ((EForwardType)myForwardTypeList.GetValue(j) != EForwardType.PERSONAL_NUMBER)
                                _constantValues[i, j] = true;
                            break;
                        case EPbxType.ERICSSON:
                        case EPbxType.ERICSSON_MDEVOLUTION:
                        case EPbxType.ERICSSON_CSTAp3:
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL)
                                _constantValues[i, j] = true;
                            break;
                        case EPbxType.ERICSSON_CSTAp3XML:
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.BUSY_ALL)
                                _constantValues[i, j] = true;
                            break;
                        // The only case that marks PERSONAL_NUMBER true; the Ericsson rows leave
                        // it false, although ForwardTypeShortListByPBX offers it for three
                        // Ericsson types.
                        case EPbxType.SIEMENS_CSTAp3:
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.PERSONAL_NUMBER)
                                _constantValues[i, j] = true;
                            break;
                        case EPbxType.SIEMENSH3000 :
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL)
                                _constantValues[i, j] = true;
                            break;
                        // Types with no case above, such as MITEL, A800, A400, SNOMOne and
                        // SIEMENS_OSV, land here.
                        default: // systèmes proposant les 3 types de renvoi
                            if ((EForwardType)myForwardTypeList.GetValue(j) == EForwardType.IMMEDIATE_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.BUSY_ALL
                                || (EForwardType)myForwardTypeList.GetValue(j) == EForwardType.NOANSWER_ALL)
                                _constantValues[i, j] = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the call origins a forward can apply to on the given PBX, in the order ALL,
        /// INTERNAL, EXTERNAL, keeping each only if its flag is true. Example: MITEL with authAll
        /// false gives [INTERNAL, EXTERNAL]; any type outside the first group offers only ALL.
        /// </summary>
        public static ObservableCollection<EForwardTypeOrigin> ForwardTypeOriginList(EPbxType myPBX, bool authAll = true, bool authInternal = true, bool authExternal = true)
        {
            var forwardTypeOrigingList = new ObservableCollection<EForwardTypeOrigin>();

            switch (myPBX) {
                // systèmes gérant INTERNAL et EXTERNAL en plus de ALL
                case EPbxType.SIEMENS_CSTAp3:
                case EPbxType.MITEL:
                case EPbxType.AASTRA:
                case EPbxType.SIEMENSH3000:
                case EPbxType.ASCOTEL:
                case EPbxType.A800:
                case EPbxType.A400:
                case EPbxType.SNOMOne:
                case EPbxType.PANASONIC_TDA_TDE:
                case EPbxType.SIEMENS_OSV:
                    if (authAll) forwardTypeOrigingList.Add(EForwardTypeOrigin.ALL);
                    if (authInternal) forwardTypeOrigingList.Add(EForwardTypeOrigin.INTERNAL);
                    if (authExternal) forwardTypeOrigingList.Add(EForwardTypeOrigin.EXTERNAL);
                    break;

                case EPbxType.ALCATEL4400: // systèmes gérant uniquement ALL
                case EPbxType.ERICSSON: // systèmes gérant uniquement ALL
                case EPbxType.ERICSSON_MDEVOLUTION: // systèmes gérant uniquement ALL
                case EPbxType.CISCO: // systèmes gérant uniquement ALL
                case EPbxType.ALCATELOXO: // systèmes gérant uniquement ALL
                case EPbxType.ERICSSON_CSTAp3: // systèmes gérant uniquement ALL
                case EPbxType.CISCO_CME: // systèmes gérant uniquement ALL
                case EPbxType.ERICSSON_CSTAp3XML: // systèmes gérant uniquement ALL
                    if (authAll) forwardTypeOrigingList.Add(EForwardTypeOrigin.ALL);
                    break;

                default: // systèmes gérant uniquement ALL
                    if (authAll) forwardTypeOrigingList.Add(EForwardTypeOrigin.ALL);
                    break;
            }

            // Keeps the result non-empty: CISCO with authAll false leaves the list empty, so the
            // caller gets [ALL] despite the flag.
            if (forwardTypeOrigingList.Count == 0)
                forwardTypeOrigingList.Add(EForwardTypeOrigin.ALL);
            return forwardTypeOrigingList;
        }

        /// <summary>
        /// Returns the forward conditions the PBX offers, in the order IMMEDIATE, BUSY, NOANSWER,
        /// PERSONAL_NUMBER, each kept only if its flag is true; authPersonalNumber is read only in
        /// the Ericsson branch.
        /// </summary>
        public static ObservableCollection<EForwardTypeShort> ForwardTypeShortListByPBX(EPbxType myPBX, bool authImmediate = true, bool authBusy = true, bool authNoAnswer = true, bool authPersonalNumber = true)
        {
            var forwardTypeShortList = new ObservableCollection<EForwardTypeShort>();

            switch (myPBX)
            {
                case EPbxType.SIEMENS_CSTAp3:
                case EPbxType.SIEMENSH3000: // systèmes Siemens HiPath 4000 gérant NO_ANSWER et IMMEDIATE_ALL
                    if (authImmediate) forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);
                    if (authNoAnswer) forwardTypeShortList.Add(EForwardTypeShort.NOANSWER);
                    break;

                case EPbxType.MITEL:      // systèmes gérant les 3 types de renvoi
                case EPbxType.AASTRA:      // systèmes gérant les 3 types de renvoi
                case EPbxType.ASCOTEL:      // systèmes gérant les 3 types de renvoi
                case EPbxType.A800:      // systèmes gérant les 3 types de renvoi
                case EPbxType.A400:      // systèmes gérant les 3 types de renvoi
                case EPbxType.SNOMOne:
                case EPbxType.PANASONIC_TDA_TDE: // systèmes gérant les 3 types de renvoi
                case EPbxType.SIEMENS_OSV: // systèmes gérant les 3 types de renvoi
                    if (authImmediate)
                        forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);
                    if (authBusy)
                        forwardTypeShortList.Add(EForwardTypeShort.BUSY);
                    if (authNoAnswer)
                        forwardTypeShortList.Add(EForwardTypeShort.NOANSWER);
                    break;

                case EPbxType.ALCATEL4400:      // Alcatel 4001/4035/4400 avec comptes à cheval : IMMEDIATE uniquement
                case EPbxType.CISCO:     // systèmes gérant le seul renvoi IMMEDIATE 
                case EPbxType.CISCO_CME:     // systèmes gérant le seul renvoi IMMEDIATE 
                    if (authImmediate)
                        forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);
                    break;

                case EPbxType.ERICSSON:
                case EPbxType.ERICSSON_MDEVOLUTION:
                case EPbxType.ERICSSON_CSTAp3:
                case EPbxType.ERICSSON_CSTAp3XML:
                    if (authImmediate)
                        forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);
                    // ERICSSON_CSTAp3XML never gets PERSONAL_NUMBER, so with authImmediate false
                    // its list stays empty and falls to the IMMEDIATE fallback; ERICSSON with
                    // authImmediate false gives [PERSONAL_NUMBER].
                    if (myPBX != EPbxType.ERICSSON_CSTAp3XML && authPersonalNumber)
                        forwardTypeShortList.Add(EForwardTypeShort.PERSONAL_NUMBER);
                    break;

                // ALCATELOXO offers IMMEDIATE and BUSY but never NOANSWER.
                case EPbxType.ALCATELOXO:
                    if (authImmediate)
                        forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);
                    if (authBusy)
                        forwardTypeShortList.Add(EForwardTypeShort.BUSY);
                    break;

                default:
                    if (authImmediate)
                        forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);
                    if (authBusy)
                        forwardTypeShortList.Add(EForwardTypeShort.BUSY);
                    if (authNoAnswer)
                        forwardTypeShortList.Add(EForwardTypeShort.NOANSWER);
                    break;
            }

            // An empty result becomes [IMMEDIATE], so a caller that denied every kind still gets
            // one choice; CISCO with authImmediate false yields it.
            if (forwardTypeShortList.Count == 0) 
                forwardTypeShortList.Add(EForwardTypeShort.IMMEDIATE);

            return forwardTypeShortList;
        }

        /// <summary>
        /// Returns the shared array itself, so writing to a cell changes what every later reader
        /// sees.
        /// </summary>
        public static bool[,] Values
        {
            get
            {
                if (_constantValues == null)
                    FillValues();
                return _constantValues;
            }
        }
    }

}
