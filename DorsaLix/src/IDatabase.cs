using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Driver.Linq;
using RaldaNo;
using System.Collections.Concurrent;
using DorsaLix.DorsaLix.Models.Stats;
using System.IO;

namespace DorsaLix
{
    public interface IDatabase
    {
        void Initialize();

        void Initialize(string databaseConnectionString);

        CQueriesContacts QueriesContacts { get; }
        CQueriesUsers QueriesUsers { get; }

        CQueriesDocuments QueriesDocuments { get; }

        /// <summary>
        /// Values for optional parameters such as limit and mobileNumbersForSMS are compiled into
        /// each caller, so changing a default here needs callers to be rebuilt.
        /// </summary>
        IQueryable<T> Queryable<T>() where T : class;

        /// <summary>
        /// Save un élément dans la base.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        CResult<T> Save<T>(T data) where T : class;

        /// <summary>
        /// Effectue un update sur un objet. 
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        CResult Update<T>(string guid, string propertyName, string value) where T : class;

        /// <summary>
        /// Update avec une liste de guid
        /// </summary>
        /// <param name="guids"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        CResult Update<T>(string[] guids, string propertyName, string value) where T : class;

        /// <summary>
        /// Supprime un élément de la base.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        CResult Delete<T>(T item) where T : class;
        /// <summary>
        /// Supprime un élément de la base en utilisant son GUID.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        CResult Delete<T>(string guid) where T : class;
        /// <summary>
        /// Supprime les élément correspondant aux guids.
        /// </summary>
        /// <param name="guids"></param>
        /// <returns></returns>
        CResult Delete<T>(ICollection<string> guids, int limit = 10000) where T : class;

        /// <summary>
        /// Supprime les élément correspondant à une propriété = value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        CResult Delete<T>(string propertyName, object value) where T : class;
        /// <summary>
        /// Supprime les élément correspondant à une propriété in values
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        CResult Delete<T>(string propertyName, string[] values, int limit = 10000) where T : class;
        /// <summary>
        /// Supprime les élément correspondant à une propriété op value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        CResult Delete<T>(string propertyName, string op, object value) where T : class;
        /// <summary>
        /// Supprime tous les élement de la base données.
        /// </summary>
        /// <returns></returns>
        CResult RemoveAll<T>() where T : class;


        /// <summary>
        /// Takes a whole EDorsaLix rather than a type, so every collection in that database is
        /// affected, not one T.
        /// </summary>
        CResult DropDatabase(EDorsaLix databaseName);

        CResult SetContactsPriority(string guidDirectory, int newPriority);

        CResult SetContactsDirectoryGuid(string oldGuidDirectory, string newGuidDirectory);

        CResult SetEnableUsersByDomain(string guidDomain, bool enable);

        List<CDocument> GetDocumentsWithAcls(string[] acls, int pageNumber, int pagelength, string search);
        
        List<CDocument> GetPersonDocumentsWithAcls(string personGuid, string[] acls, int pageNumber, int pagelength,
            string search, string[] mobileNumbersForSMS = null);

        List<CDocument> GetPersonDocumentsByTypeWithAcls(string userGuidRequester, string userGuidRequested, string personGuid, string[] acls, int pageNumber,
            int pagelength,
            EActionType search, string[] mobileNumbersForSMS = null);

        List<CDocument> GetMyDocumentsWithAcls(string ownerGuid, string personGuid, string[] acls, int pageNumber, int pagelength, string search,
            bool querySMS = false);

        List<CDocument> GetMyDocumentsByTypeWithAcls(string ownerGuid, string personGuid, string[] acls, int pageNumber,
            int pagelength,
            EActionType search,
            bool querySMS = false);

        string GetCurrentConversationIdByPersonGuids(string[] personGuids);

        Task<CResult> SetAllContactsOffline();
        List<CCloudLog> GetCloudLogs(string guidContainer, int take, int skip);
        /// <summary>
        /// SaveFile reports success as a bool, while the AddFile and UploadFile overloads return a
        /// string.
        /// </summary>
        Task<bool> SaveFile(Stream fileStream, string fileName);
        Task<string> AddFile(string filename);
        Task<string> AddFile(Stream fileStream, string fileName);
        Task<string> UploadFile(string filename);
        CFile GetFile(string id);
        CResult RemoveFile(string id);
    }
}
