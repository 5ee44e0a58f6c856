/*
 * Defines the event payloads that the TWS layer puts on a memory queue, the serializers that turn
 * a CGenericEvent into XML, JSON or bytes and back, and a loader that hands call history to
 * plug-in DLLs. CGenericMediaDeviceEvent records one media occurrence (DTMF digits, voice, line
 * channels, a conference change or a device state), and CGenericMediaConferenceEvent derives
 * conference-level state and flags either from such an event or from a raw CGenericCCo.
 * CGenericEventSerializer keeps its DataContractSerializer instances for the life of the object,
 * and most of its readers log failures and return null instead of throwing. CGenericExportCallLog
 * is a process-wide singleton that scans a CustomDLLs folder, wraps each DLL in an
 * AppDomainController once, and forwards every export to all of them under a single lock.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using TWS_Interfaces;

#endregion

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [Serializable]
    [KnownType(typeof(CGenericMediaDeviceEvent))]
    [DataContract]
    public class CGenericMediaConferenceEvent
    {
        /// <summary>
        /// Backing fields for the properties below; only members marked [DataMember] belong to the
        /// data contract, so a new field needs a matching [DataMember] property to travel with the
        /// event.
        /// </summary>
        private CGenericMediaDeviceEvent _mediaDeviceEvent;
        private ECCoState _deviceState;
        private EConnectionState _connectionState;
        private bool _isTheActiveTalker;
        private string _contact;
        private string _mediaSessionId;
        private string _conferenceId;
        private bool _isInConference;

        /// <summary>
        /// Classe qui contient les informations de ce qui c'est passé sur le média 
        /// </summary>
        [DataMember]
        public CGenericMediaDeviceEvent mediaDeviceEvent
        {
            get
            {
                return _mediaDeviceEvent;
            }
            set
            {
                _mediaDeviceEvent = value;
            }
        }

        /// <summary>
        /// Retourne l'état du media, exemple : Call, Setup, Talk, Hold...
        /// </summary>
        [DataMember]
        public ECCoState deviceState
        {
            get
            {
                return _deviceState;
            }
            set
            {
                _deviceState = value;
            }
        }

        /// <summary>
        /// Retourne l'état des connections : Connect, Ringing, Releasing...
        /// </summary>
        [DataMember]
        public EConnectionState connectionState
        {
            get
            {
                return _connectionState;
            }
            set
            {
                _connectionState = value;
            }
        }

        /// <summary>
        /// Si le téléphone est l'actif talker 
        /// </summary>
        [DataMember]
        public bool isTheActiveTalker
        {
            get
            {
                return _isTheActiveTalker;
            }
            set
            {
                _isTheActiveTalker = value;
            }
        }

        /// <summary>
        /// Indication du contact du téléphone quand dépendant s'il est celui qui appel ou appeler
        /// </summary>
        [DataMember]
        public string contact
        {
            get
            {
                return _contact;
            }
            set
            {
                _contact = value;
            }
        }

        /// <summary>
        /// Le Id du media
        /// </summary>
        [DataMember]
        public string mediaSessionId
        {
            get
            {
                return _mediaSessionId;
            }
            set
            {
                _mediaSessionId = value;
            }
        }

        /// <summary>
        /// Le id de la conférence ou le phone sera attaché
        /// </summary>
        [DataMember]
        public string conferenceId
        {
            get
            {
                return _conferenceId;
            }
            set
            {
                _conferenceId = value;
            }
        }

        /// <summary>
        /// Indique si le phone courant est une tierce partie à l'appel ou pas
        /// </summary>
        [DataMember]
        public bool isInConference
        {
            get
            {
                return _isInConference;
            }
            set
            {
                _isInConference = value;
            }
        }

        /// <summary>
        /// Gives an empty event: no device event, null device and connection states, both flags
        /// false, and contact and both ids set to the empty string rather than null.
        /// </summary>
        public CGenericMediaConferenceEvent()
        {
            mediaDeviceEvent = null;
            deviceState = ECCoState.CCO_eNull;
            connectionState = EConnectionState.CS_eNull;
            isTheActiveTalker = false;
            isInConference = false;
            contact = string.Empty;
            mediaSessionId = string.Empty;
            conferenceId = String.Empty;
        }

        /// <summary>
        /// Builds the event straight from a call object by wrapping it in a new successful device
        /// event of type DEVICE_IN_SERVICE. The wrapped event takes its own copies of the call
        /// states, and the lines below read them again from the same call.
        /// </summary>
        public CGenericMediaConferenceEvent(CGenericCCo cco, string pmediaSessionId, string pconferenceId, bool pisInConference)
        {
            if (cco != null)
            {
                this.mediaDeviceEvent = new CGenericMediaDeviceEvent(true, EGenericMediaDeviceEventType.DEVICE_IN_SERVICE, cco);

                if (mediaDeviceEvent._cco != null)
                {
                    CGenericCCo genericCCo = mediaDeviceEvent._cco;
                    this.deviceState = genericCCo.m_ccoState;

                    // Envoyé la connection state
                    if (genericCCo.m_Connections != null && genericCCo.m_Connections.Length > 0 && genericCCo.m_Connections[0] != null)
                    {
                        // Only the first connection is read: for a call with two connections, the
                        // state and contact of index 0 are used and index 1 is ignored.
                        this.connectionState = genericCCo.m_Connections[0].m_currentState;

                        // Each link in the chain is checked, so a call with no users leaves
                        // contact unset; in this constructor that means null, not the empty string
                        // that the parameterless constructor uses.
                        if (genericCCo.m_Connections[0].m_Users != null && genericCCo.m_Connections[0].m_Users.Length > 0 && genericCCo.m_Connections[0].m_Users[0] != null)
                        {
                            //contact extrait de la première connection seulement (possibilité d'un pb)
                            contact = genericCCo.m_Connections[0].m_Users[0].m_UserDisplay;
                        }
                    }
                }
                else
                {
                    this.deviceState = ECCoState.CCO_NULL;
                    this.connectionState = EConnectionState.CS_eNull;
                }

                if (mediaDeviceEvent._eventType == EGenericMediaDeviceEventType.DEVICE_CONFERENCE_EVENT && mediaDeviceEvent._confEvent == EGenericConferenceEvent.TALKER)
                {
                    isTheActiveTalker = true;
                }
                else
                {
                    isTheActiveTalker = false;
                }
            }
            else
            {
                // A null cco leaves mediaDeviceEvent and contact null, gives null device and
                // connection states, and clears the active-talker flag.
                this.deviceState = ECCoState.CCO_eNull;
                this.connectionState = EConnectionState.CS_eNull;
                this.isTheActiveTalker = false;
            }

            // The ids and the conference flag come from the parameters whether or not cco was
            // null.
            this.conferenceId = pconferenceId;
            this.mediaSessionId = pmediaSessionId;
            this.isInConference = pisInConference;
        }

        /// <summary>
        /// Builds the event from an existing device event. It keeps that reference rather than
        /// copying it, so later changes to pmediaDeviceEvent show through this object's
        /// mediaDeviceEvent property.
        /// </summary>
        public CGenericMediaConferenceEvent(CGenericMediaDeviceEvent pmediaDeviceEvent, string pmediaSessionId, string pconferenceId, bool pisInConference)
        {
            this.mediaDeviceEvent = pmediaDeviceEvent;

            if (mediaDeviceEvent != null && mediaDeviceEvent._cco != null)
            {
                CGenericCCo genericCCo = mediaDeviceEvent._cco;
                this.deviceState = genericCCo.m_ccoState;

                // Envoyé la connection state
                if (genericCCo.m_Connections != null && genericCCo.m_Connections.Length > 0 && genericCCo.m_Connections[0] != null)
                {
                    // State is taken from the first connection only; when the call has no usable
                    // first connection, connectionState keeps the enum's default value rather than
                    // being set explicitly.
                    this.connectionState = genericCCo.m_Connections[0].m_currentState;
                }
            }
            else
            {
                this.deviceState = ECCoState.CCO_eNull;
                this.connectionState = EConnectionState.CS_eNull;
            }

            // For conference events the sub-event sets the flags and pisInConference is ignored.
            // TALKER marks the active talker and leaves isInConference false, ADD_PARTY sets
            // isInConference, and any other sub-event clears it. For a null or non-conference
            // event, the caller's flag is used and the talker flag stays false.
            if (mediaDeviceEvent != null && mediaDeviceEvent._eventType == EGenericMediaDeviceEventType.DEVICE_CONFERENCE_EVENT)
            {
                if (mediaDeviceEvent._confEvent == EGenericConferenceEvent.TALKER)
                {
                    isTheActiveTalker = true;
                }
                else if (mediaDeviceEvent._confEvent == EGenericConferenceEvent.ADD_PARTY)
                {
                    isInConference = true;
                }
                else
                {
                    isInConference = false;
                }
            }
            else
            {
                this.isInConference = pisInConference;
            }

            // Both ids are copied from the parameters in every case, including when the device
            // event is null.
            this.conferenceId = pconferenceId;
            this.mediaSessionId = pmediaSessionId;
        }
    }

    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [DataContract]
    [Serializable]
    public class CGenericMediaDeviceEvent
    {
        /// <summary>
        /// Backing fields for the [DataMember] properties. Each constructor fills only the subset
        /// that fits its event type, so readers should check _eventType before relying on fields
        /// such as _dtmfEvent, _fileName, _confEvent or the channel counts.
        /// </summary>
        private bool success;
        private EGenericMediaDeviceEventType eventType;
        private ECCoState deviceState;
        private EConnectionState connectionState;
        private CGenericCCo cco;
        private EGenericVoiceEvent voiceEvent;
        private string fileName;
        private int recordDuration;
        private string dtmfEvent;
        private EGenericConferenceEvent confEvent;
        private bool isConferencePrivate;
        private string conferenceId;
        private string device;
        private int numberOfFreeChannels;
        private int numberOfReservedChannels;
        private int numberOfAllChannels;

        /// <summary>
        /// False only from the parameterless constructor or when a caller passes false; the voice,
        /// line and conference constructors always set it to true.
        /// </summary>
        [DataMember]
        public bool _success
        {
            get { return success; }
            set { success = value; }
        }

        [DataMember]
        public EGenericMediaDeviceEventType _eventType
        {
            get { return eventType; }
            set { eventType = value; }
        }

        [DataMember]
        public ECCoState _deviceState
        {
            get { return deviceState; }
            set { deviceState = value; }
        }

        [DataMember]
        public EConnectionState _connectionState
        {
            get { return connectionState; }
            set { connectionState = value; }
        }

        /// <summary>
        /// Holds the call object passed in, while _deviceState and _connectionState are enum values
        /// copied from it at construction, so later changes to the call are not reflected in those
        /// two fields.
        /// </summary>
        [DataMember]
        public CGenericCCo _cco
        {
            get { return cco; }
            set { cco = value; }
        }

        [DataMember]
        public EGenericVoiceEvent _voiceEvent
        {
            get { return voiceEvent; }
            set { voiceEvent = value; }
        }

        [DataMember]
        public string _fileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        [DataMember]
        public int _recordDuration
        {
            get { return recordDuration; }
            set { recordDuration = value; }
        }

        [DataMember]
        public string _dtmfEvent
        {
            get { return dtmfEvent; }
            set { dtmfEvent = value; }
        }

        [DataMember]
        public EGenericConferenceEvent _confEvent
        {
            get { return confEvent; }
            set { confEvent = value; }
        }

        [DataMember]
        public bool _isConferencePrivate
        {
            get { return isConferencePrivate; }
            set { isConferencePrivate = value; }
        }

        [DataMember]
        public string _device
        {
            get { return device; }
            set { device = value; }
        }

        [DataMember]
        public string _conferenceId
        {
            get { return conferenceId; }
            set { conferenceId = value; }
        }

        /// <summary>
        /// Nombre de canaux libre disponible pour le device
        /// </summary>
        [DataMember]
        public int _numberOfFreeChannels
        {
            get
            {
                return numberOfFreeChannels;
            }
            set
            {
                numberOfFreeChannels = value;
            }
        }

        /// <summary>
        /// Nomre de canaux réservé
        /// </summary>
        [DataMember]
        public int _numberOfReservedChannels
        {
            get
            {
                return numberOfReservedChannels;
            }
            set
            {
                numberOfReservedChannels = value;
            }
        }

        /// <summary>
        /// Nomre decanaux alloué pour le device CTI
        /// </summary>
        [DataMember]
        public int _numberOfAllChannels
        {
            get
            {
                return numberOfAllChannels;
            }
            set
            {
                numberOfAllChannels = value;
            }
        }

        /// <summary>
        /// DTMF constructor: the digit string is stored only when peventType is DTMF. For any other
        /// type it is dropped and _dtmfEvent stays empty.
        /// </summary>
        public CGenericMediaDeviceEvent(bool psuccess, EGenericMediaDeviceEventType peventType, string pdtmfEvent)
        {
            // Each constructor starts _dtmfEvent and _device as empty strings; string fields it
            // does not touch, such as _fileName and _conferenceId, remain null.
            dtmfEvent = string.Empty;
            device = string.Empty;
            _numberOfFreeChannels = 0;

            this._success = psuccess;
            this._eventType = peventType;
            switch (this._eventType)
            {
                case EGenericMediaDeviceEventType.DTMF:
                    this._dtmfEvent = pdtmfEvent;
                    break;

            }
        }

        /// <summary>
        /// Device-state constructor: copies the call's state and the state of its first connection.
        /// A call without a usable first connection leaves _connectionState at the enum default.
        /// </summary>
        public CGenericMediaDeviceEvent(bool psuccess, EGenericMediaDeviceEventType peventType, CGenericCCo pcco)
        {
            dtmfEvent = string.Empty;
            device = string.Empty;
            _numberOfFreeChannels = 0;

            this._success = psuccess;
            this._eventType = peventType;
            this._cco = pcco;

            if (this._cco != null)
            {
                CGenericCCo genericCCo = this._cco;
                this._deviceState = genericCCo.m_ccoState;
                
                // Envoyé la connection state
                if (genericCCo.m_Connections != null && genericCCo.m_Connections.Length > 0 && genericCCo.m_Connections[0] != null)
                {
                    this._connectionState = genericCCo.m_Connections[0].m_currentState;
                }
            }
            else
            {
                // With no call, both states are set to their null values so the event still
                // carries defined states.
                this._deviceState = ECCoState.CCO_eNull;
                this._connectionState = EConnectionState.CS_eNull;
            }
    }

        /// <summary>
        /// Voice constructor: always successful and typed VOICE_EVENT. pfileName defaults to the
        /// empty string, so callers that omit it get an empty name, not null.
        /// </summary>
        public CGenericMediaDeviceEvent(EGenericVoiceEvent pvoiceEvent, string pfileName = "")
        {
            dtmfEvent = string.Empty;
            device = string.Empty;
            _numberOfFreeChannels = 0;

            this._success = true;
            this._eventType = EGenericMediaDeviceEventType.VOICE_EVENT;
            this._voiceEvent = pvoiceEvent;
            this._fileName = pfileName;
        }

        /// <summary>
        /// Line constructor: the parameters come in the order reserved, free, all, which differs
        /// from the property order; new CGenericMediaDeviceEvent(2, 5, 8) stores 2 reserved, 5 free
        /// and 8 allocated channels. The counts are stored as given, with no check that they agree.
        /// </summary>
        public CGenericMediaDeviceEvent(int numberOfChannelReserved, int numberOfFreeChannels, int numberOfAllChannel)
        {
            dtmfEvent = string.Empty;
            device = string.Empty;

            this._numberOfFreeChannels = numberOfFreeChannels;
            this._numberOfReservedChannels = numberOfChannelReserved;
            this._numberOfAllChannels = numberOfAllChannel;

            this._success = true;
            this._eventType = EGenericMediaDeviceEventType.LINE_EVENT;
        }

        /// <summary>
        /// Conference constructor: sets type DEVICE_CONFERENCE_EVENT, which the second
        /// CGenericMediaConferenceEvent constructor checks before it reads _confEvent. The privacy
        /// flag defaults to false.
        /// </summary>
        public CGenericMediaDeviceEvent(EGenericConferenceEvent pconfEvent, string conferenceId, bool isConferenceIdPrivate = false)
        {
            dtmfEvent = string.Empty;
            device = string.Empty;
            _numberOfFreeChannels = 0;

            this._success = true;
            this._eventType = EGenericMediaDeviceEventType.DEVICE_CONFERENCE_EVENT;
            this._confEvent = pconfEvent;
            this._conferenceId = conferenceId;
            this._isConferencePrivate = isConferenceIdPrivate;
        }

        /// <summary>
        /// Marks the event as failed, with type CCO_NULL and voice event NULL, so an event built
        /// without data cannot pass for a successful one.
        /// </summary>
        public CGenericMediaDeviceEvent()
        {
            dtmfEvent = string.Empty;
            device = string.Empty;

            _numberOfFreeChannels = 0;

            this._success = false;
            this._eventType = EGenericMediaDeviceEventType.CCO_NULL;
            this._voiceEvent = EGenericVoiceEvent.NULL;
        }

        
    }

    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [Serializable]
    [KnownType(typeof(CTLKConnectionSupervisionEvent))]
    [KnownType(typeof(CTLKPresenceEvent))]
    [XmlInclude(typeof(CTLKCallEvent))]
    [XmlRoot("CTLKGenericEvent")]
    [KnownType(typeof(CTLKCallEvent))]
    [XmlInclude(typeof(CTLKConnectionSupervisionEvent))]
    [XmlInclude(typeof(CTLKPresenceEvent))]
    [KnownType(typeof(CTLKGenericDTMFEvent))]
    [XmlInclude(typeof(CTLKGenericDTMFEvent))]
    public abstract class CTLKGenericEvent
    {
        /// <summary>
        /// XmlSerializer writes these public fields. The XmlInclude and KnownType attributes on
        /// this class list the four concrete subclasses, and a new subclass must be added to both
        /// lists or serializing it through the base type throws.
        /// </summary>
        public string eventType;
        public string userGuid;
        public string objectGuid;
        public string objectName;
    }

    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [Serializable]
    public class CTLKCallEvent : CTLKGenericEvent
    {
        /// <summary>
        /// Liste de CCO
        /// </summary>
        public CGenericCCo[] genericCCOs;
    }

    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [Serializable]
    public class CTLKConnectionSupervisionEvent : CTLKGenericEvent
    {
        /// <summary>
        /// Connection superviser
        /// </summary>
        public CGenericConnectionSupervision genericConnectionSupervision;
    }

    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [Serializable]
    public class CTLKPresenceEvent : CTLKGenericEvent
    {
        /// <summary>
        /// Liste de la présence d'un utilisateur
        /// </summary>
        public CGenericPresence[] genericPresences;
    }

    /// <summary>
    /// Classe qui sera utiliser par l'application utilisé l'API TWS,
    /// ceci sera envoyé dans une file mémoire via ConnectoryKernel
    /// </summary>
    [Serializable]
    public class CTLKGenericDTMFEvent : CTLKGenericEvent
    {
        /// <summary>
        /// Qel numéro a était presser par le user
        /// </summary>
        public CGenericDTMFEvent genericDTMF;
    }

    /// <summary>
    /// Class Permettant de correspondre les noms de l'assembly entre les différents versions
    /// </summary>
    public class TelvirexResolver : DataContractResolver
    {
        /// <summary>
        /// Writes CGenericEvent under the fixed name CGenericEvent and the TelvirexTWSUtilities
        /// contract namespace, whatever its CLR namespace. Peers built from another assembly can
        /// then read it. Other types fall through to the normal known-type resolution.
        /// </summary>
        public override bool TryResolveType(Type dataContractType, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            // Matches the exact type only; subclasses of CGenericEvent and all other types go to
            // the default known-type resolver.
            if (dataContractType == typeof(CGenericEvent))
            {
                // A new XmlDictionary is created on each call to supply the XmlDictionaryString
                // values that the out parameters require.
                var dictionary = new XmlDictionary();
                typeName = dictionary.Add("CGenericEvent");
                typeNamespace = dictionary.Add("http://schemas.datacontract.org/2004/07/TelvirexTWSUtilities");
                return true;
            }
            else
                return knownTypeResolver.TryResolveType(dataContractType, declaredType, null, out typeName, out typeNamespace);
        }

        /// <summary>
        /// Reverse of TryResolveType: the fixed name and namespace pair read from the data maps to
        /// the local CGenericEvent type, so payloads written by either side load into this
        /// assembly's type. Any other pair goes to the known-type resolver.
        /// </summary>
        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {

            if (typeName == "CGenericEvent" && typeNamespace == "http://schemas.datacontract.org/2004/07/TelvirexTWSUtilities")
                return typeof(CGenericEvent);
            else
                return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
        }
    }

    /// <summary>
    /// Class générique de sérialisation de l'évent vers un sting dans les 2 formats possible (XML,JSON)
    /// </summary>
    public class CGenericEventSerializer
    {
        /// <summary>
        /// serializer handles byte output and all reads; _serializer is used only by the XML string
        /// writer. Both are built once in the constructor and reused for every call.
        /// </summary>
        DataContractSerializer serializer;
        DataContractSerializer _serializer;
        XmlSerializer xmlSerializer;
        XmlWriterSettings settings;
        XmlSerializerNamespaces ns;

        public CGenericEventSerializer()
        {
            serializer = new DataContractSerializer(typeof(CGenericEvent));
            _serializer = new DataContractSerializer(typeof(CGenericEvent));
            // Indentation applies only to serializeGenericEventToXmlFromObject; the byte writer
            // writes straight to a stream without these settings.
            settings = new XmlWriterSettings
            {
                Indent = true
            };
            ns = new XmlSerializerNamespaces();
            ns.Add("", "");
        }

        /// <summary>
        /// Writes the event as indented XML into a string. The using block must close the writer
        /// before ToString is called, because XmlWriter buffers output and the StringBuilder is
        /// incomplete until the writer is flushed.
        /// </summary>
        public string serializeGenericEventToXmlFromObject(CGenericEvent genericEvent)
        {
            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, settings))
            {
                _serializer.WriteObject(writer, genericEvent);
            }
            return sb.ToString();
        }

        /// <summary>
        /// JSON is produced by Json.NET with its default settings, not by the data contract
        /// serializer; a null event gives the empty string.
        /// </summary>
        public string serializeGenericEventToJSONFromObject(CGenericEvent genericEvent)
        {
            if (genericEvent != null)
            {
                return JsonConvert.SerializeObject(genericEvent);
            }
            return string.Empty;
        }

        /// <summary>
        /// Encodes the same JSON text with the shared message encoding from RaldaNo.CDelimiter. A
        /// null event gives null here, whereas the string variant gives the empty string.
        /// </summary>
        public byte[] serializeGenericEventToJSONBytesFromObject(CGenericEvent genericEvent)
        {
            if (genericEvent != null)
            {
                return Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding).GetBytes(JsonConvert.SerializeObject(genericEvent));
            }
            return null;
        }

        /// <summary>
        /// DataContractSerializer writes UTF-8 XML to the stream, and ToArray copies the whole
        /// buffer whatever the stream position. A null event gives null.
        /// </summary>
        public byte[] serializeGenericEventFromObject(CGenericEvent genericEvent)
        {
            MemoryStream stream = null;

            if (genericEvent != null)
            {
                stream = new MemoryStream();
                serializer.WriteObject(stream, genericEvent);
                return stream.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Encodes the XML text with the shared message encoding and passes the bytes to the byte
        /// reader, which returns null on a read failure. A null string throws from GetBytes before
        /// the guarded read.
        /// </summary>
        public CGenericEvent deserializeXmlToGenericEvent(string xml)
        {
            var encoding = Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding);
            return deserializeByteToGenericEvent(encoding.GetBytes(xml));
        }

        /// <summary>
        /// Same as above with an encoding chosen by the caller; an unknown encodingName throws from
        /// Encoding.GetEncoding, before the guarded read.
        /// </summary>
        public CGenericEvent deserializeXmlToGenericEvent(string xml, string encodingName)
        {
            var encoding = Encoding.GetEncoding(encodingName);
            return deserializeByteToGenericEvent(encoding.GetBytes(xml));
        }

        /// <summary>
        /// Parses the JSON text with Json.NET into a CGenericEvent. Parse errors propagate to the
        /// caller, unlike the byte variant below, which logs them and returns null.
        /// </summary>
        public CGenericEvent deserializeJSONToGenericEvent(string json, string encodingName = "")
        {
            if (!string.IsNullOrEmpty(encodingName))
            {
                Encoding encoding = Encoding.GetEncoding(encodingName);
            }
            else
            {
                Encoding encoding = Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding);
            }

            return (CGenericEvent)JsonConvert.DeserializeObject(json, typeof(CGenericEvent));
        }

        /// <summary>
        /// Decodes the bytes with the shared message encoding and then parses them. Any failure,
        /// including null bytes, is logged and null is returned, so callers must check for null.
        /// </summary>
        public CGenericEvent deserializeByteJSONToGenericEvent(byte[] bytes)
        {
            CGenericEvent genericEvent = null;
            try
            {
                Encoding encoding = Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding);
                genericEvent = deserializeJSONToGenericEvent(encoding.GetString(bytes), "");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            return genericEvent;
        }

        /// <summary>
        /// Reads data contract XML from the bytes with the shared serializer; on any failure the
        /// error is logged and null is returned.
        /// </summary>
        public CGenericEvent deserializeByteToGenericEvent(byte[] bytes, string encodingName)
        {
            CGenericEvent genericEvent = null;

            try
            {
                genericEvent = (CGenericEvent)serializer.ReadObject(new MemoryStream(bytes));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            return genericEvent;
        }

        /// <summary>
        /// Overload used by both string readers. It reads and reports failures the same way and
        /// returns null when the bytes do not hold a readable CGenericEvent.
        /// </summary>
        public CGenericEvent deserializeByteToGenericEvent(byte[] bytes)
        {
            CGenericEvent genericEvent = null;

            try
            {
                Encoding encoding = Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding);
                genericEvent = (CGenericEvent)serializer.ReadObject(new MemoryStream(bytes));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            return genericEvent;
        }
    }

    /// <summary>
    /// Class singleton permettant de lancer les class d'exportation d'informations vers une
    /// base de données externe (heberger sur un autre serveur)
    /// </summary>
    public class CGenericExportCallLog
    {
        /// <summary>
        /// lockObj guards both the lazy creation of the single instance and every Export pass, so
        /// exports called from several threads run one after another.
        /// </summary>
        private static readonly object lockObj = new object();
        private static CGenericExportCallLog instance = null;
        /// <summary>
        /// Maps each DLL path to its controller. It is static and never cleared, so each DLL is
        /// loaded at most once per process, and a file added to the folder is picked up on the next
        /// Export.
        /// </summary>
        private static Dictionary<string, AppDomainController> portfolio = new Dictionary<string, AppDomainController>();

        /// <summary>
        /// The outer null test skips the lock once the instance exists; the inner test, under the
        /// lock, stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static CGenericExportCallLog Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null) // double-check 
                            instance = new CGenericExportCallLog();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// A private constructor makes Instance the only way to obtain the object.
        /// </summary>
        private CGenericExportCallLog()
        { }

        /// <summary>
        /// Scans the plug-in folder on every call, loads any DLL not yet in portfolio, then passes
        /// callHistory and genericElement to each DLL in the order returned by the folder scan. A
        /// DLL whose load fails is logged and skipped but not cached, so it is tried again on the
        /// next call. Loading runs under the lock, while each plug-in's own export runs on a
        /// separate task.
        /// </summary>
        public void Export(CCallHistory callHistory, object genericElement = null)
        {
            try
            {
                lock (lockObj)
                {
                    CLogger.Info("CCallHistoryLogger Start", new object[] { });

                    // Only DLLs currently in the folder are called, so a file that has been
                    // removed stops receiving exports even though its controller stays in
                    // portfolio.
                    foreach (var dllname in GetAssemblyInDir())
                    {
                        if (!portfolio.ContainsKey(dllname))
                        {
                            try
                            {
                            CLogger.Info("Try to load " + dllname);
                            // CreateInstanceAndUnwrap is called on the current domain, so the
                            // controller is created in the same AppDomain as this code.
                            AppDomainController appDomain = (AppDomainController)AppDomain.CurrentDomain.CreateInstanceAndUnwrap(
                                typeof(AppDomainController).Assembly.FullName, typeof(AppDomainController).FullName);
                            appDomain.LoadAssembly(dllname);

                            // The entry is added only after LoadAssembly succeeds, so portfolio
                            // never holds a controller without a loaded assembly.
                            portfolio.Add(dllname, appDomain);
                            CLogger.Info("the assembly : " + dllname + " has been load successfully");
                            }
                            catch (Exception loadEx)
                            {
                                CLogger.Error(loadEx);
                                continue;
                            }
                        }

                        // AppDomainController.Export catches and logs its own errors, so one
                        // faulty DLL does not stop the loop from reaching the rest.
                        portfolio[dllname].Export(callHistory, genericElement);
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the full paths of every .dll file in the CustomDLLs folder under the configured
        /// path. On an I/O error it logs the error and returns whatever it had collected, possibly
        /// an empty array.
        /// </summary>
        private string[] GetAssemblyInDir()
        {
            List<string> dlls = new List<string>();
            try
            {
                var CUSTOMDLLS_PATH = Path.Combine(TWS_Context.CContext.ConfigPath, @"CustomDLLs");

                CLogger.Info("Loading CRM Customs DLLs in:" + CUSTOMDLLS_PATH + " directory...");

                // Creating the folder first lets GetFiles run on a fresh install instead of
                // throwing, and then yields no DLLs.
                if (!Directory.Exists(CUSTOMDLLS_PATH))
                {
                    Directory.CreateDirectory(CUSTOMDLLS_PATH);
                }

                foreach (var path in Directory.GetFiles(CUSTOMDLLS_PATH, "*.dll"))
                {
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        CLogger.Info(path + " found...");
                        dlls.Add(path);
                    }
                }


            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            CLogger.Info(dlls.Count + " elements was found...");

            return dlls.ToArray();
        }
    }

    /// <summary>
    /// Wraps one plug-in assembly and lazily creates a single instance of the IGenericExportCallLog
    /// implementation it exports. Deriving from MarshalByRefObject lets CreateInstanceAndUnwrap
    /// hand it back as an object reference.
    /// </summary>
    class AppDomainController : MarshalByRefObject
    {
        private Assembly assembly;
        IGenericExportCallLog assemblyInstance = null;


        public override object InitializeLifetimeService()
        {
            // return null otherwise the object will be destroyed after 
            // so many minutes of idle time
            return null;
        }


        // allows you to specify a file 
        public void LoadAssembly(string filename)
        {
            // Reads the assembly identity from the file and loads it by that name. A file that is
            // not a managed assembly makes GetAssemblyName throw, and the caller logs the error
            // and skips that DLL.
            assembly = Assembly.Load(AssemblyName.GetAssemblyName(filename));
        }

        // Invoke a static function in an assembly
        public object InvokeStatic(string typeName, string methodName, params object[] parameters)
        {
            // Invoke the function
            return assembly.GetType(typeName).GetMethod(methodName,
                BindingFlags.Static | BindingFlags.Public).Invoke(
                null, parameters);
        }

        /// <summary>
        /// Takes the first exported type assignable to IGenericExportCallLog and creates it once
        /// with its parameterless constructor; later calls reuse that instance. If no type matches,
        /// First throws InvalidOperationException, which reaches the catch in Export.
        /// </summary>
        private IGenericExportCallLog GetAssemblyInstance()
        {
            if (assemblyInstance == null)
            {
                Type t1 = assembly.GetExportedTypes()
                    .First(u => typeof(IGenericExportCallLog).IsAssignableFrom(u));

                assemblyInstance = (IGenericExportCallLog)Activator.CreateInstance(t1);
            }

            return assemblyInstance;
        }

        /// <summary>
        /// Logs the assembly name, gets the plug-in instance, then starts the export on a task and
        /// returns at once. The caller therefore cannot wait for the export or see its errors,
        /// which are only logged inside the task.
        /// </summary>
        public void Export(CCallHistory callHistory, object field)
        {
            try
            {
                CLogger.Info("Assembly Name : " + assembly.GetName().Name);
                var assemblyInstance = GetAssemblyInstance();

                if (assemblyInstance == null)
                {
                    CLogger.Warn($@"WARNING ! Type should implement the Interface IGenericExportCallLog 
                                    we skip these DATA !");
                    return;
                }
                CLogger.Info($@"Start Thread to Export");

                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        assemblyInstance.Export(callHistory, field);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }

                });

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }

}
