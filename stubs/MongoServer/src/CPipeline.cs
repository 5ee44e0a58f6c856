// Stand-in for a MongoDB server, for this project's tests and runs: aggregation stages ($match,
// $project, $addFields/$set, $unset, $sort, $skip, $limit, $count, $group, $unwind, $replaceRoot)
// and the find command's sort and projection.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public static class CPipeline
    {
        public static List<BsonDocument> Run(List<BsonDocument> docs, BsonArray pipeline)
        {
            foreach (BsonDocument stage in pipeline)
            {
                var element = stage.GetElement(0);
                var arg = element.Value;
                switch (element.Name)
                {
                    case "$match":
                        docs = docs.Where(d => CMatcher.Matches(d, arg.AsBsonDocument)).ToList();
                        break;
                    case "$project":
                        docs = docs.Select(d => Project(d, arg.AsBsonDocument)).ToList();
                        break;
                    case "$addFields":
                    case "$set":
                        docs = docs.Select(d =>
                        {
                            var result = (BsonDocument)d.DeepClone();
                            foreach (var field in arg.AsBsonDocument)
                            {
                                var value = CExpressions.Evaluate(field.Value, d, null);
                                if (value != null) CUpdater.SetPath(result, field.Name, value);
                            }
                            return result;
                        }).ToList();
                        break;
                    case "$unset":
                        {
                            var names = arg.IsBsonArray ? arg.AsBsonArray.Select(v => v.AsString).ToList() : new List<string> { arg.AsString };
                            foreach (var d in docs)
                                foreach (var name in names) CUpdater.UnsetPath(d, name);
                            break;
                        }
                    case "$sort":
                        docs = Sort(docs, arg.AsBsonDocument);
                        break;
                    case "$skip":
                        docs = docs.Skip(arg.ToInt32()).ToList();
                        break;
                    case "$limit":
                        docs = docs.Take(arg.ToInt32()).ToList();
                        break;
                    case "$count":
                        docs = docs.Count == 0 ? new List<BsonDocument>() : new List<BsonDocument> { new BsonDocument(arg.AsString, docs.Count) };
                        break;
                    case "$group":
                        docs = Group(docs, arg.AsBsonDocument);
                        break;
                    case "$unwind":
                        docs = Unwind(docs, arg);
                        break;
                    case "$replaceRoot":
                    case "$replaceWith":
                        docs = docs.Select(d =>
                        {
                            var value = CExpressions.Evaluate(element.Name == "$replaceRoot" ? arg["newRoot"] : arg, d, null);
                            if (value == null || !value.IsBsonDocument) throw new CCommandException(40228, "'newRoot' expression must evaluate to an object");
                            return value.AsBsonDocument;
                        }).ToList();
                        break;
                    default:
                        throw new CCommandException(40324, "Unrecognized pipeline stage name: '" + element.Name + "'");
                }
            }
            return docs;
        }

        public static List<BsonDocument> Sort(List<BsonDocument> docs, BsonDocument spec)
        {
            var keys = spec.Elements.ToList();
            var sorted = docs.ToList();
            // A stable sort, so equal keys keep the stored order.
            var indexed = sorted.Select((d, i) => new { d, i }).ToList();
            indexed.Sort((x, y) =>
            {
                foreach (var key in keys)
                {
                    int direction = key.Value.IsNumeric && key.Value.ToDouble() < 0 ? -1 : 1;
                    int c = CValues.Compare(SortKey(x.d, key.Name, direction), SortKey(y.d, key.Name, direction));
                    if (c != 0) return c * direction;
                }
                return x.i.CompareTo(y.i);
            });
            return indexed.Select(x => x.d).ToList();
        }

        private static BsonValue SortKey(BsonDocument doc, string path, int direction)
        {
            var values = CValues.Expand(CValues.Resolve(doc, path)).Where(v => !v.IsBsonArray || v.AsBsonArray.Count == 0).ToList();
            if (values.Count == 0) return BsonNull.Value;
            // Arrays sort by their smallest element ascending and by their largest descending.
            return direction > 0 ? values.Aggregate((a, b) => CValues.Compare(a, b) <= 0 ? a : b) : values.Aggregate((a, b) => CValues.Compare(a, b) >= 0 ? a : b);
        }

        public static BsonDocument Project(BsonDocument doc, BsonDocument spec)
        {
            bool exclusion = spec.Any(e => e.Name != "_id" && (e.Value.IsBoolean || e.Value.IsNumeric) && !CValues.IsTrue(e.Value));
            bool keepId = !spec.Contains("_id") || CValues.IsTrue(spec["_id"]) || !(spec["_id"].IsBoolean || spec["_id"].IsNumeric);
            if (exclusion)
            {
                var result = (BsonDocument)doc.DeepClone();
                foreach (var element in spec)
                    if (!CValues.IsTrue(element.Value)) CUpdater.UnsetPath(result, element.Name);
                return result;
            }
            var output = new BsonDocument();
            if (keepId && doc.Contains("_id") && !spec.Contains("_id")) output["_id"] = doc["_id"];
            foreach (var element in spec)
            {
                if (element.Value.IsBoolean || element.Value.IsNumeric)
                {
                    if (!CValues.IsTrue(element.Value)) continue;
                    CopyPath(doc, output, element.Name);
                }
                else if (element.Name.EndsWith(".$"))
                {
                    CopyPath(doc, output, element.Name.Substring(0, element.Name.Length - 2));
                }
                else
                {
                    var value = CExpressions.Evaluate(element.Value, doc, null);
                    if (value != null) CUpdater.SetPath(output, element.Name, value);
                }
            }
            return output;
        }

        private static void CopyPath(BsonDocument source, BsonDocument target, string path)
        {
            int dot = path.IndexOf('.');
            if (dot < 0)
            {
                if (source.TryGetValue(path, out var value)) target[path] = value.DeepClone();
                return;
            }
            string head = path.Substring(0, dot);
            string rest = path.Substring(dot + 1);
            if (!source.TryGetValue(head, out var sub)) return;
            if (sub.IsBsonDocument)
            {
                var child = target.Contains(head) && target[head].IsBsonDocument ? target[head].AsBsonDocument : new BsonDocument();
                CopyPath(sub.AsBsonDocument, child, rest);
                target[head] = child;
            }
            else if (sub.IsBsonArray)
            {
                var array = new BsonArray();
                foreach (var item in sub.AsBsonArray)
                {
                    if (!item.IsBsonDocument) continue;
                    var child = new BsonDocument();
                    CopyPath(item.AsBsonDocument, child, rest);
                    array.Add(child);
                }
                target[head] = array;
            }
        }

        private static List<BsonDocument> Group(List<BsonDocument> docs, BsonDocument spec)
        {
            var groups = new List<KeyValuePair<BsonValue, List<BsonDocument>>>();
            foreach (var doc in docs)
            {
                var key = CExpressions.Evaluate(spec["_id"], doc, null) ?? BsonNull.Value;
                var group = groups.FirstOrDefault(g => CValues.Equal(g.Key, key));
                if (group.Key == null)
                {
                    group = new KeyValuePair<BsonValue, List<BsonDocument>>(key, new List<BsonDocument>());
                    groups.Add(group);
                }
                group.Value.Add(doc);
            }
            var result = new List<BsonDocument>();
            foreach (var group in groups)
            {
                var output = new BsonDocument("_id", group.Key);
                foreach (var field in spec)
                {
                    if (field.Name == "_id") continue;
                    var accumulator = field.Value.AsBsonDocument.GetElement(0);
                    var values = group.Value.Select(d => CExpressions.Evaluate(accumulator.Value, d, null)).ToList();
                    output[field.Name] = Accumulate(accumulator.Name, values, group.Value.Count);
                }
                result.Add(output);
            }
            return result;
        }

        private static BsonValue Accumulate(string name, List<BsonValue> values, int count)
        {
            var present = values.Where(v => v != null && !v.IsBsonNull).ToList();
            switch (name)
            {
                case "$sum":
                    {
                        BsonValue sum = 0;
                        foreach (var v in present.Where(CValues.IsNumber)) sum = CExpressions.Add(sum, v);
                        return sum;
                    }
                case "$count": return count;
                case "$avg": return present.Where(CValues.IsNumber).Any() ? (BsonValue)present.Where(CValues.IsNumber).Average(v => v.ToDouble()) : BsonNull.Value;
                case "$first": return values.FirstOrDefault() ?? BsonNull.Value;
                case "$last": return values.LastOrDefault() ?? BsonNull.Value;
                case "$min": return present.Count == 0 ? BsonNull.Value : present.Aggregate((a, b) => CValues.Compare(a, b) <= 0 ? a : b);
                case "$max": return present.Count == 0 ? BsonNull.Value : present.Aggregate((a, b) => CValues.Compare(a, b) >= 0 ? a : b);
                case "$push": return new BsonArray(values.Where(v => v != null));
                case "$addToSet":
                    {
                        var set = new BsonArray();
                        foreach (var v in values.Where(v => v != null))
                            if (!set.Any(s => CValues.Equal(s, v))) set.Add(v);
                        return set;
                    }
                default:
                    throw new CCommandException(15952, "unknown group operator '" + name + "'");
            }
        }

        private static List<BsonDocument> Unwind(List<BsonDocument> docs, BsonValue arg)
        {
            string path = (arg.IsString ? arg.AsString : arg["path"].AsString).Substring(1);
            bool preserve = arg.IsBsonDocument && arg.AsBsonDocument.GetValue("preserveNullAndEmptyArrays", false).ToBoolean();
            string indexField = arg.IsBsonDocument && arg.AsBsonDocument.Contains("includeArrayIndex") ? arg["includeArrayIndex"].AsString : null;
            var result = new List<BsonDocument>();
            foreach (var doc in docs)
            {
                var value = CUpdater.GetPath(doc, path);
                if (value != null && value.IsBsonArray && value.AsBsonArray.Count > 0)
                {
                    var array = value.AsBsonArray;
                    for (int i = 0; i < array.Count; i++)
                    {
                        var copy = (BsonDocument)doc.DeepClone();
                        CUpdater.SetPath(copy, path, array[i].DeepClone());
                        if (indexField != null) copy[indexField] = (long)i;
                        result.Add(copy);
                    }
                }
                else if (value != null && !value.IsBsonArray && !value.IsBsonNull)
                {
                    var copy = (BsonDocument)doc.DeepClone();
                    if (indexField != null) copy[indexField] = BsonNull.Value;
                    result.Add(copy);
                }
                else if (preserve)
                {
                    var copy = (BsonDocument)doc.DeepClone();
                    if (indexField != null) copy[indexField] = BsonNull.Value;
                    result.Add(copy);
                }
            }
            return result;
        }
    }
}
