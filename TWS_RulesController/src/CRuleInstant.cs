/*
 * Describes one presence condition a rule reacts to: a presence type, an optional sub-state name
 * and an optional custom name. It also converts that condition to and from a compact instant
 * number. For Calendar and TWS the number is 10 or 20 plus the sub-state enum value plus one,
 * Plugin is 30, and Passive is the Passive enum value itself. The constructors store the parts and
 * compute the number at once. Equals and the CompareTo overloads decide whether two instants
 * match.
 */
using System;
using RaldaNo;
using TWS_Logger;

namespace TWS_RulesController
{
    public class CRuleInstant
    {
        /// <summary>
        /// Sub-states of a MANUAL instant (see the manual instants 0 and 4 of CRulesController):
        /// switched off, and never on.
        /// </summary>
        public const int INTANT_OFF = 0;
        public const int INTANT_NEVER = 4;

        EPresenceType m_instantType = EPresenceType.Passive;
        /// <summary>
        /// Sub-state as a member name of ECalendarState or ETWSState; an empty value means the
        /// instant has no sub-state.
        /// </summary>
        String m_strEnum = "";
        /// <summary>
        /// Custom name; Equals looks at it only for TWS instants.
        /// </summary>
        String m_strCustom = "";

        /// <summary>
        /// When false on either side of Equals, custom names are ignored; only the third
        /// constructor can set it to false.
        /// </summary>
        bool m_forceCustomsCheck = true;

        /// <summary>
        /// Cached instant number; -1 means it has not been computed or the sub-state name could not
        /// be resolved.
        /// </summary>
        int m_tempInstantInt = -1;
        
        /// <summary>
        /// Creates a com cappability based on the given presence description
        ///  ( Such as "TWS Busy;" or "TWS Busy; MyCustom1;" etc.)
        /// </summary>
        /// <param name="pType">TWS, CALENDAR, ...</param>
        /// <param name="pSType">ETWSState or ...</param>
        /// <param name="pCustom">In case of TWS 'Custom1' us used to name a code</param>
        public CRuleInstant(EPresenceType pType, String pSType = "", String pCustom = "")
        {
            m_forceCustomsCheck = true;

            m_tempInstantInt = -1;

            m_instantType = pType;
            m_strEnum = pSType;
            m_strCustom = pCustom;
   
            // Computed immediately, so InstantInt usually just returns it; an unrecognised
            // sub-state name gives -1 here.
            m_tempInstantInt = CRuleInstant.GetInstantIntByString(PresenceType, m_strEnum);
        }


        /// <summary>
        /// Same as above, just takes an enum instead a string.
        /// </summary>
        public CRuleInstant(EPresenceType pType, int pSType, String pCustom = "")
        {
            m_forceCustomsCheck = true;

            m_tempInstantInt = -1;

            m_instantType = pType;
            // A negative pSType yields an empty sub-state string, which later makes Equals return
            // false for Calendar and TWS instants.
            m_strEnum = CRuleInstant.GetInstantSubPres(pType, pSType);
            m_strCustom = pCustom;

            m_tempInstantInt = CRuleInstant.GetInstantIntByString(PresenceType, m_strEnum);
        }

        /// <summary>
        /// Same as above, just takes an enum instead a string.
        /// </summary>
        public CRuleInstant(EPresenceType pType, int pSType, bool customPresenceCheck)
        {
            m_forceCustomsCheck = true;

            m_tempInstantInt = -1;

            m_instantType = pType;
            m_strEnum = CRuleInstant.GetInstantSubPres(pType, pSType);
            m_strCustom = "";

            // Replaces the true set above; with false, Equals ignores custom names whatever the
            // other instant holds.
            m_forceCustomsCheck = customPresenceCheck;
            m_tempInstantInt = CRuleInstant.GetInstantIntByString(PresenceType, m_strEnum);
        }
        public int InstantInt
        {
            get
            {
                // A -1 left by a constructor is recomputed on every read, and an unknown name
                // yields -1 again each time because the inputs never change.
                if (m_tempInstantInt == -1)
                {
                    m_tempInstantInt = GetInstantIntByString(PresenceType, m_strEnum);
                }
                return m_tempInstantInt;
            }
        }
        public EPresenceType PresenceType
        {
            get { return m_instantType; }
        }

        

        public override bool Equals(object obj)
        {
            CRuleInstant otherRuleInstant = obj as CRuleInstant;

            // After logging both sides, the result needs equal presence types and equal
            // sub-states. Custom names then matter only when the other side is TWS and both sides
            // force the custom check. Null and empty custom names count as equal.
            CLogger.Debug("My RuleInstant: Presence {0} | Enum {2} | Custom {4}|{6} - Other RuleInstant: Presence {1} | Enum {3} | Custom {5}|{7}", new object[] { this.PresenceType, otherRuleInstant.PresenceType, m_strEnum, otherRuleInstant.m_strEnum, m_forceCustomsCheck, otherRuleInstant.m_forceCustomsCheck, m_strCustom, otherRuleInstant.m_strCustom });
                
            // An empty sub-state on this side only equals another empty sub-state of a Passive or
            // Plugin instant. Sub-states compare case-insensitively, while custom names compare
            // case-sensitively.
            return (this.PresenceType == otherRuleInstant.PresenceType &&
                (String.IsNullOrEmpty(m_strEnum) ?
                    ((this.PresenceType == EPresenceType.Passive || this.PresenceType == EPresenceType.Plugin) && String.IsNullOrEmpty(otherRuleInstant.m_strEnum)) :
                    m_strEnum.ToLower() == otherRuleInstant.m_strEnum.ToLower()) &&
                (
                    (otherRuleInstant.PresenceType != EPresenceType.TWS) ||
                    (
                        !m_forceCustomsCheck || !otherRuleInstant.m_forceCustomsCheck ||
                        (String.IsNullOrEmpty(m_strCustom) && String.IsNullOrEmpty(otherRuleInstant.m_strCustom)) || (this.m_strCustom == otherRuleInstant.m_strCustom)
                    )
                )
            );
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override String ToString()
        {
            // Returns the instant number, with "(Non Activated)" appended when a custom name is
            // set, for example "23(Non Activated)"; an unresolved instant shows as "-1".
            return InstantInt.ToString() + (!String.IsNullOrEmpty(m_strCustom) ? "(Non Activated)" : "");
        }


        /// <summary>
        /// Creates a com cappability based on the given presence description
        ///  ( Such as "TWS Busy;" or "TWS Busy; MyCustom1;" etc.)
        /// </summary>
        /// <param name="pType">TWS, CALENDAR, ...</param>
        /// <param name="pSType">ETWSState or ...</param>
        /// <param name="pCustom">In case of TWS 'Custom1' us used to name a code</param>
        public Boolean CompareTo(EPresenceType pType, String pSType = "", String pCustom = "")
        {
            // Builds a temporary instant with custom checking forced on, so the result depends on
            // Equals and on this instance's own flag.
            CRuleInstant instant = new CRuleInstant(pType, pSType, pCustom);
            return this.Equals(instant);
        }

        /// <summary>
        /// Same as above, just takes an enum instead a string.
        /// </summary>
        public Boolean CompareTo(EPresenceType pType, int pSType, String pCustom = "")
        {
            // The int sub-state goes through GetInstantSubPres first, so a negative value compares
            // as an empty sub-state.
            CRuleInstant instant = new CRuleInstant(pType, pSType, pCustom);
            return this.Equals(instant);
        }

        /// <summary>
        /// Thi converts the instant int, which is saved in xml to the corresponding comcap which is saved in sql.
        /// </summary>
        /// <param name="instant"></param>
        /// <returns></returns>
        public static EPresenceType GetInstantType(int instant)
        {
            int iPresenceType;
            EPresenceType retPresence = EPresenceType.Passive;

            
            // Integer division keeps the tens digit: 23 / 10 = 2 gives TWS and 30 gives Plugin.
            // Both 5 and -1 give 0, and 45 falls to default, so all three map to Passive.
            iPresenceType = System.Convert.ToInt32(instant / 10);
            switch (iPresenceType) 
            {
                case 0:
                    retPresence = EPresenceType.Passive;
                    break;
                case 1:
                    retPresence = EPresenceType.Calendar;
                    break;
                case 2:
                    retPresence = EPresenceType.TWS;
                    break;
                case 3:
                    retPresence = EPresenceType.Plugin;
                    break;
                default:
                    retPresence = EPresenceType.Passive;
                    break;
            }
            return retPresence;
        }

        public static int GetInstantIntByString(EPresenceType presence, string enumObjectType)
        {
            int retValue = -1;
            Object presObj = null;
            try
            {
                switch (presence)
                {

                    case EPresenceType.Passive:
                        // Passive ignores the sub-state string.
                        retValue = (int)EPresenceType.Passive;
                        break;
                    case EPresenceType.Calendar:
                        // Starts from 10; a matched sub-state adds its enum value plus one.
                        retValue = 1 * 10; // EPresenceType
                        if (!string.IsNullOrEmpty(enumObjectType))
                        {
                            if (enumObjectType.ToUpper() == ECalendarState.Away.ToString().ToUpper())
                            {
                                presObj = ECalendarState.Away;
                            }
                            else if (enumObjectType.ToUpper() == ECalendarState.Available.ToString().ToUpper())
                            {
                                presObj = ECalendarState.Available;
                            }
                            else if (enumObjectType.ToUpper() == ECalendarState.Busy.ToString().ToUpper())
                            {
                                presObj = ECalendarState.Busy;
                            }
                            else if (enumObjectType.ToUpper() == ECalendarState.InMeeting.ToString().ToUpper())
                            {
                                presObj = ECalendarState.InMeeting;
                            }
                            // When no name matched, presObj is still null and the unboxing cast
                            // throws, so an unknown name gives -1 rather than a bare 10.
                            try
                            {
                                retValue += ((int)(ECalendarState)presObj) + 1; // Calendar state
                            }
                            catch
                            {
                                retValue = -1;
                            }
                        }
                        break;
                    case EPresenceType.TWS:
                        retValue = 2 * 10; // EPresenceType
                        if (!string.IsNullOrEmpty(enumObjectType))
                        {
                            // Names match case-insensitively; for example, "busy" selects
                            // ETWSState.Busy, and the result is 20 plus that value plus one.
                            if (enumObjectType.ToUpper() == ETWSState.Custom1.ToString().ToUpper())
                            {
                                presObj = ETWSState.Custom1;
                            }
                            else if (enumObjectType.ToUpper() == ETWSState.Away.ToString().ToUpper())
                            {
                                presObj = ETWSState.Away;
                            }
                            else if (enumObjectType.ToUpper() == ETWSState.Custom2.ToString().ToUpper())
                            {
                                presObj = ETWSState.Custom2;
                            }
                            else if (enumObjectType.ToUpper() == ETWSState.Available.ToString().ToUpper())
                            {
                                presObj = ETWSState.Available;
                            }
                            else if (enumObjectType.ToUpper() == ETWSState.Busy.ToString().ToUpper())
                            {
                                presObj = ETWSState.Busy;
                            }
                            else if ((enumObjectType.ToUpper() == ETWSState.DoNotDisturb.ToString().ToUpper()) || (enumObjectType.ToUpper() == CCommunicationState.DoNotDisturbOverride))
                            {
                                // Reached by the DoNotDisturb name, or by an input whose
                                // upper-cased form equals
                                // CCommunicationState.DoNotDisturbOverride.
                                presObj = ETWSState.DoNotDisturb;
                            }
                            try
                            {
                                // As with Calendar, an unmatched name leaves presObj null and the
                                // result becomes -1.
                                retValue += ((int)(ETWSState)presObj) + 1; // TWS state
                            }
                            catch
                            {
                                retValue = -1;
                            }
                        }

                        break;
                    case EPresenceType.Plugin:
                        // Plugin always gives 30, whatever the string holds.
                        retValue = 3 * 10; // EPresenceType
                        presObj = null;
                        // no sub presences anymore
                        break;

                    // Any other presence type cannot be encoded and returns -1.
                    default:
                        retValue = -1;
                        presObj = null;
                        break;
                }
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                retValue = -1;
            }
            return retValue;

        }

        public static string GetInstantSubPres(EPresenceType presence, int presenceEnum)
        {
            string retEnumString = "";
            // A negative value yields an empty string for every presence type.
            if (presenceEnum >= 0)
            {
                switch (presence)
                {
                    case EPresenceType.Passive:
                        // no sub presences anymore
                        break;
                    case EPresenceType.Calendar:
                        // Casting an int that has no named member gives its digits as the string,
                        // such as "99". GetInstantIntByString cannot match that and turns it into
                        // -1.
                        retEnumString = ((ECalendarState)(presenceEnum)).ToString();
                        break;
                    case EPresenceType.TWS:
                        retEnumString = ((ETWSState)(presenceEnum)).ToString();
                        break;
                    case EPresenceType.Plugin:
                        // no sub presences anymore
                        break;
                    default:
                        break;
                }
            }
            return retEnumString;
        }

        public static int GetInstantInt(EPresenceType presence, Object presenceEnumObject)
        {
            int retValue = 0;
            // A null object gives 0 for every presence type, Passive and Plugin included.
            if (presenceEnumObject != null)
            {

                switch (presence)
                {

                    case EPresenceType.Passive:
                        // Passive returns the presence value itself and ignores the object.
                        retValue = (int)presence;
                        break;
                    case EPresenceType.Calendar:
                        retValue = 1 * 10; // EPresenceType
                        try
                        {
                            // If the object cannot be unboxed to ECalendarState, the cast throws
                            // and the result becomes 0, unlike the -1 returned by
                            // GetInstantIntByString.
                            retValue += ((int)(ECalendarState)presenceEnumObject) + 1; // Calendar state
                        }
                        catch (Exception)
                        {
                            retValue = 0;
                        }
                        break;

                    case EPresenceType.TWS:
                        retValue = 2 * 10; // EPresenceType
                        try
                        {
                            // The same holds for ETWSState: a failed cast gives 0.
                            retValue += ((int)(ETWSState)presenceEnumObject) + 1; // TWS state
                        }
                        catch (Exception)
                        {
                            retValue = 0;
                        }
                        break;

                    case EPresenceType.Plugin:
                        // Plugin gives 30 for any non-null object.
                        retValue = 3 * 10; // EPresenceType
                        // no sub presences anymore
                        break;

                    default:
                        retValue = 0;
                        break;
                }
            }
            return retValue;

        }

    }
}
