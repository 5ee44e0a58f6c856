/*
 * Holds an Independentsoft Exchange service together with a CContact and a CCollaborationInfos as
 * one object; it has no logic of its own.
 */
using RaldaNo;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using DorsaLix;
using Novell.Directory.Ldap;

namespace EvlaNex
{
    public class CalendarExchange2010Resource
    {
        /// <summary>
        /// Stays null until assigned through Service, and nothing here creates or checks it.
        /// </summary>
        private Independentsoft.Exchange.Service service;

        public Independentsoft.Exchange.Service Service
        {
            get { return service; }
            set { service = value; }
        }

        private CContact contact;

        public CContact Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        private CCollaborationInfos collaborationInfo;

        public CCollaborationInfos CollaborationInfo
        {
            get { return collaborationInfo; }
            set { collaborationInfo = value; }
        }
    }
}
