/*
 * Extends CContact with a connection direction, several number fields and derived display strings.
 * Assigning m_rawUserNumber copies the value into both the public and the internal public number.
 * The display properties build their text from m_publicUserNumber, m_UserInfoName and
 * m_displayPrefix, and fall back to "****" when nothing usable is set. Their setters discard
 * input, so serialized display values never flow back into the object.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using DorsaLix;
using RaldaNo;

namespace Telvirex.TWS.GenericClass {
    [DataContract]
    public class CGenericUser : CContact {
        [DataMember]
        public EConnectionDirection m_connectionDirection;
        public bool m_needUpdate;
        [DataMember]
        public bool m_IsRedList;
        public string m_PbxName;
        public string m_displayPrefix;

        private string p_rawUserNumber;

        // External or CCOS publicUserNumber
        [DataMember]
        public string m_publicUserNumber;

        // Used when trans address
        public string m_internalPublicUserNumber;

        // UserInfo address
        public string m_UserInfoNumber;
        public string m_UserInfoName;

        public string m_rawUserNumber
        {
            get
            {
                return this.p_rawUserNumber;
            }
            set
            {
                // Runs only when the value changes, so assigning the same number again leaves the
                // public and internal numbers as they are, even if they were edited since.
                // Example: assigning "1234" sets both m_publicUserNumber and
                // m_internalPublicUserNumber to "1234".
                if (this.p_rawUserNumber != value)
                {
                    this.p_rawUserNumber = value;
                    this.m_internalPublicUserNumber = this.m_publicUserNumber = this.p_rawUserNumber;

                    // Both branches set m_needUpdate, so any change, including one to null or a
                    // blank string, flags the user for update.
                    if (!string.IsNullOrWhiteSpace(this.p_rawUserNumber))
                    {
                        this.m_needUpdate = true;
                    }
                    else
                    {
                        this.m_needUpdate = true;
                    }
                }
            }
        }

        [DataMember]
        public string m_UserDisplay
        {
            get
            {
                string l_display = string.Empty;
                l_display = this.m_publicUserNumber;

                if (l_display == null || l_display.Trim().Length == 0)
                {
                    l_display = "****";
                }
                return l_display;
            }
            set { }
        }

        [DataMember]
        public string m_UserInfoDisplay
        {
            get
            {
                string l_display;

                if (this.m_UserInfoName == null)
                {
                    l_display = this.m_UserDisplay;
                }
                else
                {
                    // A name equal to "****" is treated like a missing one, so the placeholder
                    // never takes precedence over the number display.
                    if (this.m_UserInfoName.Trim() != string.Empty && this.m_UserInfoName != "****")
                    {
                        l_display = this.m_UserInfoName;
                    }
                    else
                    {
                        l_display = this.m_UserDisplay;
                    }
                }

                if(l_display.Trim().Length == 0)
                {
                    l_display = "****";
                }

                // Any prefix other than the empty string is prepended, and a null prefix
                // concatenates to nothing. Example: prefix "+" and name "Desk" give "+Desk".
                if(this.m_displayPrefix != string.Empty)
                {
                    l_display = this.m_displayPrefix + l_display;
                }
                return l_display;
            }

            set { }
        }

        public string m_UserInfoFullDisplay
        {
            get
            {
                if (this.m_UserInfoName == null)
                {
                    return this.m_UserDisplay;
                }

                // Unlike m_UserInfoDisplay, this does not skip a whitespace-only name or "****".
                // Example: name "Desk" with public number "1234" gives "Desk-1234".
                if (this.m_UserInfoName == string.Empty)
                {
                    return this.m_UserDisplay;
                }

                return this.m_UserInfoName + "-" + this.m_UserDisplay;
            }

            set { }
        }

        public CGenericUser()
        {
            this.m_needUpdate = true;
            this.m_IsRedList = false;
        }

        public CGenericUser(string domainGuid, EConnectionDirection connectionDirection, string rawUserNumber)
        {
            this.DomainGuid = domainGuid;
            this.m_connectionDirection = connectionDirection;
            // Goes through the setter, so the public and internal numbers are filled as well. With
            // a null number the setter sees no change, so m_needUpdate stays false, unlike in the
            // parameterless constructor.
            this.m_rawUserNumber = rawUserNumber;

            this.m_IsRedList = false;

            if (!string.IsNullOrEmpty(this.p_rawUserNumber))
            {
                this.m_needUpdate = true;
            }
        }
    }
}
