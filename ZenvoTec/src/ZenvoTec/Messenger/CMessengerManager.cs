using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;

namespace ZenvoTec.Messenger
{
    /// <summary>
    /// Catalogue of the named messages exchanged between screens. Each entry is a static
    /// CMessenger, or a CMessenger&lt;T&gt; when the message carries a payload of type T, and
    /// senders and receivers meet on the same shared instance. The Name string does not always
    /// repeat the field name: MOBILE_CHANGE_PAGE_BY_ENUM is "MOBILE_CHANGE_PAGE_NEW",
    /// MESSAGE_LOADING_CONNECTION is "MESSAGE_LOANDING_CONNECTION", MOBILE_PAGE_INCOMINGCALL is
    /// "MOBILE_PAGE_APPEL" and ACTIONCALL_INTERCEPT_CALLQUEUE is "INTERCEPT_CALLQUEUE". Anything
    /// keyed on these strings must use the Name value as it stands. The fields are not readonly, so
    /// reassigning one replaces the instance for every later user. APPLICATIONS_LOAD is the only
    /// entry that sets KeepAlive explicitly, to false.
    /// </summary>
    public class CMessengerManager
    {
        #region MobilePrattle

        /// <summary>
        ///     Message envoyé pour le chargement des applications
        /// </summary>
        public static CMessenger APPLICATIONS_LOAD = new CMessenger { Name = "APPLICATIONS_LOAD", KeepAlive = false };

        #endregion

        /// <summary>
        ///     Message envoyé pour l'ouverture de la page de connexion
        /// </summary>
        public static CMessenger LOGINPAGE_OPEN = new CMessenger { Name = "LOGINPAGE_OPEN" };

        /// <summary>
        ///     Message envoyé pour la fermeture de l'application
        /// </summary>
        public static CMessenger APPLICATION_CLOSE = new CMessenger { Name = "APPLICATION_CLOSE" };

        /// <summary>
        ///     Message envoyé pour afficher un message d'erreur aussté.
        ///     Le texte est transmis par la chaîne de caractères
        /// </summary>
        public static CMessenger<string> LOGIN_ERRORMESSAGE = new CMessenger<string> { Name = "LOGIN_ERRORMESSAGE" };

        /// <summary>
        ///     Message envoyé pour afficher un message d'erreur aussté.
        ///     Le texte est transmis par la chaîne de caractères
        /// </summary>
        public static CMessenger<string> LOGIN_FATALERRORMESSAGE = new CMessenger<string> { Name = "LOGIN_FATALERRORMESSAGE" };

        /// <summary>
        ///     Message envoyé pour dire à la fenêtre de prendre la taille du contenu
        /// </summary>
        public static CMessenger WINDOWS_SIZE_TO_CONTENT = new CMessenger { Name = "WINDOWS_SIZE_TO_CONTENT" };

        /// <summary>
        ///     Message envoyé pour l'ouverture de la fenetre d'appel
        /// </summary>
        public static CMessenger CALLER_OPEN = new CMessenger { Name = "CALLER_OPEN" };

        /// <summary>
        ///     Message envoyé pour ouvrir la page préférence
        /// </summary>
        public static CMessenger PREFERENCES_OPEN = new CMessenger { Name = "PREFERENCES_OPEN" };

        /// <summary>
        ///     Message envoyé pour fermer la page préférence
        /// </summary>
        public static CMessenger PREFERENCES_CLOSE = new CMessenger { Name = "PREFERENCES_CLOSE" };

        /// <summary>
        ///     Message envoyé pour ouvrir l'importation de contacts
        /// </summary>
        public static CMessenger CONTACTSIMPORTER_OPEN = new CMessenger { Name = "CONTACTSIMPORTER_OPEN" };

        /// <summary>
        ///     Message envoyé pour ouvrir la fiche d'un contact outlook
        /// </summary>
        public static CMessenger<string> OUTLOOKCONTACTOPEN = new CMessenger<string> { Name = "OUTLOOKCONTACTOPEN" };

        /// <summary>
        ///     Message envoyé pour ouvrir la page des Statistics
        /// </summary>
        public static CMessenger STATS_OPEN = new CMessenger { Name = "STATS_OPEN" };

        /// <summary>
        /// Message sent to close the statistics page. It is the counterpart of STATS_OPEN and
        /// carries no payload.
        /// </summary>
        public static CMessenger STATS_CLOSE = new CMessenger { Name = "STATS_CLOSE" };


        /// <summary>
        ///     Message envoyé pour ouvrir la page de papotage
        ///     Un objet instancié en fonction du type de conversation est envoyé
        /// </summary>
        public static CMessenger<object> PRATTLEWINDOW_OPEN = new CMessenger<object> { Name = "PRATTLEWINDOW_OPEN" };

        /// <summary>
        ///     Message envoyé pour ouvrier un popup de chat à partir de la fiche client ou de la liste des contacts en CTI
        ///     Envoi un ContactExt
        /// </summary>
        public static CMessenger<object> CONVERSATIONWINDOW_OPEN = new CMessenger<object> { Name = "CONVERSATIONWINDOW_OPEN" };

        /// <summary>
        ///     Message envoyé pour ouvrir la page de papotage avec démarrage auto du chat video si l'appel est entre 2 utilisateurs
        ///     disposant de boîtier vidéo
        ///     Un objet instancié en fonction du type de conversation est envoyé
        /// </summary>
        public static CMessenger<object> PRATTLEWINDOW_OPEN_VIDEO = new CMessenger<object> { Name = "PRATTLEWINDOW_OPEN_VIDEO" };

        /// <summary>
        ///     Message envoyé pour la fermeture de la page de papotage
        /// </summary>
        public static CMessenger PRATTLEWINDOW_CLOSE = new CMessenger { Name = "PRATTLEWINDOW_CLOSE" };

        /// <summary>
        ///     Message envoyé pour l'ouverture du remote
        /// </summary>
        public static CMessenger<object> REMOTEWINDOW_OPEN = new CMessenger<object> { Name = "REMOTEWINDOW_OPEN" };

        /// <summary>
        ///     Message envoyé pour ouvrir la page attape tout
        /// </summary>
        public static CMessenger CATCHALL_OPEN = new CMessenger { Name = "CATCHALL_OPEN" };

        /// <summary>
        ///     Message envoyé pour fermer la page attape tout
        /// </summary>
        public static CMessenger CATCHALL_CLOSE = new CMessenger { Name = "CATCHALL_CLOSE" };

        /// <summary>
        ///     Message envoyé pour ouvrir la fenetre de gestion de contacts
        /// </summary>
        public static CMessenger<string> CONTACTSMANAGER_OPEN = new CMessenger<string> { Name = "CONTACTSMANAGER_OPEN" };

        /// <summary>
        ///     Message envoyé pour fermer la fenetre de gestion de contacts
        /// </summary>
        public static CMessenger CONTACTSMANAGER_CLOSE = new CMessenger { Name = "CONTACTSMANAGER_CLOSE" };

        /// <summary>
        ///     Message envoyé pour indiquer que la fenetre de gestion de contacts a changé de taille
        /// </summary>
        public static CMessenger CONTACTSMANAGER_SIZECHANGED = new CMessenger { Name = "CONTACTSMANAGER_SIZECHANGED" };

        /// <summary>
        ///     Message envoyé pour indiquer que la fenetre de gestion de contacts a changé d'état
        /// </summary>
        public static CMessenger<string> CONTACTSMANAGER_STATECHANGED = new CMessenger<string> { Name = "CONTACTSMANAGER_STATECHANGED" };

        /// <summary>
        ///     Message envoyé pour l'ouverture d'une conversation
        /// </summary>
        public static CMessenger<IConversation> CONVSERSATION_OPEN = new CMessenger<IConversation> { Name = "CONVSERSATION_OPEN" };

        /// <summary>
        ///     Message envoyé pour l'ouverture d'une conversation de type Chat pendant un appel
        /// </summary>
        public static CMessenger<CContactExt> CONVSERSATION_OPEN_CHAT = new CMessenger<CContactExt> { Name = "CONVSERSATION_OPEN_CHAT" };

        /// <summary>
        ///     Message envoyé pour l'ouverture d'une conversation de type Conference pendant un appel
        /// </summary>
        public static CMessenger<CContactAction> CONVERSATION_OPEN_CONVERSATION = new CMessenger<CContactAction> { Name = "CONVERSATION_OPEN_CONVERSATION" };

        /// <summary>
        ///     Message envoyé pour l'ouverture d'une conversation de type Vidéo pendant un appel
        /// </summary>
        public static CMessenger<CContactExt> CONVERSATION_OPEN_VIDEO = new CMessenger<CContactExt> { Name = "CONVERSATION_OPEN_VIDEO" };

        /// <summary>
        ///     Message envoyé pour l'ouverture d'une conversation de type Document pendant un appel
        /// </summary>
        public static CMessenger<CContactExt> CONVSERSATION_OPEN_DOCUMENT = new CMessenger<CContactExt> { Name = "CONVSERSATION_OPEN_DOCUMENT" };

        /// <summary>
        ///     Message envoyé pour la fermeture d'une conversation
        /// </summary>
        public static CMessenger<IConversation> CONVSERSATION_CLOSE = new CMessenger<IConversation> { Name = "CONVSERSATION_CLOSE" };

        /// <summary>
        ///     Message envoyé pour la fermeture d'une session papote pour un guid donné
        /// </summary>
        public static CMessenger<string> CONVERSATION_MANUAL_CLOSE = new CMessenger<string> { Name = "CONVERSATION_MANUAL_CLOSE" };

        /// <summary>
        ///     Message envoyé pour l'ouverture de l'alerter
        /// </summary>
        public static CMessenger<IAlerterInformation> ALERTER_OPEN = new CMessenger<IAlerterInformation> { Name = "ALERTER_OPEN" };

        /// <summary>
        ///     Message envoyé pour rafraichir une zone de l'alerter
        /// </summary>
        public static CMessenger<IAlerterInformation> ALERTER_REFRESH = new CMessenger<IAlerterInformation> { Name = "ALERTER_REFRESH" };

        /// <summary>
        ///     Message envoyé pour fermer l'alerter
        /// </summary>
        public static CMessenger<IAlerterInformation> ALERTER_CLOSE = new CMessenger<IAlerterInformation> { Name = "ALERTER_CLOSE" };

        /// <summary>
        ///     Message envoyé pour effetuer une action sur les contact liste
        /// </summary>
        public static CMessenger<CContactsListAction> CONTACTSLISTS_ACTION = new CMessenger<CContactsListAction> { Name = "CONTACTSLISTS_ACTION" };

        /// <summary>
        ///     Message envoyé indiquant que la liste des contacts est mise à jour
        /// </summary>
        public static CMessenger CONTACTS_UPDATE = new CMessenger { Name = "CONTACTS_UPDATE" };

        /// <summary>
        ///     Message envoyé indiquant que la liste des contacts liste a fini son chargement
        /// </summary>
        public static CMessenger CONTACTSLISTS_LOADED = new CMessenger { Name = "CONTACTSLISTS_LOADED" };

        /// <summary>
        ///     Message envoyé indiquant que la liste des contacts a fini son chargement
        /// </summary>
        public static CMessenger CONTACTS_LOADED = new CMessenger { Name = "CONTACTS_LOADED" };

        /// <summary>
        ///     Message envoyé pour effetuer une action sur les contacts
        /// </summary>
        public static CMessenger<CContactAction> CONTACT_ACTION = new CMessenger<CContactAction> { Name = "CONTACT_ACTION" };

        /// <summary>
        ///     Message envoyé indiquant le tri à faire sur la liste des contacts
        /// </summary>
        public static CMessenger<List<ESortContact>> CONTACTS_SORT_DISPLAY = new CMessenger<List<ESortContact>> { Name = "CONTACTS_SORT_DISPLAY" };

        /// <summary>
        ///     Message envoyé indiquant un résultat de recherche pour affichage
        ///     Commandé soit par scan du champ de recherche soit au démarrage par scan du repertoire account
        /// </summary>
        public static CMessenger<CSearchResultExt> SEARCH_RESULTS = new CMessenger<CSearchResultExt> { Name = "SEARCH_RESULTS" };

        /// <summary>
        ///     Message envoyé indiquant un résultat de la recherche pour le ContactManager
        /// </summary>
        public static CMessenger<ObservableCollection<CContactExt>> SEARCH_DISPLAY = new CMessenger<ObservableCollection<CContactExt>> { Name = "SEARCH_DISPLAY" };

        /// <summary>
        ///     Message envoyé indiquant une recherche en cours
        /// </summary>
        public static CMessenger<string> SEARCHING = new CMessenger<string> { Name = "SEARCHING" };


        /// <summary>
        ///     Message envoyé pour indiquer que le thème de l'application a changé
        /// </summary>
        public static CMessenger<string> THEME_CHANGED = new CMessenger<string> { Name = "THEME_CHANGED" };

        /// <summary>
        ///     Message envoyé pour indiquer que le type de device a changé (ordinateur, tablette, telephone)
        /// </summary>
        public static CMessenger<EComputerDeviceType> COMPUTERDEVICE_CHANGED = new CMessenger<EComputerDeviceType> { Name = "COMPUTERDEVICE_CHANGED" };

        /// <summary>
        ///     Message envoyé pour indiquer qu'un parametre a changé
        /// </summary>
        public static CMessenger<CMiniParameter> PREFERENCECHANGED = new CMessenger<CMiniParameter> { Name = "PREFERENCECHANGED" };

        /// <summary>
        ///     Message envoyé pour indiquer que la langue a changé
        /// </summary>
        public static CMessenger LANGUAGECHANGED = new CMessenger { Name = "LANGUAGECHANGED" };

        /// <summary>
        ///     Message envoyé pour notifier le changment d'un temps d'inactivité notification logout ou inactivity
        /// </summary>
        public static CMessenger<bool> INACTIVITY_TIME_UPDATED = new CMessenger<bool> { Name = "INACTIVITY_TIME_UPDATED" };

        /// <summary>
        ///     Message envoyé pour déclencher un appel
        /// </summary>
        public static CMessenger<string> CALLACTION_MAKECALL = new CMessenger<string> { Name = "CALLACTION_MAKECALL" };

        /// <summary>
        ///     Message envoyé pour déclencher un transfert
        /// </summary>
        public static CMessenger<string> CALLACTION_TRANSFER = new CMessenger<string> { Name = "CALLACTION_TRANSFER" };


        /// <summary>
        ///     Message envoyé pour remonter une répétition de message, ce n'est pas normal du tout
        /// </summary>
        public static CMessenger<CDebugInfos> DEBUG_INFOS = new CMessenger<CDebugInfos> { Name = "DEBUG_INFOS" };

        /// <summary>
        ///     Message envoyé quand on rajoute des applicationCID
        /// </summary>
        public static CMessenger MYTABS_CHANGED = new CMessenger { Name = "MYTABS_CHANGED" };

        /// <summary>
        ///     Message envoyé quand la page documents a besoin d'etre rechargée lors de l'ouverture d'un document
        /// </summary>
        public static CMessenger<CDocumentExt> DOCUMENT_CHANGED = new CMessenger<CDocumentExt> { Name = "DOCUMENT_CHANGED" };

        /// <summary>
        ///     Message envoyé quand l'autostart du service, échoue par manque de droit
        /// </summary>
        public static CMessenger<string> SERVICE_ACTIVITY = new CMessenger<string> { Name = "SERVICE_ACTIVITY" };

        /// <summary>
        ///     Message envoyé pourcréer une activité notification d'appel entrant avec la conversation en paramètre
        /// </summary>
        public static CMessenger<IConversation> START_INCOMING_ACTIVITY = new CMessenger<IConversation> { Name = "START_INCOMING_ACTIVITY" };

        /// <summary>
        ///     Message envoyé pour mettre l'activité en premier plan
        /// </summary>
        public static CMessenger SHOW_INCOMING_ACTIVITY = new CMessenger { Name = "SHOW_INCOMING_ACTIVITY" };

        /// <summary>
        ///     Message envoyé pour notifier le changement d'addresse IP
        /// </summary>
        public static CMessenger<IPAddress> CONNECTION_IPCHANGED = new CMessenger<IPAddress> { Name = "CONNECTION_IPCHANGED" };

        /// <summary>
        ///     Message envoyé pour envois du son d'envois de message
        /// </summary>
        public static CMessenger<string> SEND_SOUND_FILE = new CMessenger<string> { Name = "SEND_SOUND_FILE" };

        /// <summary>
        ///     Message envoyé pour envoyer l'image d'un contact
        /// </summary>
        public static CMessenger<CContactPictureExt> SEND_CContactPictureExt = new CMessenger<CContactPictureExt> { Name = "SEND_CContactPictureExt" };

        /// <summary>
        ///     Message envoyé pour réévaluer si le contact peut être enregistré
        /// </summary>
        public static CMessenger RAISE_CANSAVECONTACT = new CMessenger { Name = "RAISE_CANSAVECONTACT" };

        /// <summary>
        ///     Message envoyé pour recevoir les évènements indirects sur les appels 
        /// </summary>
        public static CMessenger<CGenericConnection> RELATIONCALL_SEARCHONCALLINDIRECTCALL = new CMessenger<CGenericConnection> { Name = "RELATIONCALL_SEARCHONCALLINDIRECTCALL" };
        /// <summary>
        ///     Message envoyé pour recevoir les évènements indirects sur les appels en Call Queue 
        /// </summary>
        public static CMessenger<CGenericQueueConnection> RELATIONCALL_SEARCHONCALLINCALLQUEUE = new CMessenger<CGenericQueueConnection> { Name = "RELATIONCALL_SEARCHONCALLINCALLQUEUE" };

        #region Visual for mobil
        /// <summary>
        ///     Message envoyé pour indiquer que les enfants du TabControl ont changé
        /// </summary>
        public static CMessenger TABCONTROL_CHILDREN_CHANGED = new CMessenger { Name = "TABCONTROL_CHILDREN_CHANGED" };
        /// <summary>
        ///     Message envoyé pour enregistrer un nouveau Filter d'inclusion
        /// </summary>
        public static CMessenger SET_INCLUSIVE_FILTER_RULE = new CMessenger { Name = "SET_INCLUSIVE_FILTER_RULE" };
        /// <summary>
        ///     Message envoyé pour enregistrer un nouveau Filter d'exclusion
        /// </summary>
        public static CMessenger SET_EXCLUSIVE_FILTER_RULE = new CMessenger { Name = "SET_EXCLUSIVE_FILTER_RULE" };
        /// <summary>
        ///     Message envoyé pour Prevenir la page rules que le filtre est déjà crée
        /// </summary>
        public static CMessenger RULE_FILTERALREADYEXIST = new CMessenger { Name = "RULE_FILTERALREADYEXIST" };
        /// <summary>
        ///     Message envoyé pour Enregistrer un nouvel Tope user
        /// </summary>
        public static CMessenger<string> SET_TOP_USER_RULE = new CMessenger<string> { Name = "SET_TOP_USER_RULE" };
        /// <summary>
        ///     Message envoyé pour notifier le changement de profile
        /// </summary>
        public static CMessenger<CProfile> CHANGE_PROFILE = new CMessenger<CProfile> { Name = "CHANGE_PROFILE" };
        /// <summary>
        ///     Message envoyé pour le status de la connection avec le Akio client
        /// </summary>
        public static CMessenger<CResult> AKIOCLIENT_STATUS = new CMessenger<CResult> { Name = "AKIOCLIENT_STATUS" };
        /// <summary>
        ///     Message envoyé pour toutes les actions dans le Akio
        /// </summary>
        public static CMessenger<AkioState[]> AKIOCLIENT_STATES = new CMessenger<AkioState[]> { Name = "AKIOCLIENT_STATES" };
        /// <summary>
        ///     Message envoyé pour toutes les actions dans le Akio
        /// </summary>
        public static CMessenger<AkioState> AKIOCLIENT_STATE = new CMessenger<AkioState> { Name = "AKIOCLIENT_STATE" };
        #endregion

        #region Prattle

        /// <summary>
        ///     Message envoyé pour notifier la récéption d'un document
        /// </summary>
        public static CMessenger<CDocument> CHAT_DOCUMENT_RECEIVE = new CMessenger<CDocument> { Name = "CHAT_DOCUMENT_RECEIVE" };


        /// <summary>
        ///     Message envoyé pour notifier la récéption d'une notification
        /// </summary>
        public static CMessenger<CNotification> CHAT_NOTIFICATION_RECEIVE = new CMessenger<CNotification> { Name = "CHAT_NOTIFICATION_RECEIVE" };


        /// <summary>
        ///     Message envoyé pour notifier l'ajout d'un document
        /// </summary>
        public static CMessenger<CNotification> DOCUMENT_ADD_NOTIFICATION = new CMessenger<CNotification> { Name = "DOCUMENT_ADD_NOTIFICATION" };


        /// <summary>
        ///     Message envoyé pour notifier la lecture d'un document
        /// </summary>
        public static CMessenger<string> DOCUMENT_READ_NOTIFICATION = new CMessenger<string> { Name = "DOCUMENT_READ_NOTIFICATION" };


        /// <summary>
        ///     Message envoyé pour notifier la suppression d'un document
        /// </summary>
        public static CMessenger<CNotification> DOCUMENT_REMOVE_NOTIFICATION = new CMessenger<CNotification> { Name = "DOCUMENT_REMOVE_NOTIFICATION" };

        /// <summary>
        ///     Message sur l'évennement de déconnection de Prattle
        /// </summary>
        public static CMessenger<EPrattleConnectionState> SIGNALR_STATE = new CMessenger<EPrattleConnectionState> { Name = "SIGNALR_STATE" };

        /// <summary>
        ///     Message indiquant la fin de chargement des anciens prattles
        /// </summary>
        public static CMessenger<bool> PRATTLE_INITIALIZED = new CMessenger<bool> { Name = "PRATTLE_INITIALIZED" };

        /// <summary>
        ///     Message envoyé pour notifier qu'un groupe a été mis à jour
        /// </summary>
        public static CMessenger<CContact> GROUP_UPDATED = new CMessenger<CContact> { Name = "GROUP_UPDATED" };


        /// <summary>
        ///     Message envoyé pour notifier qu'il vaut ouvrir le panel remote
        /// </summary>
        public static CMessenger<string> SENDREMOTEURL = new CMessenger<string> { Name = "SENDREMOTEURL" };

        /// <summary>
        ///     Message envoyé pour notifier qu'il vaut fermer le panel remote
        /// </summary>
        public static CMessenger REMOTE_CLOSE = new CMessenger { Name = "REMOTE_CLOSE" };

        /// <summary>
        ///     Message envoyé pour notifier qu'un Document a été mise à jour
        /// </summary>
        public static CMessenger<CDocument> DOCUMENT_UPDATED = new CMessenger<CDocument> { Name = "DOCUMENT_UPDATED" };

        /// <summary>
        ///     Message envoyé pour notifier que les participants de la conférence ont changés
        /// </summary>
        public static CMessenger<string> CONFERENCE_DEVICES_UPDATED = new CMessenger<string> { Name = "CONFERENCE_DEVICES_UPDATED" };

        /// <summary>
        ///     Message envoyé pour notifier qu'une conférence va démarrer
        /// </summary>
        public static CMessenger<CContact> CONFERENCE_STARTED = new CMessenger<CContact> { Name = "CONFERENCE_STARTED" };

        /// <summary>
        ///     Message envoyé pour notifier qu'une conférence vient de s'arrêter
        /// </summary>
        public static CMessenger<CContact> CONFERENCE_ENDED = new CMessenger<CContact> { Name = "CONFERENCE_ENDED" };

        /// <summary>
        ///     Message envoyé pour notifier qu'une personne écrit
        /// </summary>
        public static CMessenger<CPrattleWriter> CHAT_WRITING = new CMessenger<CPrattleWriter> { Name = "CHAT_WRITING" };

        #endregion

        /// <summary>
        ///     Message envoyé lorsque l'on sélectionne une liste dans le contactmanager
        /// </summary>
        public static CMessenger<ITwsDisplay> CONTACTSMANAGER_LISTSELECTED = new CMessenger<ITwsDisplay> { Name = "CONTACTSMANAGER_LISTSELECTED" };

        /// <summary>
        ///     Message envoyé pour créer une nouvelle liste
        /// </summary>
        public static CMessenger NEW_CONTACTSLIST = new CMessenger { Name = "NEW_CONTACTSLIST" };

        /// <summary>
        ///     Message envoyé pour dire de réafficher sur le dernier sous-panel
        /// </summary>
        public static CMessenger DISPLAY_LAST_SETTINGPAGE = new CMessenger { Name = "DISPLAY_LAST_SETTINGPAGE" };

        /// <summary>
        ///     Message envoyé pour créer un nouveau contact
        /// </summary>
        public static CMessenger NEW_CONTACT = new CMessenger { Name = "NEW_CONTACT" };

        /// <summary>
        ///     Message envoyé lorsque la sélection change dans le contactmanager
        /// </summary>
        public static CMessenger CONTACTSMANAGER_SELECTIONCHANGED = new CMessenger { Name = "CONTACTSMANAGER_SELECTIONCHANGED" };

        /// <summary>
        ///     Message envoyé lorsqu'un contact est sélectionné dans le contactmanager
        /// </summary>
        public static CMessenger CONTACTSMANAGER_CONTACTSELECTED = new CMessenger { Name = "CONTACTSMANAGER_CONTACTSELECTED" };

        /// <summary>
        ///     Message envoyé lorsqu'un contact est sélectionné dans la vue du contactmanager
        /// </summary>
        public static CMessenger<CContactExt> CONTACTSMANAGER_VIEWCONTACTSELECTED = new CMessenger<CContactExt> { Name = "CONTACTSMANAGER_VIEWCONTACTSELECTED" };

        /// <summary>
        ///     Message envoyé lorsque les contacts sont chargés dans le contactmanager
        /// </summary>
        public static CMessenger CONTACTSMANAGER_CONTACTSLOADED = new CMessenger { Name = "CONTACTSMANAGER_CONTACTSLOADED" };

        /// <summary>
        ///     Message envoyé pour afficher les notes du contact
        /// </summary>
        public static CMessenger<CContactExt> OPEN_CONTACT_IN_NOTES_PAGE = new CMessenger<CContactExt> { Name = "OPEN_CONTACT_IN_NOTES_PAGE" };

        /// <summary>
        ///     Message envoyé pour indiquer la largeur des éléments du contactmanager
        /// </summary>
        public static CMessenger<double> CONTACTSMANAGER_ITEMWIDTH = new CMessenger<double> { Name = "CONTACTSMANAGER_ITEMWIDTH" };

        /// <summary>
        ///     Message envoyé pour changer l'affichage du contactmanager
        /// </summary>
        public static CMessenger<double> CONTACTSMANAGER_CHANGEUI = new CMessenger<double> { Name = "CONTACTSMANAGER_CHANGEUI" };

        /// <summary>
        ///     Message envoyé pour afficher la liste des appels entrants
        /// </summary>
        public static CMessenger<int> SHOW_RELATIONSCALLS_LIST_INCOMING = new CMessenger<int> { Name = "SHOW_RELATIONSCALLS_LIST_INCOMING" };

        /// <summary>
        ///     Message envoyé pour afficher la liste des appels sortants
        /// </summary>
        public static CMessenger<int> SHOW_RELATIONSCALLS_LIST_OUTGOING = new CMessenger<int> { Name = "SHOW_RELATIONSCALLS_LIST_OUTGOING" };

        /// <summary>
        ///     Message envoyé pour afficher la liste des appels en glisser-déposer
        /// </summary>
        public static CMessenger<int> SHOW_RELATIONSCALLS_LIST_DRAGANDROP = new CMessenger<int> { Name = "SHOW_RELATIONSCALLS_LIST_DRAGANDROP" };

        /// <summary>
        ///     Message envoyé pour rafraichir le calllog
        /// </summary>
        public static CMessenger<bool> REFRESH_CALLLOG = new CMessenger<bool> { Name = "REFRESH_CALLLOG" };

        /// <summary>
        ///     Message envoyé pour ajouter un contactsliste dans le gestionnaire
        /// </summary>
        public static CMessenger<CContactsListExt> ADD_CONTACTS_LIST = new CMessenger<CContactsListExt> { Name = "ADD_CONTACTS_LIST" };

        /// <summary>
        ///     Message envoyé pour enlever un contactsliste dans le gestionnaire
        /// </summary>
        public static CMessenger<CContactsListExt> REMOVE_CONTACTS_LIST = new CMessenger<CContactsListExt> { Name = "REMOVE_CONTACTS_LIST" };

        /// <summary>
        ///     Message envoyé pour indiquer le contactsliste à éditer
        /// </summary>
        public static CMessenger<CContactsListExt> CONTACTSMANAGER_EDITLIST = new CMessenger<CContactsListExt> { Name = "CONTACTSMANAGER_EDITLIST" };

        /// <summary>
        ///     Message envoyé pour créer un nouveau contact dans la base de données
        /// </summary>
        public static CMessenger<CContactExt> CONTACTSMANAGER_CREATECONTACT = new CMessenger<CContactExt> { Name = "CONTACTSMANAGER_CREATECONTACT" };

        /// <summary>
        ///     Message envoyé pour sortir du mode édition
        /// </summary>
        public static CMessenger CONTACTSMANAGER_ENDEDITLIST = new CMessenger { Name = "CONTACTSMANAGER_ENDEDITLIST" };


        /// <summary>
        ///     Message envoyé pour charger les contactsliste qui sont dans la base
        /// </summary>
        public static CMessenger CONTACTSLISTS_LOAD = new CMessenger { Name = "CONTACTSLISTS_LOAD" };

        #region ExtenalEvent

        /// <summary>
        ///     Message envoyé pour transmette un message Trace des SSO
        /// </summary>
        public static CMessenger<string> EVENT_TRACE = new CMessenger<string> { Name = "EVENT_TRACE" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement générique
        /// </summary>
        public static CMessenger<CServerEvent> GENERICEVENT_SERVER = new CMessenger<CServerEvent> { Name = "GENERICEVENT_SERVER" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement d'appel
        /// </summary>
        public static CMessenger<CGenericCCo[]> GENERICEVENT_CALL = new CMessenger<CGenericCCo[]>() { Name = "GENERICEVENT_CALL" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement de la queue d'appel
        /// </summary>
        public static CMessenger<CGenericQueuedCCo> GENERICEVENT_CALLQUEUE = new CMessenger<CGenericQueuedCCo>() { Name = "GENERICEVENT_CALLQUEUE" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement de supervision
        /// </summary>
        public static CMessenger<CGenericConnectionSupervision> GENERICEVENT_SUPERVISION = new CMessenger<CGenericConnectionSupervision>() { Name = "GENERICEVENT_SUPERVISION" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement de presence
        /// </summary>
        public static CMessenger<CGenericPresence> GENERICEVENT_PRESENCE = new CMessenger<CGenericPresence>() { Name = "GENERICEVENT_PRESENCE" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement de notification
        /// </summary>
        public static CMessenger<CNotification> GENERICEVENT_NOTIFICATION = new CMessenger<CNotification>() { Name = "GENERICEVENT_NOTIFICATION" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement d'adresse ip
        /// </summary>
        public static CMessenger<CGenericMessageEvent> GENERICEVENT_ADDRESS_IP = new CMessenger<CGenericMessageEvent>() { Name = "GENERICEVENT_ADDRESS_IP" };

        /// <summary>
        ///     Message envoyé pour transmette un message d'évènement d'activation de regle
        /// </summary>
        public static CMessenger<CGenericRuleEvent> GENERICEVENT_RULEACTIVATIONEVENT = new CMessenger<CGenericRuleEvent>() { Name = "GENERICEVENT_RULEACTIVATIONEVENT" };

		/// <summary>
        ///     Message envoyé pour déclencher un synchro de l'UI Mobile
        /// </summary>
        public static CMessenger<CSyncMyUIMessage> SYNC_MY_UI_EVENT = new CMessenger<CSyncMyUIMessage>() { Name = "SYNC_MY_UI_EVENT" };


        #endregion

        #region MobilePrattle

        /// <summary>
        ///     Message envoyé pour notifier un changement de page
        /// </summary>
        public static CMessenger<Type> MOBILE_CHANGE_PAGE = new CMessenger<Type> { Name = "MOBILE_CHANGE_PAGE" };

        /// <summary>
        ///     Message envoyé pour notifier un changement de page en utilisant les enum
        /// </summary>
        public static CMessenger<EMobilePageType> MOBILE_CHANGE_PAGE_BY_ENUM = new CMessenger<EMobilePageType> { Name = "MOBILE_CHANGE_PAGE_NEW" };


        /// <summary>
        ///     Message envoyé pour notifier un changement de page dans le popup
        /// </summary>
        public static CMessenger<Type> MOBILE_CHANGE_POPUP_BYTYPE = new CMessenger<Type> { Name = "MOBILE_CHANGE_POPUP_BYTYPE" };

        /// <summary>
        ///     Message envoyé pour notifier le click sur le backbutton
        /// </summary>
        public static CMessenger MOBILE_BACK_PRESSED = new CMessenger { Name = "MOBILE_BACK_PRESSED" };

        /// <summary>
        ///     Message envoyé pour notifier le click sur le backbutton
        /// </summary>
        public static CMessenger<bool?> MOBILE_BACK_PRESSED_POPUP = new CMessenger<bool?> { Name = "MOBILE_BACK_PRESSED_POPUP" };

        /// <summary>
        ///     Message envoyé pour notifier la connection au serveur
        /// </summary>
        public static CMessenger<bool> CONNECTION_CNAHGED = new CMessenger<bool> { Name = "CONNECTION_CNAHGED" };

        /// <summary>
        ///     Message envoyé pour notifier la changement du CalLogType
        /// </summary>
        public static CMessenger<EActionType> CALLLOGTYPE_CHANGED = new CMessenger<EActionType> { Name = "CALLLOGTYPE_CHANGED" };

        /// <summary>
        ///     Message envoyé pour notifier la changement du DocumentType
        /// </summary>
        public static CMessenger<EActionType> DISPLAY_DOCUMENTS_TYPE_CHANGED = new CMessenger<EActionType> { Name = "DISPLAY_DOCUMENTS_TYPE_CHANGED" };

        /// <summary>
        ///     Message envoyé pour notifier la changement de la présence
        /// </summary>
        public static CMessenger<CMenuItem> PRESENCE_MOBILE_CHANGED = new CMessenger<CMenuItem> { Name = "PRESENCE_MOBILE_CHANGED" };

        /// <summary>
        ///     Message envoyé pour changer le message de Chargement pendant la connection.
        /// </summary>
        public static CMessenger<string> MESSAGE_LOADING_CONNECTION = new CMessenger<string> { Name = "MESSAGE_LOANDING_CONNECTION" };

        /// <summary>
        ///     Message envoyé pour notifier la changement du Trie
        /// </summary>
        public static CMessenger<List<ESortContact>> MOBILE_TRI_CONTACT = new CMessenger<List<ESortContact>> { Name = "MOBILE_TRI_CONTACT" };

        /// <summary>
        ///     Message envoyé pour redirect dans la page d'appel.
        /// </summary>
        public static CMessenger MOBILE_PAGE_INCOMINGCALL = new CMessenger { Name = "MOBILE_PAGE_APPEL" };

        /// <summary>
        ///     Message envoyé pour revenir sur la page des chat after conversation.
        /// </summary>
        public static CMessenger MOBILE_FINISH_CONVERSATION = new CMessenger { Name = "MOBILE_FINISH_CONVERSATION" };

        /// <summary>
        ///     Message envoyé pour redirect dans la page d'appel.
        /// </summary>
        public static CMessenger MOBILE_PAGE_ACTIVE_CALL = new CMessenger { Name = "MOBILE_PAGE_ACTIVE_CALL" };

        /// <summary>
        ///     Message envoyé pour revenir à la page racine
        /// </summary>
        public static CMessenger MOBILE_POP_TO_ROOT = new CMessenger { Name = "MOBILE_POP_TO_ROOT" };

        /// <summary>
        ///     Message envoyé pour refraichir la page des appels
        /// </summary>
        public static CMessenger CALL_DETAIL_PAGE = new CMessenger { Name = "CALL_DETAIL_PAGE" };

        /// <summary>
        ///     Message envoyé pour aller dans la page des notes avec la note selectionnée
        /// </summary>
        public static CMessenger SELECTED_NOTE_WRITE = new CMessenger { Name = "SELECTED_NOTE_WRITE" };

        /// <summary>
        ///     Message envoyé pour aller dans la page des notes avec la note selectionnée
        /// </summary>
        public static CMessenger PAGE_EVENT_WRITE = new CMessenger { Name = "PAGE_EVENT_WRITE" };

        /// <summary>
        ///     Message envoyé pour aller la page detail d'un profile dans la page rule
        /// </summary>
        public static CMessenger<CProfileExt> PAGE_DETAIL_PROFILE = new CMessenger<CProfileExt> { Name = "PAGE_DETAIL_PROFILE" };

        /// <summary>
        ///     Message envoyé pour notifier les condition pour un état de rule donné
        /// </summary>
        public static CMessenger<CRulesExt> ACTIVE_STATE_RULE = new CMessenger<CRulesExt> { Name = "ACTIVE_STATE_RULE" };

        /// <summary>
        ///     Message envoyé pour quitter l'application
        /// </summary>
        public static CMessenger QUIT_APPLICATION = new CMessenger { Name = "QUIT_APPLICATION" };

        /// <summary>
        ///     Message envoyé pour s'afficher une popup d'erreur
        /// </summary>
        public static CMessenger<string> ERROR_MESSAGE_MOBILE = new CMessenger<string> { Name = "ERROR_MESSAGE_MOBILE" };

        /// <summary>
        ///     Message envoyé pour lancer l'appel depuis la page de detail
        /// </summary>
        public static CMessenger CALL_BY_PAGE_DETAIL_CONTACT = new CMessenger { Name = "CALL_BY_PAGE_DETAIL_CONTACT" };

        /// <summary>
        ///     Message envoyé pour retenter automatiquenement la connection avec akio après expiration du token
        /// </summary>
        public static CMessenger AUTOMATICAL_CONNECTION = new CMessenger { Name = "AUTOMATICAL_CONNECTION" };

        /// <summary>
        ///     Message envoyé pour Donner l'ordre d'aller sur la bonne page
        /// </summary>
        public static CMessenger APPLICATIONS_CHANGE_PAGE = new CMessenger { Name = "APPLICATIONS_CHANGE_PAGE" };

        /// <summary>
        ///     Message envoyé pour appeler l'init java de la lists des devices
        /// </summary>
        public static CMessenger<ArrayList> MOBILE_AUDIO_DEVICES = new CMessenger<ArrayList> { Name = "MOBILE_AUDIO_DEVICES" };

        /// <summary>
        ///     Message envoyé pour changer le device audio dans java, dans le cas ou on change
        /// </summary>
        public static CMessenger MOBILE_CURRENTAUDIODEVICE_SMARTPHONE = new CMessenger { Name = "MOBILE_CURRENTAUDIODEVICE_SMARTPHONE" };

        /// <summary>
        ///     Message envoyé pour changer le device audio dans java, dans le cas ou on change
        /// </summary>
        public static CMessenger MOBILE_CURRENTAUDIODEVICE_WIREDHEADSET = new CMessenger { Name = "MOBILE_CURRENTAUDIODEVICE_WIREDHEADSET" };

        /// <summary>
        ///     Message envoyé pour changer le device audio dans java, dans le cas ou on change
        /// </summary>
        public static CMessenger MOBILE_CURRENTAUDIODEVICE_SPEAKERPHONE = new CMessenger { Name = "MOBILE_CURRENTAUDIODEVICE_SPEAKERPHONE" };

        /// <summary>
        ///     Message envoyé pour changer le device audio dans java, dans le cas ou on change
        /// </summary>
        public static CMessenger MOBILE_CURRENTAUDIODEVICE_BLUETOOTH = new CMessenger { Name = "MOBILE_CURRENTAUDIODEVICE_BLUETOOTH" };

        /// <summary>
        ///     Message envoyé pour verifier si on a accédé à l'optimisation de batterie
        /// </summary>
        public static CMessenger MOBILE_CHECK_BATTERY_OPTIMISATIONS = new CMessenger { Name = "MOBILE_CHECK_BATTERY_OPTIMISATIONS" };

        /// <summary>
        ///     Message envoyé pour désactiver l'optimisation de batterie
        /// </summary>
        public static CMessenger MOBILE_DISABLE_BATTERY_OPTIMISATIONS = new CMessenger { Name = "MOBILE_DISABLE_BATTERY_OPTIMISATIONS" };

        /// <summary>
        ///     Message envoyé pour ouvrir le popup d'optimisation de batterie
        /// </summary>
        public static CMessenger MOBILE_OPEN_BATTERY_OPTIMISATIONS_POPUP = new CMessenger { Name = "MOBILE_OPEN_BATTERY_OPTIMISATIONS_POPUP" };

        /// <summary>
        ///     Message envoyé pour verifier les permissions d'exécution
        /// </summary>
        public static CMessenger MOBILE_CHECK_RUNTIMEPERMISSIONS = new CMessenger { Name = "MOBILE_CHECK_RUNTIMEPERMISSIONS" };

        /// <summary>
        /// Message envoyé pour démarrer l'activité de l'appel il doit recevoir le nom de l'appelant en paramètre au format fullname et guid concatené par un #
        /// </summary>
        public static CMessenger<string> MOBILE_START_NOTIFICATION_INCOMING_ACTIVITY = new CMessenger<string>() { Name = "MOBILE_START_NOTIFICATION_INCOMING_ACTIVITY" };

        /// <summary>
        /// Message envoyé pour réagir au click sur le bouton 'answer' de l'activitité de l'appel entrant il reçoi le numéro composé en 
        /// paramètre au format fullname et guid concatené par un #
        /// </summary>
        public static CMessenger<string> MOBILE_NOTIFICATION_BUTTON_CALL_ANSWER = new CMessenger<string>() { Name = "MOBILE_NOTIFICATION_BUTTON_CALL_ANSWER" };

        /// <summary>
        /// Message envoyé pour réagir au click sur le bouton 'hangup' de l'activitité de l'appel entrant
        /// </summary>
        public static CMessenger<string> MOBILE_NOTIFICATION_BUTTON_CALL_REJECT = new CMessenger<string>() { Name = "MOBILE_NOTIFICATION_BUTTON_CALL_REJECT" };

        /// <summary>
        /// Message envoyé pour démarrer une notification d'appel manqué
        /// </summary>
        public static CMessenger MOBILE_START_MISSED_CALL_NOTIFICATION = new CMessenger() { Name = "MOBILE_START_MISSED_CALL_NOTIFICATION" };

        /// <summary>
        /// Message envoyé pour démarrer une notification d'appel manqué
        /// </summary>
        public static CMessenger<string> MOBILE_MISSED_CALL_NOTIFICATION = new CMessenger<string>() { Name = "MOBILE_MISSED_CALL_NOTIFICATION" };

        /// <summary>
        /// Message envoyé pour afficher l'écran des journaux d'appel après le click sur une notification d'appel manqué
        /// </summary>
        public static CMessenger MOBILE_SHOW_CALL_LOG_BY_NOTIFICATION = new CMessenger() { Name = "MOBILE_SHOW_CALL_LOG_BY_NOTIFICATION" };

        /// <summary>
        /// Message envoyé pour le dispatcher de premier plan
        /// </summary>
        public static CMessenger MOBILE_FOREGROUND_DISPATCHER = new CMessenger() { Name = "MOBILE_FOREGROUND_DISPATCHER" };

        /// <summary>
        /// Message envoyé pour changer la valeur de l'action du micro au démarrage et à la prise d'appel
        /// </summary>
        public static CMessenger<bool> MOBILE_CHANGE_MICRO_STATE = new CMessenger<bool>() { Name = "MOBILE_CHANGE_MICRO_STATE" };

        /// <summary>
        /// Message envoyé pour activer le capteur de proximité
        /// </summary>
        public static CMessenger MOBILE_PROXIMITY_SENSOR_ON = new CMessenger() { Name = "MOBILE_PROXIMITY_SENSOR_ON" };

        /// <summary>
        /// Message envoyé pour désactiver le capteur de proximité
        /// </summary>
        public static CMessenger MOBILE_PROXIMITY_SENSOR_OFF = new CMessenger() { Name = "MOBILE_PROXIMITY_SENSOR_OFF" };

        /// <summary>
        /// Message envoyé lors de la réception d'un message chat dans une conv de bureau (pour le mobil)
        /// </summary>
        public static CMessenger<CNotification> NOTIFICATION_CHAT = new CMessenger<CNotification>() { Name = "NOTIFICATION_CHAT" };

        /// <summary>
        /// Message envoyé pour ouvrir un popup à partir d'une autre page
        /// </summary>
        public static CMessenger<object> OPEN_POPUP = new CMessenger<object>() { Name = "OPEN_POPUP" };


        /// <summary>
        /// Message envoyé pour indiquer que l'image a changé
        /// </summary>
        public static CMessenger<CPictureChanged> PICTURECHANGED = new CMessenger<CPictureChanged>() { Name = "PICTURECHANGED" };
        #endregion

        /// <summary>
        /// Message envoyé pour indiquer que la fiche individuelle doit s'ouvrir
        /// </summary>
        public static CMessenger<string> CONTACTS_OPEN_SINGLE_INFOCARD = new CMessenger<string>() { Name = "CONTACTS_OPEN_SINGLE_INFOCARD" };


        /// <summary>
        /// Message envoyé pour indiquer un glisser-déposer dans la barre latérale
        /// </summary>
        public static CMessenger<string> SIDEBAR_DRAG_N_DROP = new CMessenger<string>() { Name = "SIDEBAR_DRAG_N_DROP" };

        /// <summary>
        /// Message envoyé pour définir le téléphone par défaut d'un contact
        /// </summary>
        public static CMessenger<CContact> SET_DEFAULT_PHONE = new CMessenger<CContact>() { Name = "SET_DEFAULT_PHONE" };

        /// <summary>
        /// Message envoyé pour afficher les callQueue
        /// </summary>
        public static CMessenger<ObservableCollection<CPhoneQueueExt>> EXTERNALIZE_CALLQUEUES = new CMessenger<ObservableCollection<CPhoneQueueExt>>() { Name = "EXTERNALIZE_CALLQUEUES" };

        /// <summary>
        /// Message envoyé pour indiquer que la callqueue externalisé pass en actif
        /// </summary>
        public static CMessenger ACTIVE_EXTERNALIZE_CALLQUEUES = new CMessenger() { Name = "ACTIVE_EXTERNALIZE_CALLQUEUES" };

        /// <summary>
        /// Message envoyé pour inteserpter la callqueue
        /// </summary>
        public static CMessenger<string> ACTIONCALL_INTERCEPT_CALLQUEUE = new CMessenger<string>() { Name = "INTERCEPT_CALLQUEUE" };

        /// <summary>
        /// Message envoyé pour afficher la fenetre de bas de page
        /// </summary>
        public static CMessenger SHOW_HIDDEN_CALLER = new CMessenger() { Name = "SHOW_HIDDEN_CALLER" };

        /// <summary>
        /// Message envoyé pour aherdes effets de bord dans la calller en attendant la fin de D&D
        /// </summary>
        public static CMessenger HIDE_CALLER = new CMessenger() { Name = "HIDE_CALLER" };

        /// <summary>
        /// Message envoyé pour indiquer si la souris est dans le popup
        /// </summary>
        public static CMessenger<bool> MOUSE_IS_IN_POPUP = new CMessenger<bool>() { Name = "MOUSE_IS_IN_POPUP" };

        /// <summary>
        /// Message envoyé pour indiquer que la caller doit se redimensionner pour deneigement principal
        /// </summary>
        public static CMessenger CALLER_RESIZE = new CMessenger() { Name = "CALLER_RESIZE" };

        /// <summary>
        /// Message envoyé pour indiquer que les écrans ont changé
        /// </summary>
        public static CMessenger WINDOWS_SCREENS_CHANGED = new CMessenger() { Name = "WINDOWS_SCREENS_CHANGED" };

        /// <summary>
        /// Message envoyé pour indiquer une action sur une befee casque
        /// </summary>
        public static CMessenger<CHeadsetEvent> HEADSET_EVENT = new CMessenger<CHeadsetEvent>() { Name = "HEADSET_EVENT" };

        /// <summary>
        /// Message envoyé pour envoyé les états du softphone
        /// </summary>
        public static CMessenger<CResult> SOFTPHONE_STATES = new CMessenger<CResult>() { Name = "SOFTPHONE_STATES" };

        /// <summary>
        /// Message envoyé pour initialiser le softphone depusi une fenetre
        /// </summary>
        public static CMessenger INIT_SOFTPHONE = new CMessenger() { Name = "INIT_SOFTPHONE" };

        /// <summary>
        /// Message envoyé pour muter le softphone depusi une fenetre
        /// </summary>
        public static CMessenger<string> SOFTPHONE_MUTED_EVENT = new CMessenger<string>() { Name = "SOFTPHONE_MUTED_EVENT" };

        /// <summary>
        /// Message envoyé pour démuter le softphone depusi une fenetre
        /// </summary>
        public static CMessenger<string> SOFTPHONE_UNMUTED_EVENT = new CMessenger<string>() { Name = "SOFTPHONE_UNMUTED_EVENT" };

        /// <summary>
        /// Message envoyé pour envoyé un message au softphone
        /// </summary>
        public static CMessenger<string> SOFTPHONE_PLAINMESSAGE = new CMessenger<string>() { Name = "SOFTPHONE_PLAINMESSAGE" };
    }
}
