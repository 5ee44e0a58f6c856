using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using DorsaLix.Artifacts;
using RaldaNo;
using TWS_Logger;

namespace DorsaLix
{
    /// <summary>
    /// IDatabase over MongoDB. Each class is stored in the collection named after it, in the
    /// database its CTargetDatabase attribute names (TWS_DB when it has none); files go to GridFS
    /// in the TWS_FILES database.
    /// </summary>
    public class CDatabaseMongo : IDatabase
    {
        private const string DefaultConnectionString = "mongodb://localhost:27017";

        private static readonly object _conventionsLock = new object();
        private static bool _conventionsRegistered;

        private MongoClient _client;
        private readonly CQueriesContacts _queriesContacts;
        private readonly CQueriesUsers _queriesUsers;
        private readonly CQueriesDocuments _queriesDocuments;

        public CDatabaseMongo()
        {
            _queriesContacts = new CQueriesContacts(this);
            _queriesUsers = new CQueriesUsers(this);
            _queriesDocuments = new CQueriesDocuments(this);
        }

        public CQueriesContacts QueriesContacts => _queriesContacts;
        public CQueriesUsers QueriesUsers => _queriesUsers;
        public CQueriesDocuments QueriesDocuments => _queriesDocuments;

        public void Initialize()
        {
            Initialize(null);
        }

        /// <summary>
        /// A null or empty connection string means the local server on the default port.
        /// </summary>
        public void Initialize(string databaseConnectionString)
        {
            registerConventions();
            _client = new MongoClient(string.IsNullOrWhiteSpace(databaseConnectionString) ? DefaultConnectionString : databaseConnectionString);
        }

        /// <summary>
        /// A model class with no id member keeps its Guid property as _id, filled by CGuidGenerator,
        /// as the queries ("_id" filters on Guid values) expect.
        /// </summary>
        private static void registerConventions()
        {
            lock (_conventionsLock)
            {
                if (_conventionsRegistered) return;
                var pack = new ConventionPack { new CGuidIdConvention() };
                ConventionRegistry.Register("DorsaLixGuidId", pack, t => t.Namespace != null && t.Namespace.StartsWith("DorsaLix"));
                _conventionsRegistered = true;
            }
        }

        private class CGuidIdConvention : ConventionBase, IPostProcessingConvention
        {
            public void PostProcess(BsonClassMap classMap)
            {
                if (classMap.IdMemberMap != null) return;
                PropertyInfo guid = classMap.ClassType.GetProperty("Guid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (guid == null || guid.PropertyType != typeof(string) || !guid.CanWrite) return;
                classMap.MapIdMember(guid).SetIdGenerator(new CGuidGenerator());
            }
        }

        public IMongoDatabase getDatabase(EDorsaLix databaseName)
        {
            return _client.GetDatabase(databaseName.ToString());
        }

        public IMongoDatabase getDatabase<T>()
        {
            var target = (CTargetDatabaseAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(CTargetDatabaseAttribute));
            return getDatabase(target != null ? target.Name : EDorsaLix.TWS_DB);
        }

        public IMongoCollection<T> getCollection<T>()
        {
            return getDatabase<T>().GetCollection<T>(typeof(T).Name);
        }

        private GridFSBucket getBucket()
        {
            return new GridFSBucket(getDatabase(EDorsaLix.TWS_FILES));
        }

        public IQueryable<T> Queryable<T>() where T : class
        {
            return getCollection<T>().AsQueryable();
        }

        /// <summary>
        /// The id of an item as stored, read through its class map; a missing id is generated first
        /// when the class has an id generator, and set on the item.
        /// </summary>
        private static BsonValue getId<T>(T item, IMongoCollection<T> collection)
        {
            var idMap = BsonClassMap.LookupClassMap(item.GetType()).IdMemberMap;
            if (idMap == null)
                throw new CTwsException("No id member for " + item.GetType().Name);

            object id = idMap.Getter(item);
            if (idMap.IdGenerator != null && idMap.IdGenerator.IsEmpty(id))
            {
                id = idMap.IdGenerator.GenerateId(collection, item);
                idMap.Setter(item, id);
            }

            var holder = new BsonDocument();
            using (var writer = new BsonDocumentWriter(holder))
            {
                writer.WriteStartDocument();
                writer.WriteName("_id");
                idMap.GetSerializer().Serialize(BsonSerializationContext.CreateRoot(writer), id);
                writer.WriteEndDocument();
            }
            return holder["_id"];
        }

        private static FilterDefinition<T> idFilter<T>(BsonValue id)
        {
            return new BsonDocument("_id", id);
        }

        /// <summary>
        /// Inserts or replaces the whole document with the item's id; WasNew tells an insert.
        /// </summary>
        public CResult<T> Save<T>(T data) where T : class
        {
            var result = new CResult<T>();
            try
            {
                var collection = getCollection<T>();
                var id = getId(data, collection);
                var replaced = collection.ReplaceOne(idFilter<T>(id), data, new ReplaceOptions { IsUpsert = true });
                result.WasNew = replaced.UpsertedId != null;
                result.AffectedDocuments = result.WasNew ? 1 : replaced.MatchedCount;
                result.Result = data;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                result.ErrorMessage = exc.Message;
            }
            return result;
        }

        public CResult Update<T>(string guid, string propertyName, string value) where T : class
        {
            return Update<T>(new[] { guid }, propertyName, value);
        }

        /// <summary>
        /// Sets one property on every listed document; unknown guids are skipped, and
        /// AffectedDocuments counts the documents changed.
        /// </summary>
        public CResult Update<T>(string[] guids, string propertyName, string value) where T : class
        {
            var result = new CResult();
            try
            {
                var updated = getCollection<T>().UpdateMany(Builders<T>.Filter.In("_id", guids), Builders<T>.Update.Set(propertyName, value));
                result.AffectedDocuments = updated.ModifiedCount;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                result.ErrorMessage = exc.Message;
            }
            return result;
        }

        public CResult Delete<T>(T item) where T : class
        {
            var result = new CResult();
            try
            {
                var collection = getCollection<T>();
                result.AffectedDocuments = collection.DeleteOne(idFilter<T>(getId(item, collection))).DeletedCount;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                result.ErrorMessage = exc.Message;
            }
            return result;
        }

        /// <summary>
        /// An unknown guid deletes nothing and is not an error: AffectedDocuments stays 0.
        /// </summary>
        public CResult Delete<T>(string guid) where T : class
        {
            return deleteMany(Builders<T>.Filter.Eq("_id", guid));
        }

        /// <summary>
        /// Deletes in batches of at most limit guids per request.
        /// </summary>
        public CResult Delete<T>(ICollection<string> guids, int limit = 10000) where T : class
        {
            return Delete<T>("_id", guids.ToArray(), limit);
        }

        public CResult Delete<T>(string propertyName, object value) where T : class
        {
            return deleteMany(Builders<T>.Filter.Eq(propertyName, value));
        }

        public CResult Delete<T>(string propertyName, string[] values, int limit = 10000) where T : class
        {
            var result = new CResult();
            int size = limit > 0 ? limit : values.Length;
            for (int start = 0; start < values.Length; start += size)
            {
                var batch = deleteMany(Builders<T>.Filter.In(propertyName, values.Skip(start).Take(size)));
                result.AffectedDocuments += batch.AffectedDocuments;
                if (!batch.Ok)
                {
                    result.ErrorMessage = batch.ErrorMessage;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// op is a comparison: =, !=, &lt;, &lt;=, &gt; or &gt;= (or $eq, $ne, $lt, $lte, $gt, $gte).
        /// </summary>
        public CResult Delete<T>(string propertyName, string op, object value) where T : class
        {
            FilterDefinition<T> filter;
            switch (op)
            {
                case "=": case "==": case "$eq": filter = Builders<T>.Filter.Eq(propertyName, value); break;
                case "!=": case "<>": case "$ne": filter = Builders<T>.Filter.Ne(propertyName, value); break;
                case "<": case "$lt": filter = Builders<T>.Filter.Lt(propertyName, value); break;
                case "<=": case "$lte": filter = Builders<T>.Filter.Lte(propertyName, value); break;
                case ">": case "$gt": filter = Builders<T>.Filter.Gt(propertyName, value); break;
                case ">=": case "$gte": filter = Builders<T>.Filter.Gte(propertyName, value); break;
                default: return new CResult { ErrorMessage = "Unknown operator " + op };
            }
            return deleteMany(filter);
        }

        public CResult RemoveAll<T>() where T : class
        {
            return deleteMany(Builders<T>.Filter.Empty);
        }

        private CResult deleteMany<T>(FilterDefinition<T> filter)
        {
            var result = new CResult();
            try
            {
                result.AffectedDocuments = getCollection<T>().DeleteMany(filter).DeletedCount;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                result.ErrorMessage = exc.Message;
            }
            return result;
        }

        public CResult DropDatabase(EDorsaLix databaseName)
        {
            var result = new CResult();
            try
            {
                _client.DropDatabase(databaseName.ToString());
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                result.ErrorMessage = exc.Message;
            }
            return result;
        }

        public CResult SetContactsPriority(string guidDirectory, int newPriority)
        {
            return _queriesContacts.SetContactsPriority(guidDirectory, newPriority);
        }

        public CResult SetContactsDirectoryGuid(string oldGuidDirectory, string newGuidDirectory)
        {
            return _queriesContacts.SetContactsDirectoryGuid(oldGuidDirectory, newGuidDirectory);
        }

        public CResult SetEnableUsersByDomain(string guidDomain, bool enable)
        {
            return _queriesContacts.SetEnableUsersByDomain(guidDomain, enable);
        }

        public Task<CResult> SetAllContactsOffline()
        {
            return _queriesContacts.SetAllContactsOffline();
        }

        public List<CDocument> GetDocumentsWithAcls(string[] acls, int pageNumber, int pagelength, string search)
        {
            return _queriesDocuments.GetDocumentsWithAcls(acls, pageNumber, pagelength, search);
        }

        public List<CDocument> GetPersonDocumentsWithAcls(string personGuid, string[] acls, int pageNumber, int pagelength,
            string search, string[] mobileNumbersForSMS = null)
        {
            return _queriesDocuments.GetPersonDocumentsWithAcls(personGuid, acls, pageNumber, pagelength, search, mobileNumbersForSMS);
        }

        public List<CDocument> GetPersonDocumentsByTypeWithAcls(string userGuidRequester, string userGuidRequested, string personGuid, string[] acls, int pageNumber,
            int pagelength,
            EActionType search, string[] mobileNumbersForSMS = null)
        {
            return _queriesDocuments.GetPersonDocumentsByTypeWithAcls(userGuidRequester, userGuidRequested, personGuid, acls, pageNumber, pagelength, search, mobileNumbersForSMS);
        }

        public List<CDocument> GetMyDocumentsWithAcls(string ownerGuid, string personGuid, string[] acls, int pageNumber, int pagelength, string search,
            bool querySMS = false)
        {
            return _queriesDocuments.GetMyDocumentsWithAcls(ownerGuid, personGuid, acls, pageNumber, pagelength, search, querySMS);
        }

        public List<CDocument> GetMyDocumentsByTypeWithAcls(string ownerGuid, string personGuid, string[] acls, int pageNumber,
            int pagelength,
            EActionType search,
            bool querySMS = false)
        {
            return _queriesDocuments.GetMyDocumentsByTypeWithAcls(ownerGuid, personGuid, acls, pageNumber, pagelength, search, querySMS);
        }

        public string GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            return _queriesDocuments.GetCurrentConversationIdByPersonGuids(personGuids);
        }

        /// <summary>
        /// The logs of one container, newest first.
        /// </summary>
        public List<CCloudLog> GetCloudLogs(string guidContainer, int take, int skip)
        {
            return Queryable<CCloudLog>().Where(l => l.ContainerGuid == guidContainer).OrderByDescending(l => l.When).Skip(skip).Take(take).ToList();
        }

        public async Task<bool> SaveFile(Stream fileStream, string fileName)
        {
            try
            {
                await getBucket().UploadFromStreamAsync(fileName, fileStream);
                return true;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                return false;
            }
        }

        public Task<string> AddFile(string filename)
        {
            return UploadFile(filename);
        }

        /// <summary>
        /// Returns the new file's id, or null when the upload fails.
        /// </summary>
        public async Task<string> AddFile(Stream fileStream, string fileName)
        {
            try
            {
                ObjectId id = await getBucket().UploadFromStreamAsync(fileName, fileStream);
                return id.ToString();
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                return null;
            }
        }

        /// <summary>
        /// Stores a local file under its file name; returns its id, or null when the upload fails.
        /// </summary>
        public async Task<string> UploadFile(string filename)
        {
            try
            {
                ObjectId id = await getBucket().UploadFile(filename, null);
                return id.ToString();
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                return null;
            }
        }

        /// <summary>
        /// The file with its content in Stream (at position 0), or null for an unknown id.
        /// </summary>
        public CFile GetFile(string id)
        {
            try
            {
                if (!ObjectId.TryParse(id, out ObjectId objectId)) return null;
                var bucket = getBucket();
                var info = bucket.Find(Builders<GridFSFileInfo>.Filter.Eq(f => f.Id, objectId)).FirstOrDefault();
                if (info == null) return null;

                var stream = new MemoryStream();
                bucket.DownloadToStream(objectId, stream);
                stream.Position = 0;

                return new CFile
                {
                    Guid = id,
                    Name = info.Filename,
                    Size = info.Length,
                    LastUpdated = info.UploadDateTime,
                    Stream = stream
                };
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                return null;
            }
        }

        public CResult RemoveFile(string id)
        {
            var result = new CResult();
            try
            {
                getBucket().Delete(ObjectId.Parse(id));
                result.AffectedDocuments = 1;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
                result.ErrorMessage = exc.Message;
            }
            return result;
        }
    }
}
