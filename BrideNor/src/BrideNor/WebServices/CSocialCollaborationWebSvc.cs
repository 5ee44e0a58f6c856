using System;
using DorsaLix;
using RaldaNo;
using System.Threading.Tasks;
using ZenvoTec.Interfaces.WebServices;

namespace BrideNor.WebServices
{
    /// <summary>
    /// The document and call methods return raw arrays or strings rather than CResult, so error
    /// reporting differs between members of this class.
    /// </summary>
    public class CSocialCollaborationWebSvc : CBaseWebSvc<ValnoVia.ISocialCollaborationWebSvc>, ISocialCollaboration
    {
        public CSocialCollaborationWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            // This service uses an .svc endpoint while the rules service uses .asmx; the same
            // template placeholders apply.
            remoteAddress = @"{0}://{1}:{2}/tws/ValnoVia/ValnoVia.svc";
            // Called after remoteAddress is set so the channel targets this service's path.
            SetRemoteAddress();
        }




        /// <summary>
        /// page and length are passed through unchecked; any bounds checking is left to the
        /// service.
        /// </summary>
        public async Task<CDocument[]> TWS_GetMyDocumentsByTypeWithAclsAsync(string userGuid, string personGuid, int page, int length, EActionType actionType) => await Task.Run(() => {
            return Channel.GetMyDocumentsByTypeWithAcls(userGuid, personGuid, page, length, actionType);
        });


        /// <summary>
        /// Obtenir la liste des documents d'une personne accessible de l'utilisateur externe, avec contrôle de la sécurité.
        /// </summary>
        /// <param name="userGuid">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="personGuid">Le guid du contact.</param>
        /// <param name="page">The page.</param>
        /// <param name="length">The length.</param>
        /// <param name="search">The search.</param>
        public async Task<CDocument[]> TWS_GetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int length, string search) => await Task.Run(() => {
            return Channel.GetPersonDocumentsWithAcls(userGuid, personGuid, page, length, search);
        });


        /// <summary>
        /// Obtenir la liste des documents d'une personne (type) accessible de l'utilisateur externe, avec contrôle de la sécurité.
        /// </summary>
        /// <param name="userGuid">Le GUID du token d'authentification utilisateur.</param>
        /// <param name="personGuid">Le guid du contact.</param>
        /// <param name="page">The page.</param>
        /// <param name="length">The length.</param>
        /// <param name="actionType">Le type d'action à filtrer pour les documents.</param>
        public async Task<CDocument[]> TWS_GetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int length, EActionType actionType) => await Task.Run(() => {
            return Channel.GetPersonDocumentsByTypeWithAcls(userGuid, personGuid, page, length, actionType);
        });


        /// <summary>
        /// Returns the document directly with no CResult, so a failed lookup can only be seen
        /// through what the service returns or throws.
        /// </summary>
        public async Task<CDocument> TWS_GetDocument(string userGuid, string documentGuid) => await Task.Run(() => {
            return Channel.TWS_GetDocument(userGuid, documentGuid);
        });

        /// <summary>
        /// The whole document object is sent; no user token is passed with it, so any access check
        /// has to rest on data carried inside the document.
        /// </summary>
        public async Task<CResult<CDocument>> TWS_SaveDocument(CDocument document) => await Task.Run(() => {
            return Channel.TWS_SaveDocument(document);
        });


        /// <summary>
        /// Load the documents of current user from contacts that are available to the external user, with acls check.
        /// </summary>
        /// <param name="userGuid">The GUID of the authentication user token.</param>
        /// <param name="personGuid">The contact GUID.</param>
        /// <param name="page">The page.</param>
        /// <param name="length">The length.</param>
        /// <param name="search">The search term.</param>
        public async Task<CDocument[]> TWS_GetMyPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int length, string search) => await Task.Run(() => {
            return Channel.GetMyPersonDocumentsWithAcls(userGuid, personGuid, page, length, search);
        });


        /// <summary>
        /// Retourne la liste des relations d'appels.
        /// </summary>
        public async Task<CResult<CRelationCall[]>> TWS_GetAllRelationsCallsAsync() => await Task.Run(() =>
        {
            return Channel.TWS_GetAllRelationsCalls();
        });

        /// <summary>
        /// The string inside the result is whatever the service returns for the saved relation.
        /// </summary>
        public async Task<CResult<string>> TWS_SaveRelationCallAsync(CRelationCall relationCall) => await Task.Run(() =>
        {
            return Channel.TWS_SaveRelationCall(relationCall);
        });


        /// <summary>
        /// Returns a bare string from the service instead of a CResult, so callers must read the
        /// service's own convention for success.
        /// </summary>
        public async Task<string> TWS_DeleteDocument(string userGuid, string documentGuid) => await Task.Run(() => {
            return Channel.TWS_DeleteDocument(userGuid, documentGuid);
        });

        /// <summary>
        /// Deletes the call log entries of the given type for the user; the returned array comes
        /// straight from the service.
        /// </summary>
        public async Task<string[]> TWS_DeleteCallLog(string userGuid, ECallLogType call) => await Task.Run(() => {
            return Channel.TWS_DeleteCallLog(userGuid, call);
        });


        /// <summary>
        /// Loads all the documents of a current user from all the contacs that are available to him, with acls check.
        /// </summary>
        /// <param name="userGuid">The GUID of the authentication user token.</param>
        /// <param name="personGuid">The contact GUID.</param>
        /// <param name="page">The page.</param>
        /// <param name="length">The length.</param>
        /// <param name="search">The search term.</param>
        public async Task<CDocument[]> TWS_GetMyDocumentsWithAclsAsync(string userGuid, string personGuid, int page, int length, string search) => await Task.Run(() => {
            return Channel.GetMyDocumentsWithAcls(userGuid, personGuid, page, length, search);
        });
    }
}
