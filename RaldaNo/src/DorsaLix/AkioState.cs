/*
 * Describes one selectable state, with a numeric id, a name, a display label and a selection flag,
 * plus the Rights flags that apply while it is in effect.
 */
namespace DorsaLix
{
    public class AkioState
    {
        public int stateId { get; set; }
        public string stateName { get; set; }
        public string stateLabel { get; set; }
        public bool selected { get; set; }
        public Rights rights { get; set; }
    }

    /// <summary>
    /// Plain set of boolean permission flags; each one is false until assigned.
    /// </summary>
    public class Rights
    {
        public bool busy { get; set; }
        public bool incomingCall { get; set; }
        public bool outgoingCall { get; set; }
        public bool inAgentPhone { get; set; }
        public bool faxPush { get; set; }
        public bool chatPush { get; set; }
        public bool emailPush { get; set; }
        public bool campaign { get; set; }
        public bool letterPush { get; set; }
    }
}
