using LiteDB;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec.Interfaces;
using ILiteDatabase = ZenvoTec.Interfaces.ILiteDatabase;
using GalaSoft.MvvmLight.Ioc;
using System.Resources;
using System.IO;
using RaldaNo;

namespace ZenvoTec.Tools
{
    /// <summary>
    /// Wraps one LiteDB file per application, server and user (or one shared file) and turns
    /// storage errors into log entries and null or default results.
    /// </summary>
    public class CLocalDatabaseManager
    {
        /// <summary>
        /// Static, so every instance shares one gate: only one save runs at a time across all
        /// databases, not just this file.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        private static readonly string _password = null;
        private string _filename;
        private LiteDatabase _database = null;

        /// <summary>
        /// The password is fixed to the machine name, so the same database file cannot be opened
        /// from another machine.
        /// </summary>
        static CLocalDatabaseManager()
        {
            // Password binded to the machine
            _password = Environment.MachineName + "_<local-db-password-suffix>";
        }
        public static string UserFolder
        {
            get
            {
                var dispatcher = SimpleIoc.Default.GetInstance<IDispatcherHelper>();
                return dispatcher.GetUserFolder();
            }
        }

        /// <summary>
        /// Builds the file name as "&lt;app&gt;.&lt;server&gt;.&lt;user&gt;.db" in the user folder.
        /// On failure the error is only logged and _database stays null, so later calls return null
        /// or default.
        /// </summary>
        public void Init(string servername, string username)
        {
            try
            {
                string app = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetApplication().ToString();
                _filename = Path.Combine(UserFolder, $"{ app}.{ servername}.{username}.db");
                var connectionString = new ConnectionString(_filename)
                {
                    Password = _password
                };
                // LiteDB 5 writes every change to disk (its log file) on commit, as Flush = true did
                // in LiteDB 4, trading speed for fewer lost writes on a crash.
                _database = new LiteDatabase(connectionString);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }
        /// <summary>
        /// init a global LiteDatabase
        /// </summary>
        /// <param name="filename"></param>
        public void Init(string filename)
        {
            try
            {
                _filename = Path.Combine(UserFolder, filename);
                var connectionString = new ConnectionString(_filename)
                {
                    Password = _password
                };
                _database = new LiteDatabase(connectionString);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }

        /// <summary>
        /// Gets all the entities based on a type.
        /// </summary>        
        /// <typeparam name="T">Type of objects to retrieve.</typeparam>        
        /// <returns>The list of entities found or null.</returns>
        public IEnumerable<T> GetAll<T>() where T : ILiteDatabase
        {
            try
            {
                // Reads go through checkDbFile, so a missing file returns null instead of creating
                // an empty database on read.
                if (checkDbFile())
                {
                    // FindAll is enumerated lazily, so a read error may surface only when the
                    // caller iterates, outside this try block.
                    return _database.GetCollection<T>().FindAll();
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }

            return null;
        }
        /// <summary>
        /// Gets the first entity based on a type.
        /// </summary>        
        /// <typeparam name="T">Type of objects to retrieve.</typeparam>        
        /// <returns>The first entity found or the default value.</returns>
        public T GetFirst<T>() where T : ILiteDatabase
        {
            try
            {
                if (checkDbFile())
                {
                    return _database.GetCollection<T>().FindAll().FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }

            return default(T);
        }

        /// <summary>
        /// Retrieves the entities matching with the given filter.
        /// </summary>
        /// <typeparam name="T">Type of objects to retrieve.</typeparam>
        /// <param name="predicate">Filter to be applied.</param>        
        /// <returns>The list of entities found or null.</returns>
        public IEnumerable<T> Get<T>(Expression<Func<T, bool>> predicate) where T : ILiteDatabase
        {
            try
            {
                if (checkDbFile())
                {
                    // Returns a lazy sequence; the predicate is evaluated as the caller enumerates
                    // it.
                    IEnumerable<T> items = _database.GetCollection<T>().Find(predicate);
                    return items;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }

            return null;
        }

        /// <summary>
        /// Retrieves the entity matching with the given filter.
        /// </summary>
        /// <typeparam name="T">Type of objects to retrieve.</typeparam>
        /// <param name="predicate">Filter to be applied.</param>        
        /// <returns>The entity found or the default value.</returns>
        public T GetOne<T>(Expression<Func<T, bool>> predicate) where T : ILiteDatabase
        {
            try
            {
                if (checkDbFile())
                {
                    T item = _database.GetCollection<T>().FindOne(predicate);
                    return item;
                }
                else
                {
                    return default(T);
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }

            return default(T);
        }

        /// <summary>
        /// Creates or update an item on the database.
        /// </summary>
        /// <param name="item">The item to be stored on the database.</param>
        /// <returns>The stored item, or the default value.</returns>
        public T Save<T>(T item) where T : ILiteDatabase
        {
            // Sync wrapper: waits until the save has finished and returns its result.
            T ret = default(T);
            ret = Task.Run(() => SaveAsync(item)).GetAwaiter().GetResult();
            return ret;
        }

        /// <summary>
        /// Creates or update an item on the database.
        /// </summary>
        /// <param name="item">The item to be stored on the database.</param>
        /// <returns>The stored item, or the default value on error.</returns>
        public async Task<T> SaveAsync<T>(T item) where T : ILiteDatabase
        {
            try
            {
                await _semaphoreSlim.WaitAsync();

                // A null database skips the upsert but still returns the item, so callers cannot
                // tell that nothing was stored.
                if (_database != null) _database.GetCollection<T>().Upsert(item);

                return item;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            finally
            {
                _semaphoreSlim.Release();
            }

            return default(T);
        }

        /// <summary>
        /// Creates or update items on the database.
        /// </summary>
        /// <param name="items">The items to be stored on the database.</param>
        /// <returns>The stored items, or null.</returns>
        public IEnumerable<T> Save<T>(IEnumerable<T> items) where T : ILiteDatabase
        {
            IEnumerable<T> ret = null;
            ret = Task.Run(() => SaveAsync(items)).GetAwaiter().GetResult();
            return ret;
        }

        /// <summary>
        /// Creates or update items on the database.
        /// </summary>
        /// <param name="items">The items to be stored on the database.</param>
        /// <returns>The stored items, or null on error.</returns>
        public async Task<IEnumerable<T>> SaveAsync<T>(IEnumerable<T> items) where T : ILiteDatabase
        {
            try
            {
                await _semaphoreSlim.WaitAsync();

                // Unlike the single-item version there is no null check; a null database throws
                // here and is logged, and null is returned.
                _database.GetCollection<T>().Upsert(items);

                return items;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            finally
            {
                _semaphoreSlim.Release();
            }

            return null;
        }

        /// <summary>
        /// Load the first entity of the entities based on a type.
        /// </summary>        
        /// <typeparam name="T">Type of objects to retrieve.</typeparam>        
        /// <returns>The first entity found or the default value.</returns>
        public T Load<T>() where T : ILiteDatabase
        {
            try
            {
                if (checkDbFile())
                {
                    return _database.GetCollection<T>().FindAll().FirstOrDefault();
                }
            }
            catch (LiteException exc)
            {
                CLogger.Error(exc);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }

            return default(T);
        }

        /// <summary>
        /// Deletes one or more items on the database depending on the predicate expression.
        /// </summary>
        /// <param name="predicate">Filter to be applied.</param>
        /// <typeparam name="T">Type of objects to delete.</typeparam>
        public void Delete<T>(Expression<Func<T, bool>> predicate) where T : ILiteDatabase
        {
            try
            {
                // Deletes take no semaphore and do no file check; errors, including a null
                // database, are only logged.
                _database.GetCollection<T>().DeleteMany(predicate);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }

        /// <summary>
        /// Drops the collection of the given type from the database.
        /// </summary>
        /// <typeparam name="T">Type of objects to delete.</typeparam>
        public void DeleteAll<T>()
        {
            try
            {
                // The collection name is the type name, matching the default name
                // GetCollection<T>() uses.
                if (_database != null) _database.DropCollection(typeof(T).Name);
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }

        /// <summary>
        /// Store a file on the database
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="fileName"></param>
        /// <param name="stream"></param>
        public void SaveFile(string fileId, string fileName, Stream stream)
        {
            // File storage calls have no try/catch and no semaphore, so LiteDB and null-database
            // exceptions reach the caller.
            _database.FileStorage.Upload(fileId, fileName, stream);
        }
        public LiteFileInfo<string> GetFile(string fileId)
        {
            return _database.FileStorage.FindById(fileId);
        }
        public IEnumerable<LiteFileInfo<string>> GetFiles(string fileIdStartWith)
        {
            // LiteDB matches file ids by prefix here, so "img_" finds every id starting with that
            // text.
            return _database.FileStorage.Find(u => u.Id.StartsWith(fileIdStartWith));
        }
        public bool ExistsFile(string fileId)
        {
            return _database.FileStorage.Exists(fileId);
        }
        public bool DeleteFile(string fileId)
        {
            return _database.FileStorage.Delete(fileId);
        }

        /// <summary>
        /// Returns true only if the file exists and answers a query. A file that fails to answer is
        /// kept in place and false is returned.
        /// </summary>
        private bool checkDbFile()
        {
            var bret = File.Exists(_filename);
            if (bret)
            {
                try
                {
                    _database.GetCollectionNames();
                }
                catch (Exception exc)
                {
                    // keep the file, report it as not usable
                    CLogger.Error(exc);
                    CLogger.Warn($"DB file {_filename} could not be read");
                    bret = false;
                }
            }
            return bret;
        }
    }
}
