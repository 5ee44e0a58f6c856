/*
 * Pairs one CContact with one CCollaborationInfos through plain get and set methods. Nothing is
 * checked, so either reference stays null until it is set.
 */
using DorsaLix;

namespace ContactCollaborations
{
    internal class ContactCollaborationLink
    {
        private CContact _contact;
        private CCollaborationInfos _collaborationInfos;

        public CContact GetContact()
        {
            return _contact;
        }

        public void SetContact(CContact contact)
        {
            _contact = contact;
        }

        public CCollaborationInfos GetCollaborationInfos()
        {
            return _collaborationInfos;
        }

        public void SetCollaborationInfos(CCollaborationInfos collaborationInfos)
        {
            _collaborationInfos = collaborationInfos;
        }
    }
}
