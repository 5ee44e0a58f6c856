using System;

// Agent messages of the Akio contact centre that the clients relay to AkioHub.onAgentMessage as
// JSON: the event-bus bodies 016 (TWS_AkioUnified WSLoginResult, WSStateChangeResult...) reads,
// each told by its messageType. Only the members AkioHub reads.
namespace Akio
{
    /// <summary>
    /// State of an agent session, by its session uuid; stateId 3 is ready.
    /// </summary>
    public class AgentState
    {
        public String agentNumber { get; set; }
        public int stateId { get; set; }
    }

    public class LoginResult
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
        public int stateIdSelected { get; set; }
    }

    public class LogoutResult
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
    }

    public class IncomingChatInteractionDTO
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
    }

    public class ForceCloseChat
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
    }

    public class CallRequestDTO
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
    }

    public class StateChangeResult
    {
        public string messageType { get; set; }
        public string sessionUuid { get; set; }
        public int stateId { get; set; }
    }
}
