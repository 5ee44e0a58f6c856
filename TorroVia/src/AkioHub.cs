/*
 * Tracks agent sessions and their numeric state ids from JSON messages that clients send to this
 * SignalR hub, and after each message or disconnect broadcasts to every client how many agents
 * have state 3 and how many do not. Two static dictionaries hold the data for all hub instances:
 * one maps a connection id to a session uuid, the other maps a session uuid to its AgentState.
 * LoginResult and StateChangeResult bind the calling connection to a session. LogoutResult and a
 * disconnect remove that binding and the session's state.
 */
using Akio;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;

namespace TorroVia
{
    public class AkioHub : Hub
    {
        /// <summary>
        /// Keyed by the sessionUuid carried in each message. It is static because SignalR creates a
        /// new hub instance per call, so instance fields would not persist between messages.
        /// </summary>
        private static ConcurrentDictionary<String, AgentState> _agentStates;
        /// <summary>
        /// Filled only by LoginResult and StateChangeResult. Sessions created by the other message
        /// types have no entry here, so a disconnect leaves their state in place.
        /// </summary>
        private static ConcurrentDictionary<string, string> _connectionToSessionId;
        /// <summary>
        /// Runs once per hub instance. Only the first construction creates the shared maps, and
        /// later instances reuse them.
        /// </summary>
        public AkioHub()
        {
            if (_agentStates == null)
            {
                _agentStates = new ConcurrentDictionary<String, AgentState>();
            }
            if (_connectionToSessionId == null)
            {
                _connectionToSessionId = new ConcurrentDictionary<string, string>();
            }
        }

        public override Task OnConnected()
        {
            CLogger.Info("AkioHub()->OnConnected: {0}", Context.ConnectionId);
            return base.OnConnected();
        }

        /// <summary>
        /// Removes the session bound to this connection, if there is one. The counts are then
        /// rebroadcast even when nothing was removed.
        /// </summary>
        public override Task OnDisconnected(Boolean stopCalled)
        {
            CLogger.Info("AkioHub()->OnDisconnected: {0}", Context.ConnectionId);
            // Only want to do a clean up if agents have actually logged in
            if (_connectionToSessionId.ContainsKey(Context.ConnectionId))
            {
                String sessionId = null;
                AgentState agentState = null;
                _connectionToSessionId.TryRemove(Context.ConnectionId, out sessionId);
                _agentStates.TryRemove(sessionId, out agentState);
            }
            // For example, stored states {3, 0, 3} give readyCount 2, and the second value
            // broadcast is 3 - 2 = 1.
            int readyCount = _agentStates.Values.Where(ast => ast.stateId == 3).Count();

            // Invokes the client-side onAgentStates method dynamically on every connected client,
            // passing the count of state-3 agents and the count of all other agents.
            Clients.All.onAgentStates(readyCount, (_agentStates.Count() - readyCount));
            return base.OnDisconnected(stopCalled);
        }

        /// <summary>
        /// Parses the message once as a dynamic object to read messageType. The matching case turns
        /// that object back into JSON text and deserializes it into the typed result class. An
        /// unmatched messageType changes no state, but the counts are still broadcast.
        /// </summary>
        public void onAgentMessage(String message)
        {
            AgentState agentState = null;
            CLogger.Info("AkioHub()->onAgentMessage: {0}", message);

            dynamic jsonOutObj = JsonConvert.DeserializeObject(message);
            Console.WriteLine("messageType: {0}", jsonOutObj.messageType);
            switch (jsonOutObj.messageType.ToString())
            {
                case "LoginResult":
                    LoginResult lr = JsonConvert.DeserializeObject<LoginResult>(jsonOutObj.ToString());
                    int stateId = lr.stateIdSelected;

                    // Get corresponding agent state object
                    if (!_agentStates.ContainsKey(lr.sessionUuid))
                    {
                        // An unknown session gets a new AgentState whose agentNumber is the
                        // session uuid. A known session reuses its stored object, so the
                        // assignment below updates the stored entry.
                        agentState = new AgentState();
                        agentState.agentNumber = lr.sessionUuid;
                        _agentStates.TryAdd(lr.sessionUuid, agentState);
                    }
                    else
                    {
                        agentState = _agentStates[lr.sessionUuid];
                    }
                    // The indexer overwrites any earlier mapping, so a connection always points at
                    // the session it most recently logged in with.
                    _connectionToSessionId[Context.ConnectionId] = lr.sessionUuid;
                    agentState.stateId = stateId;
                    break;
                case "LogoutResult":
                    // Removal is keyed by the calling connection's mapping, not by any field of
                    // the parsed logout result.
                    LogoutResult lor = JsonConvert.DeserializeObject<LogoutResult>(jsonOutObj.ToString());

                    // If we got a connection id that maps to a session id, then we need to remove the session
                    // from the states list
                    if (_connectionToSessionId.ContainsKey(Context.ConnectionId))
                    {
                        string sessionId = null;
                        AgentState tempState = null;
                        _connectionToSessionId.TryRemove(Context.ConnectionId, out sessionId);
                        _agentStates.TryRemove(sessionId, out tempState);
                    }
                    break;
                case "IncomingChatInteractionDTO":
                    IncomingChatInteractionDTO incChat = JsonConvert.DeserializeObject<IncomingChatInteractionDTO>(jsonOutObj.ToString());

                    // Get corresponding agent state object. (Note: We should really never get an incoming chat
                    // request if we don't already recognize the agent). 
                    if (!_agentStates.ContainsKey(incChat.sessionUuid))
                    {
                        agentState = new AgentState();
                        agentState.agentNumber = incChat.sessionUuid;
                        _agentStates.TryAdd(incChat.sessionUuid, agentState);
                    }
                    else
                    {
                        agentState = _agentStates[incChat.sessionUuid];
                    }
                    // Setting 0 takes the agent out of the ready count. This case does not bind
                    // the connection, so a later disconnect cannot remove a session that was only
                    // created here.
                    agentState.stateId = 0;
                    break;
                case "ForceCloseChat":
                    ForceCloseChat fcc = JsonConvert.DeserializeObject<ForceCloseChat>(jsonOutObj.ToString());

                    // Get corresponding agent state object.
                    if (!_agentStates.ContainsKey(fcc.sessionUuid))
                    {
                        agentState = new AgentState();
                        agentState.agentNumber = fcc.sessionUuid;
                        _agentStates.TryAdd(fcc.sessionUuid, agentState);
                    }
                    else
                    {
                        agentState = _agentStates[fcc.sessionUuid];
                    }
                    // Setting 3 makes this agent count toward readyCount in the broadcast below.
                    agentState.stateId = 3;
                    break;
                case "CallRequestDTO":
                    // No tracked state changes for this message type.
                    CallRequestDTO cr = JsonConvert.DeserializeObject<CallRequestDTO>(jsonOutObj.ToString());
                    break;
                case "StateChangeResult":
                    StateChangeResult scr = JsonConvert.DeserializeObject<StateChangeResult>(jsonOutObj.ToString());

                    // Get corresponding agent state object.
                    if (!_agentStates.ContainsKey(scr.sessionUuid))
                    {
                        agentState = new AgentState();
                        agentState.agentNumber = scr.sessionUuid;
                        _agentStates.TryAdd(scr.sessionUuid, agentState);
                    }
                    else
                    {
                        agentState = _agentStates[scr.sessionUuid];
                    }
                    // Binds the connection just as LoginResult does, so a state change can also
                    // register a connection for cleanup.
                    _connectionToSessionId[Context.ConnectionId] = scr.sessionUuid;
                    agentState.stateId = scr.stateId;
                    break;
            }
            // Recomputed over every stored session after each message, whichever branch ran.
            int readyCount = _agentStates.Values.Where(ast => ast.stateId == 3)
                .Count();

            // Update the UI
            Clients.All.onAgentStates(readyCount, (_agentStates.Count() - readyCount));
        }

    }
}
