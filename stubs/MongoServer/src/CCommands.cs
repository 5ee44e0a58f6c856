// Stand-in for a MongoDB server, for this project's tests and runs: the in-memory databases and the
// commands the MongoDB driver sends for this project's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public class CCollection
    {
        public List<BsonDocument> Documents = new List<BsonDocument>();
        public List<BsonDocument> Indexes = new List<BsonDocument> { new BsonDocument { { "v", 2 }, { "key", new BsonDocument("_id", 1) }, { "name", "_id_" } } };
    }

    public class CCursor
    {
        public long Id;
        public string Ns;
        public Queue<BsonDocument> Remaining;
        public int BatchSize;
    }

    public class CCommandException : Exception
    {
        public int Code;
        public CCommandException(int code, string message) : base(message) { Code = code; }
    }

    public class CCommands
    {
        const int MaxBatchBytes = 8 * 1024 * 1024;

        private readonly object _lock = new object();
        private readonly Dictionary<string, Dictionary<string, CCollection>> _databases = new Dictionary<string, Dictionary<string, CCollection>>();
        private readonly Dictionary<long, CCursor> _cursors = new Dictionary<long, CCursor>();
        private long _nextCursorId = 1000;

        public BsonDocument Execute(string db, BsonDocument command, int connectionId)
        {
            string name = command.GetElement(0).Name;
            try
            {
                lock (_lock)
                {
                    return Dispatch(db, name, command, connectionId);
                }
            }
            catch (CCommandException exc)
            {
                return Error(exc.Code, exc.Message);
            }
            catch (Exception exc)
            {
                Console.Error.WriteLine("MongoServer: {0} failed: {1}", name, exc);
                return Error(8000, name + ": " + exc.Message);
            }
        }

        private static BsonDocument Error(int code, string message)
        {
            return new BsonDocument { { "ok", 0.0 }, { "errmsg", message }, { "code", code }, { "codeName", code == 59 ? "CommandNotFound" : "Location" + code } };
        }

        private static BsonDocument Ok(BsonDocument doc = null)
        {
            doc = doc ?? new BsonDocument();
            doc["ok"] = 1.0;
            return doc;
        }

        private BsonDocument Dispatch(string db, string name, BsonDocument cmd, int connectionId)
        {
            switch (name)
            {
                case "hello":
                case "isMaster":
                case "ismaster":
                    var hello = new BsonDocument
                    {
                        { "helloOk", true },
                        { "ismaster", true },
                        { "maxBsonObjectSize", 16 * 1024 * 1024 },
                        { "maxMessageSizeBytes", 48000000 },
                        { "maxWriteBatchSize", 100000 },
                        { "localTime", DateTime.UtcNow },
                        { "connectionId", connectionId },
                        { "minWireVersion", 0 },
                        { "maxWireVersion", 17 },
                        { "readOnly", false },
                    };
                    if (name == "hello") hello["isWritablePrimary"] = true;
                    return Ok(hello);
                case "buildInfo":
                case "buildinfo":
                    return Ok(new BsonDocument { { "version", "6.0.0" }, { "versionArray", new BsonArray { 6, 0, 0, 0 } }, { "maxBsonObjectSize", 16 * 1024 * 1024 } });
                case "ping":
                case "endSessions":
                case "getParameter":
                case "serverStatus":
                case "getLastError":
                    return Ok();
                case "insert": return Insert(db, cmd);
                case "find": return Find(db, cmd);
                case "getMore": return GetMore(cmd);
                case "killCursors": return KillCursors(cmd);
                case "update": return Update(db, cmd);
                case "findAndModify":
                case "findandmodify": return FindAndModify(db, cmd);
                case "delete": return Delete(db, cmd);
                case "aggregate": return Aggregate(db, cmd);
                case "count": return Count(db, cmd);
                case "distinct": return Distinct(db, cmd);
                case "createIndexes": return CreateIndexes(db, cmd);
                case "listIndexes": return ListIndexes(db, cmd);
                case "listCollections": return ListCollections(db, cmd);
                case "listDatabases": return ListDatabases(cmd);
                case "create":
                    GetCollection(db, cmd[0].AsString, true);
                    return Ok();
                case "drop":
                    if (_databases.TryGetValue(db, out var collections)) collections.Remove(cmd[0].AsString);
                    return Ok(new BsonDocument { { "ns", db + "." + cmd[0].AsString } });
                case "dropDatabase":
                    _databases.Remove(db);
                    return Ok(new BsonDocument { { "dropped", db } });
                default:
                    Console.Error.WriteLine("MongoServer: command not handled: {0}", cmd.ToJson());
                    return Error(59, "no such command: '" + name + "'");
            }
        }

        private CCollection GetCollection(string db, string name, bool create)
        {
            if (!_databases.TryGetValue(db, out var collections))
            {
                if (!create) return null;
                collections = new Dictionary<string, CCollection>();
                _databases[db] = collections;
            }
            if (!collections.TryGetValue(name, out var collection))
            {
                if (!create) return null;
                collection = new CCollection();
                collections[name] = collection;
            }
            return collection;
        }

        private List<BsonDocument> Source(string db, string name)
        {
            var collection = GetCollection(db, name, false);
            return collection == null ? new List<BsonDocument>() : collection.Documents;
        }

        // ---- writes ----

        private static BsonDocument DuplicateKey(int index, BsonValue id)
        {
            return new BsonDocument { { "index", index }, { "code", 11000 }, { "errmsg", "E11000 duplicate key error dup key: { _id: " + id.ToJson() + " }" } };
        }

        private BsonDocument Insert(string db, BsonDocument cmd)
        {
            var collection = GetCollection(db, cmd[0].AsString, true);
            bool ordered = cmd.GetValue("ordered", true).ToBoolean();
            var errors = new BsonArray();
            int n = 0;
            var docs = cmd["documents"].AsBsonArray;
            for (int i = 0; i < docs.Count; i++)
            {
                var doc = docs[i].AsBsonDocument;
                if (!doc.Contains("_id")) doc.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                if (collection.Documents.Any(d => CValues.Equal(d["_id"], doc["_id"])))
                {
                    errors.Add(DuplicateKey(i, doc["_id"]));
                    if (ordered) break;
                    continue;
                }
                collection.Documents.Add(doc);
                n++;
            }
            var result = new BsonDocument("n", n);
            if (errors.Count > 0) result["writeErrors"] = errors;
            return Ok(result);
        }

        private BsonDocument Update(string db, BsonDocument cmd)
        {
            var collection = GetCollection(db, cmd[0].AsString, true);
            bool ordered = cmd.GetValue("ordered", true).ToBoolean();
            int n = 0, modified = 0;
            var upserted = new BsonArray();
            var errors = new BsonArray();
            var updates = cmd["updates"].AsBsonArray;
            for (int i = 0; i < updates.Count; i++)
            {
                var spec = updates[i].AsBsonDocument;
                var filter = spec.GetValue("q", new BsonDocument()).AsBsonDocument;
                var update = spec["u"];
                bool multi = spec.GetValue("multi", false).ToBoolean();
                bool upsert = spec.GetValue("upsert", false).ToBoolean();
                try
                {
                    if (update.IsBsonArray) throw new CCommandException(9, "update pipelines are not handled by this stand-in");
                    var matched = collection.Documents.Where(d => CMatcher.Matches(d, filter)).ToList();
                    if (!multi && matched.Count > 1) matched = matched.Take(1).ToList();
                    foreach (var doc in matched)
                    {
                        var updatedDoc = CUpdater.Apply(doc, filter, update.AsBsonDocument, false);
                        CheckId(collection, doc, updatedDoc);
                        n++;
                        if (!updatedDoc.Equals(doc))
                        {
                            modified++;
                            collection.Documents[collection.Documents.FindIndex(d => ReferenceEquals(d, doc))] = updatedDoc;
                        }
                    }
                    if (matched.Count == 0 && upsert)
                    {
                        var newDoc = CUpdater.Upsert(filter, update.AsBsonDocument);
                        if (collection.Documents.Any(d => CValues.Equal(d["_id"], newDoc["_id"])))
                            throw new CCommandException(11000, "E11000 duplicate key error dup key: { _id: " + newDoc["_id"].ToJson() + " }");
                        collection.Documents.Add(newDoc);
                        n++;
                        upserted.Add(new BsonDocument { { "index", i }, { "_id", newDoc["_id"] } });
                    }
                }
                catch (CCommandException exc)
                {
                    errors.Add(new BsonDocument { { "index", i }, { "code", exc.Code }, { "errmsg", exc.Message } });
                    if (ordered) break;
                }
            }
            var result = new BsonDocument { { "n", n }, { "nModified", modified } };
            if (upserted.Count > 0) result["upserted"] = upserted;
            if (errors.Count > 0) result["writeErrors"] = errors;
            return Ok(result);
        }

        private static void CheckId(CCollection collection, BsonDocument before, BsonDocument after)
        {
            if (!CValues.Equal(before["_id"], after["_id"]))
                throw new CCommandException(66, "Performing an update on the path '_id' would modify the immutable field '_id'");
        }

        private BsonDocument Delete(string db, BsonDocument cmd)
        {
            var collection = GetCollection(db, cmd[0].AsString, false);
            int n = 0;
            foreach (BsonDocument spec in cmd["deletes"].AsBsonArray)
            {
                if (collection == null) continue;
                var filter = spec["q"].AsBsonDocument;
                int limit = spec.GetValue("limit", 0).ToInt32();
                var matched = collection.Documents.Where(d => CMatcher.Matches(d, filter)).ToList();
                if (limit == 1 && matched.Count > 1) matched = matched.Take(1).ToList();
                collection.Documents.RemoveAll(d => matched.Any(m => ReferenceEquals(m, d)));
                n += matched.Count;
            }
            return Ok(new BsonDocument("n", n));
        }

        private BsonDocument FindAndModify(string db, BsonDocument cmd)
        {
            var collection = GetCollection(db, cmd[0].AsString, true);
            var filter = cmd.GetValue("query", new BsonDocument()).AsBsonDocument;
            var matched = collection.Documents.Where(d => CMatcher.Matches(d, filter)).ToList();
            if (cmd.Contains("sort")) matched = CPipeline.Sort(matched, cmd["sort"].AsBsonDocument);
            var doc = matched.FirstOrDefault();
            bool returnNew = cmd.GetValue("new", false).ToBoolean();
            var lastError = new BsonDocument();
            BsonValue value = BsonNull.Value;
            if (cmd.GetValue("remove", false).ToBoolean())
            {
                if (doc != null)
                {
                    collection.Documents.Remove(doc);
                    value = doc;
                }
                lastError["n"] = doc == null ? 0 : 1;
            }
            else
            {
                var update = cmd["update"].AsBsonDocument;
                if (doc != null)
                {
                    var updatedDoc = CUpdater.Apply(doc, filter, update, false);
                    CheckId(collection, doc, updatedDoc);
                    collection.Documents[collection.Documents.FindIndex(d => ReferenceEquals(d, doc))] = updatedDoc;
                    value = returnNew ? updatedDoc : doc;
                    lastError["n"] = 1;
                    lastError["updatedExisting"] = true;
                }
                else if (cmd.GetValue("upsert", false).ToBoolean())
                {
                    var newDoc = CUpdater.Upsert(filter, update);
                    collection.Documents.Add(newDoc);
                    value = returnNew ? (BsonValue)newDoc : BsonNull.Value;
                    lastError["n"] = 1;
                    lastError["updatedExisting"] = false;
                    lastError["upserted"] = newDoc["_id"];
                }
                else
                {
                    lastError["n"] = 0;
                    lastError["updatedExisting"] = false;
                }
            }
            if (value.IsBsonDocument && cmd.Contains("fields") && cmd["fields"].AsBsonDocument.ElementCount > 0)
                value = CPipeline.Project(value.AsBsonDocument, cmd["fields"].AsBsonDocument);
            return Ok(new BsonDocument { { "lastErrorObject", lastError }, { "value", value } });
        }

        // ---- reads ----

        private BsonDocument Find(string db, BsonDocument cmd)
        {
            string name = cmd[0].AsString;
            var filter = cmd.GetValue("filter", new BsonDocument()).AsBsonDocument;
            var docs = Source(db, name).Where(d => CMatcher.Matches(d, filter)).ToList();
            if (cmd.Contains("sort") && cmd["sort"].AsBsonDocument.ElementCount > 0) docs = CPipeline.Sort(docs, cmd["sort"].AsBsonDocument);
            int skip = cmd.GetValue("skip", 0).ToInt32();
            if (skip > 0) docs = docs.Skip(skip).ToList();
            long limit = cmd.GetValue("limit", 0).ToInt64();
            bool singleBatch = cmd.GetValue("singleBatch", false).ToBoolean();
            if (limit < 0) { limit = -limit; singleBatch = true; }
            if (limit > 0) docs = docs.Take((int)limit).ToList();
            if (cmd.Contains("projection") && cmd["projection"].AsBsonDocument.ElementCount > 0)
            {
                var projection = cmd["projection"].AsBsonDocument;
                docs = docs.Select(d => CPipeline.Project(d, projection)).ToList();
            }
            else
            {
                docs = docs.Select(d => (BsonDocument)d.DeepClone()).ToList();
            }
            int batchSize = cmd.GetValue("batchSize", 0).ToInt32();
            return CursorResponse(db + "." + name, docs, batchSize, singleBatch);
        }

        private BsonDocument CursorResponse(string ns, List<BsonDocument> docs, int batchSize, bool singleBatch)
        {
            var queue = new Queue<BsonDocument>(docs);
            var batch = TakeBatch(queue, batchSize);
            long id = 0;
            if (queue.Count > 0 && !singleBatch)
            {
                id = ++_nextCursorId;
                _cursors[id] = new CCursor { Id = id, Ns = ns, Remaining = queue, BatchSize = batchSize };
            }
            return Ok(new BsonDocument("cursor", new BsonDocument { { "firstBatch", batch }, { "id", id }, { "ns", ns } }));
        }

        private static BsonArray TakeBatch(Queue<BsonDocument> queue, int batchSize)
        {
            var batch = new BsonArray();
            long bytes = 0;
            while (queue.Count > 0 && (batchSize <= 0 || batch.Count < batchSize) && (batch.Count == 0 || bytes < MaxBatchBytes))
            {
                var doc = queue.Dequeue();
                bytes += doc.ToBson().Length;
                batch.Add(doc);
            }
            return batch;
        }

        private BsonDocument GetMore(BsonDocument cmd)
        {
            long id = cmd[0].ToInt64();
            if (!_cursors.TryGetValue(id, out var cursor))
                throw new CCommandException(43, "cursor id " + id + " not found");
            int batchSize = cmd.GetValue("batchSize", cursor.BatchSize).ToInt32();
            var batch = TakeBatch(cursor.Remaining, batchSize);
            if (cursor.Remaining.Count == 0)
            {
                _cursors.Remove(id);
                id = 0;
            }
            return Ok(new BsonDocument("cursor", new BsonDocument { { "nextBatch", batch }, { "id", id }, { "ns", cursor.Ns } }));
        }

        private BsonDocument KillCursors(BsonDocument cmd)
        {
            var killed = new BsonArray();
            var notFound = new BsonArray();
            foreach (var id in cmd["cursors"].AsBsonArray)
            {
                if (_cursors.Remove(id.ToInt64())) killed.Add(id); else notFound.Add(id);
            }
            return Ok(new BsonDocument { { "cursorsKilled", killed }, { "cursorsNotFound", notFound }, { "cursorsAlive", new BsonArray() }, { "cursorsUnknown", new BsonArray() } });
        }

        private BsonDocument Aggregate(string db, BsonDocument cmd)
        {
            string name = cmd[0].IsString ? cmd[0].AsString : "";
            var docs = Source(db, name).Select(d => (BsonDocument)d.DeepClone()).ToList();
            docs = CPipeline.Run(docs, cmd["pipeline"].AsBsonArray);
            int batchSize = cmd.Contains("cursor") ? cmd["cursor"].AsBsonDocument.GetValue("batchSize", 0).ToInt32() : 0;
            return CursorResponse(db + "." + name, docs, batchSize, false);
        }

        private BsonDocument Count(string db, BsonDocument cmd)
        {
            var filter = cmd.GetValue("query", new BsonDocument());
            var docs = Source(db, cmd[0].AsString).Where(d => !filter.IsBsonDocument || CMatcher.Matches(d, filter.AsBsonDocument));
            int skip = cmd.GetValue("skip", 0).ToInt32();
            long limit = Math.Abs(cmd.GetValue("limit", 0).ToInt64());
            int n = docs.Skip(skip).Count();
            if (limit > 0 && n > limit) n = (int)limit;
            return Ok(new BsonDocument("n", n));
        }

        private BsonDocument Distinct(string db, BsonDocument cmd)
        {
            var filter = cmd.GetValue("query", new BsonDocument());
            string key = cmd["key"].AsString;
            var values = new BsonArray();
            foreach (var doc in Source(db, cmd[0].AsString).Where(d => !filter.IsBsonDocument || CMatcher.Matches(d, filter.AsBsonDocument)))
            {
                foreach (var leaf in CValues.Resolve(doc, key))
                {
                    var items = leaf.IsBsonArray ? (IEnumerable<BsonValue>)leaf.AsBsonArray : new[] { leaf };
                    foreach (var item in items)
                        if (!values.Any(v => CValues.Equal(v, item))) values.Add(item);
                }
            }
            return Ok(new BsonDocument("values", values));
        }

        // ---- catalog ----

        private BsonDocument CreateIndexes(string db, BsonDocument cmd)
        {
            var collection = GetCollection(db, cmd[0].AsString, true);
            int before = collection.Indexes.Count;
            foreach (BsonDocument index in cmd["indexes"].AsBsonArray)
            {
                if (!collection.Indexes.Any(i => i["name"] == index["name"]))
                {
                    var stored = new BsonDocument("v", 2);
                    stored.AddRange(index);
                    collection.Indexes.Add(stored);
                }
            }
            return Ok(new BsonDocument { { "createdCollectionAutomatically", false }, { "numIndexesBefore", before }, { "numIndexesAfter", collection.Indexes.Count } });
        }

        private BsonDocument ListIndexes(string db, BsonDocument cmd)
        {
            var collection = GetCollection(db, cmd[0].AsString, false);
            if (collection == null) throw new CCommandException(26, "ns does not exist: " + db + "." + cmd[0].AsString);
            return CursorResponse(db + ".$cmd.listIndexes." + cmd[0].AsString, collection.Indexes.Select(i => (BsonDocument)i.DeepClone()).ToList(), 0, false);
        }

        private BsonDocument ListCollections(string db, BsonDocument cmd)
        {
            var docs = new List<BsonDocument>();
            if (_databases.TryGetValue(db, out var collections))
            {
                foreach (var name in collections.Keys)
                    docs.Add(new BsonDocument { { "name", name }, { "type", "collection" }, { "options", new BsonDocument() }, { "info", new BsonDocument("readOnly", false) }, { "idIndex", collections[name].Indexes[0].DeepClone() } });
            }
            if (cmd.Contains("filter") && cmd["filter"].IsBsonDocument)
                docs = docs.Where(d => CMatcher.Matches(d, cmd["filter"].AsBsonDocument)).ToList();
            if (cmd.GetValue("nameOnly", false).ToBoolean())
                docs = docs.Select(d => new BsonDocument { { "name", d["name"] }, { "type", d["type"] } }).ToList();
            return CursorResponse(db + ".$cmd.listCollections", docs, 0, false);
        }

        private BsonDocument ListDatabases(BsonDocument cmd)
        {
            var dbs = new BsonArray();
            foreach (var name in _databases.Keys)
                dbs.Add(new BsonDocument { { "name", name }, { "sizeOnDisk", 0L }, { "empty", _databases[name].Count == 0 } });
            return Ok(new BsonDocument { { "databases", dbs }, { "totalSize", 0L } });
        }
    }
}
