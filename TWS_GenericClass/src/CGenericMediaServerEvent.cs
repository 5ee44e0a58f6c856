namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Media server payload carried by the envelope; it reuses the envelope shape and adds nothing
    /// of its own.
    /// </summary>
    public class CGenericMediaServerEvent : CGenericEvent
    {
        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public CGenericMediaServerEvent() : base() { }

        /// <summary>
        /// Specific constructor for Media Server
        /// </summary>
        public CGenericMediaServerEvent(string _userGuid, string _objectGuid, string _objectName, object _objectEvent) : base(_userGuid, _objectGuid, _objectName, _objectEvent) { }

    }
}
