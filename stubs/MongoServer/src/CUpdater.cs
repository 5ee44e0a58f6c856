// Stand-in for a MongoDB server, for this project's tests and runs: update documents ($set, $unset,
// $inc, $push, $pull, $addToSet, $setOnInsert, the positional "$", replacements and upserts).
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public static class CUpdater
    {
        /// <summary>Returns the updated copy of doc; doc itself is left as it was.</summary>
        public static BsonDocument Apply(BsonDocument doc, BsonDocument filter, BsonDocument update, bool inserting)
        {
            var result = (BsonDocument)doc.DeepClone();
            if (update.ElementCount == 0 || !update.GetElement(0).Name.StartsWith("$"))
            {
                // A replacement keeps the _id.
                var replaced = new BsonDocument("_id", doc["_id"]);
                foreach (var element in update)
                    if (element.Name != "_id") replaced[element.Name] = element.Value.DeepClone();
                    else if (!CValues.Equal(element.Value, doc["_id"])) replaced["_id"] = element.Value;
                return replaced;
            }
            foreach (var op in update)
            {
                foreach (var field in op.Value.AsBsonDocument)
                {
                    string path = ResolvePositional(doc, filter, field.Name);
                    var value = field.Value;
                    switch (op.Name)
                    {
                        case "$set":
                            SetPath(result, path, value.DeepClone());
                            break;
                        case "$setOnInsert":
                            if (inserting) SetPath(result, path, value.DeepClone());
                            break;
                        case "$unset":
                            UnsetPath(result, path);
                            break;
                        case "$inc":
                            {
                                var current = GetPath(result, path);
                                if (current == null) SetPath(result, path, value);
                                else if (!CValues.IsNumber(current)) throw new CCommandException(14, "Cannot apply $inc to a value of non-numeric type");
                                else SetPath(result, path, Add(current, value));
                                break;
                            }
                        case "$push":
                        case "$addToSet":
                            {
                                var array = ArrayAt(result, path, op.Name);
                                var items = value.IsBsonDocument && value.AsBsonDocument.Contains("$each") ? value["$each"].AsBsonArray.ToList() : new List<BsonValue> { value };
                                int position = value.IsBsonDocument && value.AsBsonDocument.Contains("$position") ? value["$position"].ToInt32() : array.Count;
                                foreach (var item in items)
                                {
                                    if (op.Name == "$addToSet" && array.Any(a => CValues.Equal(a, item))) continue;
                                    array.Insert(Math.Min(position++, array.Count), item.DeepClone());
                                }
                                break;
                            }
                        case "$pull":
                        case "$pullAll":
                            {
                                var current = GetPath(result, path);
                                if (current == null) break;
                                if (!current.IsBsonArray) throw new CCommandException(2, "Cannot apply " + op.Name + " to a non-array value");
                                var array = current.AsBsonArray;
                                var kept = array.Where(item => op.Name == "$pullAll"
                                    ? !value.AsBsonArray.Any(v => CValues.Equal(v, item))
                                    : !PullMatches(item, value)).ToList();
                                array.Clear();
                                array.AddRange(kept);
                                break;
                            }
                        default:
                            throw new CCommandException(9, "Unknown modifier: " + op.Name);
                    }
                }
            }
            return result;
        }

        /// <summary>The document an upsert inserts: the filter's equalities, then the update.</summary>
        public static BsonDocument Upsert(BsonDocument filter, BsonDocument update)
        {
            var seed = new BsonDocument();
            AddEqualities(seed, filter);
            if (!seed.Contains("_id"))
            {
                if (update.ElementCount > 0 && !update.GetElement(0).Name.StartsWith("$") && update.Contains("_id"))
                    seed["_id"] = update["_id"];
                else
                    seed.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
            }
            var result = Apply(seed, new BsonDocument(), update, true);
            if (result.IndexOfName("_id") != 0)
            {
                var id = result["_id"];
                result.Remove("_id");
                result.InsertAt(0, new BsonElement("_id", id));
            }
            return result;
        }

        private static void AddEqualities(BsonDocument seed, BsonDocument filter)
        {
            foreach (var element in filter)
            {
                if (element.Name == "$and")
                {
                    foreach (var sub in element.Value.AsBsonArray) AddEqualities(seed, sub.AsBsonDocument);
                }
                else if (!element.Name.StartsWith("$"))
                {
                    var value = element.Value;
                    if (value.IsBsonDocument && value.AsBsonDocument.ElementCount > 0 && value.AsBsonDocument.GetElement(0).Name.StartsWith("$"))
                    {
                        if (value.AsBsonDocument.Contains("$eq")) SetPath(seed, element.Name, value["$eq"].DeepClone());
                    }
                    else if (!value.IsBsonRegularExpression)
                    {
                        SetPath(seed, element.Name, value.DeepClone());
                    }
                }
            }
        }

        private static bool PullMatches(BsonValue item, BsonValue condition)
        {
            if (condition.IsBsonDocument && condition.AsBsonDocument.ElementCount > 0)
            {
                var conditionDoc = condition.AsBsonDocument;
                if (conditionDoc.GetElement(0).Name.StartsWith("$"))
                    return CMatcher.MatchLeaves(new List<BsonValue> { item }, conditionDoc);
                return item.IsBsonDocument && CMatcher.Matches(item.AsBsonDocument, conditionDoc);
            }
            if (condition.IsBsonRegularExpression)
                return CMatcher.MatchLeaves(new List<BsonValue> { item }, condition);
            return CValues.Equal(item, condition);
        }

        private static BsonValue Add(BsonValue a, BsonValue b)
        {
            if (a.IsDecimal128 || b.IsDecimal128) return new BsonDecimal128(a.ToDecimal() + b.ToDecimal());
            if (a.IsDouble || b.IsDouble) return new BsonDouble(a.ToDouble() + b.ToDouble());
            long sum = a.ToInt64() + b.ToInt64();
            if (a.IsInt64 || b.IsInt64 || sum > int.MaxValue || sum < int.MinValue) return new BsonInt64(sum);
            return new BsonInt32((int)sum);
        }

        /// <summary>
        /// Replaces a "$" path part with the index of the first array element that lets the filter
        /// match, found by trying the filter against the document with only that element in the array.
        /// </summary>
        private static string ResolvePositional(BsonDocument doc, BsonDocument filter, string path)
        {
            var parts = path.Split('.');
            int dollar = Array.IndexOf(parts, "$");
            if (dollar < 0) return path;
            string arrayPath = string.Join(".", parts.Take(dollar));
            var array = GetPath(doc, arrayPath);
            if (array == null || !array.IsBsonArray)
                throw new CCommandException(2, "The positional operator did not find the match needed from the query.");
            for (int i = 0; i < array.AsBsonArray.Count; i++)
            {
                var trial = (BsonDocument)doc.DeepClone();
                SetPath(trial, arrayPath, new BsonArray { array.AsBsonArray[i] });
                if (CMatcher.Matches(trial, filter))
                {
                    parts[dollar] = i.ToString();
                    return string.Join(".", parts);
                }
            }
            throw new CCommandException(2, "The positional operator did not find the match needed from the query.");
        }

        public static BsonValue GetPath(BsonDocument doc, string path)
        {
            BsonValue current = doc;
            foreach (var part in path.Split('.'))
            {
                if (current.IsBsonDocument)
                {
                    if (!current.AsBsonDocument.TryGetValue(part, out current)) return null;
                }
                else if (current.IsBsonArray && int.TryParse(part, out int index))
                {
                    if (index >= current.AsBsonArray.Count) return null;
                    current = current.AsBsonArray[index];
                }
                else return null;
            }
            return current;
        }

        private static BsonArray ArrayAt(BsonDocument doc, string path, string op)
        {
            var current = GetPath(doc, path);
            if (current == null)
            {
                var array = new BsonArray();
                SetPath(doc, path, array);
                return array;
            }
            if (!current.IsBsonArray)
                throw new CCommandException(2, "The field '" + path + "' must be an array but is of type " + current.BsonType.ToString().ToLower() + " in document {_id: " + doc["_id"].ToJson() + "}");
            return current.AsBsonArray;
        }

        public static void SetPath(BsonDocument doc, string path, BsonValue value)
        {
            var parts = path.Split('.');
            BsonValue current = doc;
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                if (current.IsBsonDocument)
                {
                    var d = current.AsBsonDocument;
                    if (last) { d[parts[i]] = value; return; }
                    if (!d.TryGetValue(parts[i], out var next) || next.IsBsonNull)
                    {
                        if (next != null && next.IsBsonNull)
                            throw new CCommandException(28, "Cannot create field '" + parts[i + 1] + "' in element {" + parts[i] + ": null}");
                        next = new BsonDocument();
                        d[parts[i]] = next;
                    }
                    current = next;
                }
                else if (current.IsBsonArray && int.TryParse(parts[i], out int index))
                {
                    var a = current.AsBsonArray;
                    while (a.Count <= index) a.Add(BsonNull.Value);
                    if (last) { a[index] = value; return; }
                    if (a[index].IsBsonNull) a[index] = new BsonDocument();
                    current = a[index];
                }
                else
                {
                    throw new CCommandException(28, "Cannot create field '" + parts[i] + "' in element " + current.ToJson());
                }
            }
        }

        public static void UnsetPath(BsonDocument doc, string path)
        {
            int dot = path.LastIndexOf('.');
            var parent = dot < 0 ? doc : GetPath(doc, path.Substring(0, dot));
            string name = path.Substring(dot + 1);
            if (parent == null) return;
            if (parent.IsBsonDocument) parent.AsBsonDocument.Remove(name);
            else if (parent.IsBsonArray && int.TryParse(name, out int index) && index < parent.AsBsonArray.Count) parent.AsBsonArray[index] = BsonNull.Value;
        }
    }
}
