/*
 * Contract for one call as bound to the display. It holds the call's connection id, device number,
 * direction, state and reason, and the users involved. It also holds display values such as the
 * timer, double-call, VIP and contact flags. Refresh takes a CContactExt to update the shown
 * contact, and CallActions holds the call's actions.
 */
using Telvirex.TWS.GenericClass;
using RaldaNo;

namespace ZenvoTec.Interfaces
{
    public interface ICallBinding
    {
        CGenericUser genericForwardedUser { get; set; }
        CGenericUser genericLastRedirectedUser { get; set; }
        string m_callLogId { get; set; }
        EConnectionDirection m_connectionDirection { get; set; }
        string m_connectionId { get; set; }
        EStateReason m_currentReason { get; set; }
        EConnectionState m_currentState { get; set; }
        string m_deviceNumber { get; set; }
        CGenericUser[] m_Users { get; set; }
        string DisplayContactInCall { get; set; }
        /// <summary>
        /// These flags are read-only here, so the implementer derives them.
        /// </summary>
        bool IsQueue { get; }
        string UserName { get; }
        string UserFullName { get; set; }
        string CustomsInfo { get; }
        bool IsLastNameFirst { get; set; }
        string Timer { get; set; }
        bool IsDoubleCall { get; set; }
        bool IsVip { get; }
        string VipInfo { get; }
        bool IsContact { get; set; }
        bool IsDraggable { get; }
        bool IsHeld { get; }
        void Refresh(CContactExt contact);

        CCallAction CallActions { get; set; }
    }
}
