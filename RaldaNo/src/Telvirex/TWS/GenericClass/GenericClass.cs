using System;
using System.Linq;
using System.ComponentModel;
using System.Security;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// CCallAction: class that list the available actions that can be done with a call
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute (Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CCallAction
    {
        private bool ReleaseField;

        private bool AnswerField;

        private bool AnswerWithVideoField;

        private bool HoldField;

        private bool UnHoldField;

        private bool RecoverField;

        private bool TransferField;

        private bool SwapholdField;

        private bool ConferenceField;

        private bool DropConferenceField;
        
        private bool HoldConferenceField;

        private bool UnholdConferenceField;

        private bool CallbackField;

        private bool SingleStepTransferField;

        private bool DivertCallField;

        private bool MultiTransferField;

        private bool AddToConferenceField;

        private bool WrapUpField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Release
        {
            get
            {
                return this.ReleaseField;
            }
            set
            {
                this.ReleaseField = value;
            }
        }
        /// <summary>
        /// Connection of type delivered in an incomig call
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Answer
        {
            get
            {
                return this.AnswerField;
            }
            set
            {
                this.AnswerField = value;
            }
        }
        /// <summary>
        /// Connection of type delivered in an incomig video call
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AnswerWithVideo
        {
            get
            {
                return this.AnswerWithVideoField;
            }
            set
            {
                this.AnswerWithVideoField = value;
            }
        }
        /// <summary>
        /// Connection of type established
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Hold
        {
            get
            {
                return this.HoldField;
            }
            set
            {
                this.HoldField = value;
            }
        }
        /// <summary>
        /// Connection of type held
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UnHold
        {
            get
            {
                return this.UnHoldField;
            }
            set
            {
                this.UnHoldField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Recover
        {
            get
            {
                return this.RecoverField;
            }
            set
            {
                this.RecoverField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Transfer
        {
            get
            {
                return this.TransferField;
            }
            set
            {
                this.TransferField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Swaphold
        {
            get
            {
                return this.SwapholdField;
            }
            set
            {
                this.SwapholdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Conference
        {
            get
            {
                return this.ConferenceField;
            }
            set
            {
                this.ConferenceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DropConference
        {
            get
            {
                return this.DropConferenceField;
            }
            set
            {
                this.DropConferenceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HoldConference
        {
            get
            {
                return this.HoldConferenceField;
            }
            set
            {
                this.HoldConferenceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UnholdConference
        {
            get
            {
                return this.UnholdConferenceField;
            }
            set
            {
                this.UnholdConferenceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Callback
        {
            get
            {
                return this.CallbackField;
            }
            set
            {
                this.CallbackField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SingleStepTransfer
        {
            get
            {
                return this.SingleStepTransferField;
            }
            set
            {
                this.SingleStepTransferField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DivertCall
        {
            get
            {
                return this.DivertCallField;
            }
            set
            {
                this.DivertCallField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiTransfer
        {
            get
            {
                return this.MultiTransferField;
            }
            set
            {
                this.MultiTransferField = value;
            }
        }


        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AddToConference {
            get
            {
                return this.AddToConferenceField;
            }
            set
            {
                this.AddToConferenceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WrapUp
        {
            get
            {
                return this.WrapUpField;
            }
            set
            {
                this.WrapUpField = value;
            }
        }

        /// <summary>
        /// Resets the action field memeber
        /// </summary>
        public void reset()
        {
            this.Release = false;
            this.Answer = false;
            this.AnswerWithVideo = false;
            this.DropConference = false;
            this.SingleStepTransfer = false;
            this.DivertCall = false;
            this.Hold = false;
            this.UnHold = false;
            this.Recover = false;
            this.Transfer = false;
            this.Swaphold = false;
            this.Conference = false;
            this.Callback = false;
            this.HoldConference = false;
            this.UnholdConference = false;
            this.AddToConference = false;
            this.MultiTransfer = false;
            this.WrapUp = false;
        }
    }
    
    /// <summary>
    /// Event received by an application and used to notify that an event was triggered by the TWS
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericApplicationEvent : object, System.ComponentModel.INotifyPropertyChanged
    {
        
        private RaldaNo.EApplication _app;

        private string _appVersion;

        private string _apiKey;

        private string _tokenGuid;

        private RaldaNo.CAppEnvironment _environment;

        private RaldaNo.EFilterEventCommand _command;

        private RaldaNo.EEventType[] _eventTypes;

        private string[] _userGuids;

        private string _message;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EApplication App
        {
            get
            {
                return this._app;
            }
            set
            {
                this._app = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AppVersion
        {
            get
            {
                return this._appVersion;
            }
            set
            {
                this._appVersion = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApiKey
        {
            get
            {
                return this._apiKey;
            }
            set
            {
                this._apiKey = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TokenGuid
        {
            get
            {
                return this._tokenGuid;
            }
            set
            {
                this._tokenGuid = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EFilterEventCommand Command
        {
            get
            {
                return this._command;
            }
            set
            {
                this._command = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EEventType[] EventTypes
        {
            get
            {
                return this._eventTypes;
            }
            set
            {
                this._eventTypes = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] UserGuids
        {
            get
            {
                return this._userGuids;
            }
            set
            {
                this._userGuids = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.CAppEnvironment Environment
        {
            get
            {
                return this._environment;
            }
            set
            {
                this._environment = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Classe that represent a connection to a call
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class CGenericCCo : object, System.ComponentModel.INotifyPropertyChanged
    {

        private CGenericConnection[] m_ConnectionsField;

        private string m_ccoIdField;

        private RaldaNo.ECCoState m_ccoStateField;

        private RaldaNo.ECCoType m_ccoTypeField;

        private CCallAction m_callActionField;


        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CGenericConnection[] m_Connections
        {
            get
            {
                return this.m_ConnectionsField;
            }
            set
            {
                if ((this.m_ConnectionsField != value))
                {
                    this.m_ConnectionsField = value;
                    this.RaisePropertyChanged("m_Connections");
                }
            }
        }

        /// <summary>
        /// Id of the CCo
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string m_ccoId
        {
            get
            {
                return this.m_ccoIdField;
            }
            set
            {
                if ((object.ReferenceEquals(this.m_ccoIdField, value) != true))
                {
                    this.m_ccoIdField = value;
                    this.RaisePropertyChanged("m_ccoId");
                }
            }
        }

        /// <summary>
        /// State of the CCo (active, in conference,...)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.ECCoState m_ccoState
        {
            get
            {
                return this.m_ccoStateField;
            }
            set
            {
                if ((this.m_ccoStateField.Equals(value) != true))
                {
                    this.m_ccoStateField = value;
                    this.RaisePropertyChanged("m_ccoState");
                }
            }
        }

        /// <summary>
        /// State of the CCo (incoming, outgoing,...)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.ECCoType m_ccoType
        {
            get
            {
                return this.m_ccoTypeField;
            }
            set
            {
                if ((this.m_ccoTypeField.Equals(value) != true))
                {
                    this.m_ccoTypeField = value;
                    this.RaisePropertyChanged("m_ccoType");
                }
            }
        }

        /// <summary>
        /// Action grouped per CCo e.g. if a CCO merges ou diverge from a conference
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CCallAction m_callAction
        {
            get
            {
                return this.m_callActionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.m_callActionField, value) != true))
                {
                    this.m_callActionField = value;
                    this.RaisePropertyChanged("m_callAction");
                }
            }
        }

        
        /// <summary>
        /// Count the number of connections in a specific  CCo
        /// </summary>
        /// <param name="cco">the CCO object to check</param>
        /// <returns>the number of connections in a CCo or 0</returns>
        public static int CountConnections(CGenericCCo cco)
        {
            int count = 0;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                for (int i = 0; i < cco.m_Connections.Length; i++)
                {
                    if(cco.m_Connections[i] != null)
                        ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// Get the index of a connection for a specific state
        /// </summary>
        /// <param name="cco">the CCo to check</param>
        /// <param name="state">the state to check</param>
        /// <returns>an index of -1 if not found</returns>
        public static int GetIndexOfConnectionOfState(CGenericCCo cco, EConnectionState state)
        {
            int index = -1;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                for (int i = 0; i < cco.m_Connections.Length; i++)
                {
                    if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == state)
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Get the index of the active connection in a given CCo
        /// </summary>
        /// <param name="cco">the CCo in which the connection belongs to</param>
        /// <returns>an index of -1 if not found</returns>
        public static int GetIndexOfActiveConnection(CGenericCCo cco)
        {
            int index = -1;
            // Check the size of the connection
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                // Only one connection
                if (cco.m_Connections.Length == 1)
                {
                    index = 0;
                }
                else if (cco.m_Connections.Length > 1)
                {
                    // One has to determine which one is the most likely active
                    if (cco.m_Connections.Length == 2 && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
                    {
                        if (cco.m_Connections[0].m_currentState == EConnectionState.delivered && cco.m_Connections[1].m_currentState == EConnectionState.established)
                        {
                            index = 1;
                        }
                        if (cco.m_Connections[0].m_currentState == EConnectionState.established && cco.m_Connections[1].m_currentState == EConnectionState.delivered)
                        {
                            index = 0;
                        }
                    }

                    if (index == -1)
                    for (int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState != EConnectionState.held
                            && index == -1)
                        {
                            index = i;
                        }

                        if (cco.m_Connections.Length > 1 
                            && cco.m_Connections[i] != null 
                            && cco.m_Connections[i].m_currentState != EConnectionState.held
                            && cco.m_Connections[i].m_currentState != EConnectionState.cleared)
                        {
                            index = i;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Recovers the connection that matches with a given criteria.
        /// </summary>
        /// <param name="ccos">CCos that will be reviewed to identify the connection</param>
        /// <returns>The identified connection.</returns>
        public static CGenericConnection GetActiveConnectionForSupervisionEvent(CGenericCCo[] ccos)
        {
            CGenericConnection auxConnection = null;
            //All the CCOs will be traced
            if (ccos != null && ccos.Length > 0)
            {
                for (int indexCco = 0; indexCco < ccos.Length; indexCco++)
                {
                    CGenericCCo cco = ccos[indexCco];
                    if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
                    {
                        for (int indexConnection = 0; indexConnection < cco.m_Connections.Length; indexConnection++)
                        {
                            if (cco.m_Connections[indexConnection] != null && auxConnection == null)
                            {
                                auxConnection = cco.m_Connections[indexConnection];
                            }
                            else if (cco.m_Connections[indexConnection] != null)
                            {
                                EConnectionState ccoState = GetConnState(auxConnection.m_currentState, auxConnection.m_connectionDirection);
                                EConnectionState connState = GetConnState(cco.m_Connections[indexConnection].m_currentState, cco.m_Connections[indexConnection].m_connectionDirection);

                                //the value to compare will be asked: delivered, established, held and cleared
                                EConnectionState evaluationState = GetTopPriorityActiveConnectionStateForSupervisionEvent(ccoState, connState);
                                
                                if (evaluationState != ccoState)
                                {
                                    auxConnection = cco.m_Connections[indexConnection];
                                }
                            }
                        }
                    }
                }
            }
            return auxConnection;
        }
        
        /// <summary>
        /// Obtains the adequate state to use in determining if the direction of the connection being evaluate affects or not the state.
        /// </summary>
        /// <param name="connState">State of the connection.</param>
        /// <param name="dir">Direction of the connection whose state will be evaluated.</param>
        /// <returns>EConnectionState that represents the state after evaluating the direction of the connection.</returns>
        private static EConnectionState GetConnState(EConnectionState connState, EConnectionDirection dir)
        {
            EConnectionState result = connState;
            //if the connection is of type "outgoing", forces to return the state to very beginning: established since a prior even will be delivered
            if (dir == EConnectionDirection.outgoing && result == EConnectionState.delivered)
            {
                result = EConnectionState.established;
            }
            return result;
        }

        /// <summary>
        /// Obtains the state with the higher priority.
        /// </summary>
        /// <remarks>
        /// Due to the high load events and the time that might take in sending all events through the GEN driver, occasionally events' order gets confused.
        /// This method was developed to avoid the confusion in the event that SUPERVISION receives due to the late arrival of one event related to CSTA.
        /// </remarks>
        /// <param name="conn1">First state to evaluate.</param>
        /// <param name="conn2">Second state to evaluate.</param>
        /// <returns>The state that has the higher priority and that must be sent to be processed by SUPERVISION.</returns>
        private static EConnectionState GetTopPriorityActiveConnectionStateForSupervisionEvent(EConnectionState conn1, EConnectionState conn2)
        {
            EConnectionState result = conn1;
            //In the event that both states (connection) are different, some validation needs to be done
            if (conn1 != conn2)
            {
                //The only state that will be evaluated is the Delivered one
                if (conn2 == EConnectionState.delivered)
                {
                    result = conn2;
                }
                else if (conn1 == EConnectionState.cleared || conn1 == EConnectionState.all)
                {
                    //if the analyzed state is Cleared or All (which is the default value), the connection will be switched
                    result = conn2;
                }
            }
           
            return result;
        }

        /// <summary>
        /// Determines the index of the most likely held connection in a given CCO object
        /// </summary>
        /// <param name="cco">the CCO object input</param>
        /// <returns>the index of the connection or -1</returns>
        public static int GetIndexOfHeldConnection(CGenericCCo cco)
        {
            int index = -1;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                if (cco.m_Connections.Length == 1)
                {
                    index = 0;
                }
                else if (cco.m_Connections.Length > 1)
                {
                    for (int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.held)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Determines the most likely the connection id of a CCO object
        /// </summary>
        /// <param name="cco">the CCO object input</param>
        /// <returns>the connection id</returns>
        public static String GetActiveConnectionId(CGenericCCo cco)
        {
            int index = -1;
            // Get the index of the most likely active connection
            index = CGenericCCo.GetIndexOfActiveConnection(cco);
            if (index > -1 && cco.m_Connections[index] != null)
            {
                return cco.m_Connections[index].m_connectionId;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the Connection State of an active Connection of a CCO object
        /// </summary>
        /// <param name="cco">CCO Object</param>
        /// <returns>ECCoState</returns>
        public static EConnectionState GetActiveConnectionState(CGenericCCo cco)
        {
            EConnectionState connectionState = EConnectionState.all;
            int index = -1;
            // Get the index of the most likely active connection
            index = CGenericCCo.GetIndexOfActiveConnection(cco);
            if (index > -1)
            {
                connectionState = cco.m_Connections[index].m_currentState;
            }
            return connectionState;
        }

        /// <summary>
        /// Determines the most likely active connection in a given CCO object
        /// </summary>
        /// <param name="cco">the CCO object input</param>
        /// <returns>the connection or null</returns>
        public static CGenericConnection GetActiveConnection(CGenericCCo cco)
        {
            int index = -1;
            // Get the index of the most likely active connection
            index = CGenericCCo.GetIndexOfActiveConnection(cco);
            if (index > -1)
            {
                return cco.m_Connections[index];
            }
            return null;
        }

        /// <summary>
        /// Determines the most likely held connection in a given CCO object
        /// </summary>
        /// <param name="cco">the CCO object input</param>
        /// <returns>the connection or null</returns>
        public static CGenericConnection GetHeldConnection(CGenericCCo cco)
        {
            int index = -1;
            // Get the index of the most likely held connection
            index = CGenericCCo.GetIndexOfHeldConnection(cco);
            if (index > -1)
            {
                return cco.m_Connections[index];
            }
            return null;
        }

        /// <summary>
        /// Method used to get the number from the active connection of a cco object
        /// </summary>
        /// <param name="cco">the cco object to process</param>
        /// <returns>the number or string.empty</returns>
        public static string GetContactNumberFromActiveConnection(CGenericCCo cco)
        {
            string number = string.Empty;
            int index = CGenericCCo.GetIndexOfActiveConnection(cco);
            if (index >= 0 && cco.m_Connections[index] != null && cco.m_Connections[index].m_Users != null &&
                cco.m_Connections[index].m_Users.Length > 0)
            {
                // Return the full phone number
                number = cco.m_Connections[index].m_Users[0].m_publicUserNumber;
            }
            return number;
        }

        /// <summary>
        /// Method used to extract the second number from the Generic CCO object given as a parameter
        /// </summary>
        /// <param name="cco">CCO Object</param>
        /// <returns>Number of contact2 or empty if not found</returns>
        public static string GetContact2NumberFromActiveConnection(CGenericCCo cco)
        {
            string number = string.Empty;
            var index = GetIndexOfActiveConnection(cco);
            
            if (index >= 0 && cco.m_Connections[index] != null && cco.m_Connections[index].genericLastRedirectedUser != null)
            {
                number = cco.m_Connections[index].genericLastRedirectedUser.m_publicUserNumber;
            }
            return number;
        }

        /// <summary>
        /// Get a terminal number from a cco object
        /// </summary>
        /// <param name="cco">the cco object to process</param>
        /// <returns>the terminal number or string.empty</returns>
        public static string GetDeviceNumberFromCCo(CGenericCCo cco)
        {
            string number = string.Empty;
            int index = CGenericCCo.GetIndexOfActiveConnection(cco);
            if (index >= 0 && cco.m_Connections[index] != null)
            {
                return cco.m_Connections[index].m_deviceNumber;
            }
            return number;
        }

        /// <summary>
        /// Determines the most likely the index of  connection to get hold by the user of a CCO object
        /// </summary>
        /// <param name="cco">the CCO object input</param>
        /// <returns>the index of connection</returns>
        public static int GetIndexOfLikelyHeldConnection(CGenericCCo cco)
        {
            int index = -1;
            // Get the index of the most likely transfer connection
            int nbucc = 0; //nbre of active connection
            int idx_likely = -1; // index of likely active connection 
            bool alwaysCleared = true; //Indicates if all the active connection are in state cleared.
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                if (cco.m_Connections.Length == 1)
                {
                    index = 0;
                }
                else if (cco.m_Connections.Length > 1)
                {
                    for (int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.held)
                        {
                            index = i;
                            break;
                        }
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.established)
                        {
                            idx_likely = i;
                            nbucc++;
                        }
                        if (idx_likely == i || (cco.m_Connections.Length > 1 && (cco.m_Connections[i] != null) && (cco.m_Connections[i].m_currentState == EConnectionState.cleared) && nbucc > 0))
                        {
                            alwaysCleared = alwaysCleared && true; //Do nothing keep the current state
                        }
                        else
                        {
                            alwaysCleared = alwaysCleared && false; //Force to switch the Flag to false only one time and keep the state of value alwaysCleared to false
                        }
                    }
                    if (alwaysCleared && (idx_likely != -1) && (index == -1)) //Met es connection on hold
                    {
                        index = idx_likely;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Determine if the cco object is on likely held state
        /// </summary>
        /// <param name="cco">the cco object to process</param>
        /// <returns>true if the cco is likely held, otherwise false</returns>
        public static bool IsOnLikelyHeldState(CGenericCCo cco)
        {
            bool bResultIsLikelyHeldState = true;
            int nNbreOfactiveConnection = 0;

            if (cco != null && cco.m_Connections != null)
            {
                if (cco.m_Connections.Length > 0)
                {
                    for (int i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null && (cco.m_Connections[i].m_currentState == EConnectionState.held || cco.m_Connections[i].m_currentState == EConnectionState.established))
                        {
                            nNbreOfactiveConnection++;
                        }
                        else
                        {
                            bResultIsLikelyHeldState = bResultIsLikelyHeldState 
                                                    && (cco.m_Connections[i] != null) 
                                                    && cco.m_Connections.Length > 1 
                                                    && (cco.m_Connections[i].m_currentState == EConnectionState.cleared);
                        }
                        
                        bResultIsLikelyHeldState = bResultIsLikelyHeldState && (nNbreOfactiveConnection <= 1);
                        
                    }
                }
                else
                {
                    bResultIsLikelyHeldState = false;
                }
            }
            else
            {
                bResultIsLikelyHeldState = false;//Error occurs while processing
            }
            return bResultIsLikelyHeldState;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// raise the property Changed event with the given propertyname to declare it was changed
        /// </summary>
        /// <param name="propertyName">the propertyName</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }



        /// <summary>
        /// DeepCopy a CGeneicCCo and all it's connections
        /// </summary>
        /// <returns>a Deep Copy of a CGenericCCo</returns>
        public CGenericCCo DeepCopy()
        {
            CGenericCCo other = (CGenericCCo)this.MemberwiseClone();
            other.m_ConnectionsField = m_Connections == null ? null : new CGenericConnection[m_Connections.Length];
            for (int index = 0; m_Connections != null && index < m_Connections.Length; index++)
			{
                other.m_Connections[index] = m_Connections[index] == null ? null : m_Connections[index].Clone() as CGenericConnection;
			}
            return other;
        }
    }
}
