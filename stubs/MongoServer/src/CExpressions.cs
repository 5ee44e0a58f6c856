// Stand-in for a MongoDB server, for this project's tests and runs: aggregation expressions, the part
// of them that the driver's LINQ provider renders for this project's queries ($size, $toLower,
// comparisons, $cond, $map, $filter, ...). A missing value is returned as null (not BsonNull).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public static class CExpressions
    {
        public static BsonValue Evaluate(BsonValue expr, BsonDocument doc, Dictionary<string, BsonValue> vars)
        {
            if (expr.IsString)
            {
                string s = expr.AsString;
                if (s.StartsWith("$$"))
                {
                    string name = s.Substring(2);
                    string rest = null;
                    int dot = name.IndexOf('.');
                    if (dot >= 0) { rest = name.Substring(dot + 1); name = name.Substring(0, dot); }
                    BsonValue root;
                    if (name == "ROOT" || name == "CURRENT") root = doc;
                    else if (name == "REMOVE") return null;
                    else if (vars == null || !vars.TryGetValue(name, out root)) throw new CCommandException(17276, "Use of undefined variable: " + name);
                    return rest == null ? root : FieldPath(root, rest.Split('.'), 0);
                }
                if (s.StartsWith("$"))
                    return FieldPath(doc, s.Substring(1).Split('.'), 0);
                return expr;
            }
            if (expr.IsBsonArray)
                return new BsonArray(expr.AsBsonArray.Select(e => Evaluate(e, doc, vars) ?? BsonNull.Value));
            if (expr.IsBsonDocument)
            {
                var d = expr.AsBsonDocument;
                if (d.ElementCount == 1 && d.GetElement(0).Name.StartsWith("$"))
                    return Operator(d.GetElement(0).Name, d[0], doc, vars);
                var result = new BsonDocument();
                foreach (var element in d)
                {
                    var value = Evaluate(element.Value, doc, vars);
                    if (value != null) result[element.Name] = value;
                }
                return result;
            }
            return expr;
        }

        private static BsonValue FieldPath(BsonValue current, string[] parts, int i)
        {
            if (i == parts.Length) return current;
            if (current == null) return null;
            if (current.IsBsonDocument)
                return current.AsBsonDocument.TryGetValue(parts[i], out var next) ? FieldPath(next, parts, i + 1) : null;
            if (current.IsBsonArray)
            {
                var result = new BsonArray();
                foreach (var item in current.AsBsonArray)
                {
                    if (!item.IsBsonDocument && !item.IsBsonArray) continue;
                    var value = FieldPath(item, parts, i);
                    if (value != null) result.Add(value);
                }
                return result;
            }
            return null;
        }

        private static List<BsonValue> Args(BsonValue arg, BsonDocument doc, Dictionary<string, BsonValue> vars)
        {
            if (arg.IsBsonArray) return arg.AsBsonArray.Select(a => Evaluate(a, doc, vars)).ToList();
            return new List<BsonValue> { Evaluate(arg, doc, vars) };
        }

        private static bool IsNullish(BsonValue v) => v == null || v.IsBsonNull || v.IsBsonUndefined;

        public static BsonValue Add(BsonValue a, BsonValue b)
        {
            if (a.IsBsonDateTime) return new BsonDateTime(a.AsBsonDateTime.MillisecondsSinceEpoch + b.ToInt64());
            if (a.IsDecimal128 || b.IsDecimal128) return new BsonDecimal128(a.ToDecimal() + b.ToDecimal());
            if (a.IsDouble || b.IsDouble) return new BsonDouble(a.ToDouble() + b.ToDouble());
            long sum = a.ToInt64() + b.ToInt64();
            if (a.IsInt64 || b.IsInt64 || sum > int.MaxValue || sum < int.MinValue) return new BsonInt64(sum);
            return new BsonInt32((int)sum);
        }

        private static BsonValue Operator(string op, BsonValue arg, BsonDocument doc, Dictionary<string, BsonValue> vars)
        {
            switch (op)
            {
                case "$literal": return arg;
                case "$size":
                    {
                        var v = Args(arg, doc, vars)[0];
                        if (v == null || !v.IsBsonArray) throw new CCommandException(17124, "The argument to $size must be an array");
                        return v.AsBsonArray.Count;
                    }
                case "$toLower":
                case "$toUpper":
                    {
                        var v = Args(arg, doc, vars)[0];
                        if (IsNullish(v)) return "";
                        string s = v.IsString ? v.AsString : v.ToString();
                        return op == "$toLower" ? s.ToLowerInvariant() : s.ToUpperInvariant();
                    }
                case "$eq":
                case "$ne":
                case "$gt":
                case "$gte":
                case "$lt":
                case "$lte":
                case "$cmp":
                    {
                        var a = Args(arg, doc, vars);
                        int c = CValues.Compare(a[0] ?? BsonNull.Value, a[1] ?? BsonNull.Value);
                        switch (op)
                        {
                            case "$eq": return c == 0;
                            case "$ne": return c != 0;
                            case "$gt": return c > 0;
                            case "$gte": return c >= 0;
                            case "$lt": return c < 0;
                            case "$lte": return c <= 0;
                            default: return Math.Sign(c);
                        }
                    }
                case "$and": return arg.AsBsonArray.All(a => CValues.IsTrue(Evaluate(a, doc, vars)));
                case "$or": return arg.AsBsonArray.Any(a => CValues.IsTrue(Evaluate(a, doc, vars)));
                case "$not": return !CValues.IsTrue(Args(arg, doc, vars)[0]);
                case "$in":
                    {
                        var a = Args(arg, doc, vars);
                        if (a[1] == null || !a[1].IsBsonArray) throw new CCommandException(40081, "$in requires an array as a second argument");
                        return a[1].AsBsonArray.Any(v => CValues.Equal(v, a[0] ?? BsonNull.Value));
                    }
                case "$cond":
                    {
                        BsonValue test, then, otherwise;
                        if (arg.IsBsonArray) { test = arg[0]; then = arg[1]; otherwise = arg[2]; }
                        else { test = arg["if"]; then = arg["then"]; otherwise = arg["else"]; }
                        return CValues.IsTrue(Evaluate(test, doc, vars)) ? Evaluate(then, doc, vars) : Evaluate(otherwise, doc, vars);
                    }
                case "$ifNull":
                    {
                        foreach (var a in arg.AsBsonArray)
                        {
                            var v = Evaluate(a, doc, vars);
                            if (!IsNullish(v)) return v;
                        }
                        return Evaluate(arg.AsBsonArray.Last(), doc, vars);
                    }
                case "$arrayElemAt":
                    {
                        var a = Args(arg, doc, vars);
                        if (IsNullish(a[0])) return BsonNull.Value;
                        var array = a[0].AsBsonArray;
                        int index = a[1].ToInt32();
                        if (index < 0) index += array.Count;
                        return index >= 0 && index < array.Count ? array[index] : null;
                    }
                case "$first":
                case "$last":
                    {
                        var v = Args(arg, doc, vars)[0];
                        if (IsNullish(v)) return BsonNull.Value;
                        var array = v.AsBsonArray;
                        if (array.Count == 0) return null;
                        return op == "$first" ? array[0] : array[array.Count - 1];
                    }
                case "$isArray":
                    {
                        var v = Args(arg, doc, vars)[0];
                        return v != null && v.IsBsonArray;
                    }
                case "$concat":
                    {
                        var a = Args(arg, doc, vars);
                        if (a.Any(IsNullish)) return BsonNull.Value;
                        return string.Concat(a.Select(v => v.AsString));
                    }
                case "$concatArrays":
                    {
                        var a = Args(arg, doc, vars);
                        if (a.Any(IsNullish)) return BsonNull.Value;
                        var result = new BsonArray();
                        foreach (var v in a) result.AddRange(v.AsBsonArray);
                        return result;
                    }
                case "$add":
                    {
                        var a = Args(arg, doc, vars);
                        if (a.Any(IsNullish)) return BsonNull.Value;
                        return a.Aggregate(Add);
                    }
                case "$subtract":
                    {
                        var a = Args(arg, doc, vars);
                        if (a.Any(IsNullish)) return BsonNull.Value;
                        if (a[0].IsBsonDateTime && a[1].IsBsonDateTime) return a[0].AsBsonDateTime.MillisecondsSinceEpoch - a[1].AsBsonDateTime.MillisecondsSinceEpoch;
                        if (a[1].IsBsonDateTime) throw new CCommandException(16556, "cant $subtract a date from a number");
                        var negated = a[1].IsDouble ? (BsonValue)(-a[1].ToDouble()) : a[1].IsDecimal128 ? (BsonValue)new BsonDecimal128(-a[1].ToDecimal()) : a[1].IsInt64 ? (BsonValue)(-a[1].ToInt64()) : -a[1].ToInt32();
                        return Add(a[0], negated);
                    }
                case "$sum":
                case "$max":
                case "$min":
                case "$avg":
                    {
                        var a = Args(arg, doc, vars);
                        var values = (a.Count == 1 && a[0] != null && a[0].IsBsonArray ? a[0].AsBsonArray.ToList() : a).Where(v => !IsNullish(v)).ToList();
                        if (op == "$sum") return values.Where(CValues.IsNumber).Aggregate((BsonValue)0, Add);
                        if (values.Count == 0) return BsonNull.Value;
                        if (op == "$avg") return values.Where(CValues.IsNumber).Average(v => v.ToDouble());
                        return op == "$max" ? values.Aggregate((x, y) => CValues.Compare(x, y) >= 0 ? x : y) : values.Aggregate((x, y) => CValues.Compare(x, y) <= 0 ? x : y);
                    }
                case "$map":
                case "$filter":
                    {
                        var input = Evaluate(arg["input"], doc, vars);
                        if (IsNullish(input)) return BsonNull.Value;
                        string name = arg.AsBsonDocument.GetValue("as", "this").AsString;
                        var scope = vars == null ? new Dictionary<string, BsonValue>() : new Dictionary<string, BsonValue>(vars);
                        var result = new BsonArray();
                        foreach (var item in input.AsBsonArray)
                        {
                            scope[name] = item;
                            if (op == "$map") result.Add(Evaluate(arg["in"], doc, scope) ?? BsonNull.Value);
                            else if (CValues.IsTrue(Evaluate(arg["cond"], doc, scope))) result.Add(item);
                        }
                        if (op == "$filter" && arg.AsBsonDocument.Contains("limit"))
                            return new BsonArray(result.Take(Evaluate(arg["limit"], doc, vars).ToInt32()));
                        return result;
                    }
                case "$reduce":
                    {
                        var input = Evaluate(arg["input"], doc, vars);
                        if (IsNullish(input)) return BsonNull.Value;
                        var scope = vars == null ? new Dictionary<string, BsonValue>() : new Dictionary<string, BsonValue>(vars);
                        var value = Evaluate(arg["initialValue"], doc, vars);
                        foreach (var item in input.AsBsonArray)
                        {
                            scope["this"] = item;
                            scope["value"] = value;
                            value = Evaluate(arg["in"], doc, scope);
                        }
                        return value;
                    }
                case "$anyElementTrue":
                    return Args(arg, doc, vars)[0].AsBsonArray.Any(CValues.IsTrue);
                case "$allElementsTrue":
                    return Args(arg, doc, vars)[0].AsBsonArray.All(CValues.IsTrue);
                case "$setIsSubset":
                    {
                        var a = Args(arg, doc, vars);
                        return a[0].AsBsonArray.All(x => a[1].AsBsonArray.Any(y => CValues.Equal(x, y)));
                    }
                case "$setIntersection":
                    {
                        var a = Args(arg, doc, vars);
                        var result = new BsonArray();
                        foreach (var x in a[0].AsBsonArray)
                            if (a.Skip(1).All(other => other.AsBsonArray.Any(y => CValues.Equal(x, y))) && !result.Any(r => CValues.Equal(r, x))) result.Add(x);
                        return result;
                    }
                case "$strLenCP":
                    return new StringInfo(Args(arg, doc, vars)[0].AsString).LengthInTextElements;
                case "$indexOfCP":
                    {
                        var a = Args(arg, doc, vars);
                        if (IsNullish(a[0])) return BsonNull.Value;
                        int start = a.Count > 2 ? a[2].ToInt32() : 0;
                        return a[0].AsString.IndexOf(a[1].AsString, start, StringComparison.Ordinal);
                    }
                case "$substrCP":
                    {
                        var a = Args(arg, doc, vars);
                        if (IsNullish(a[0])) return "";
                        string s = a[0].AsString;
                        int start = Math.Min(a[1].ToInt32(), s.Length);
                        return s.Substring(start, Math.Min(a[2].ToInt32(), s.Length - start));
                    }
                case "$strcasecmp":
                    {
                        var a = Args(arg, doc, vars);
                        return Math.Sign(string.Compare((a[0] ?? "").ToString(), (a[1] ?? "").ToString(), StringComparison.OrdinalIgnoreCase));
                    }
                case "$toString":
                    {
                        var v = Args(arg, doc, vars)[0];
                        if (IsNullish(v)) return BsonNull.Value;
                        return v.IsString ? v : (BsonValue)v.ToString();
                    }
                case "$getField":
                    {
                        string field = arg.IsString ? arg.AsString : Evaluate(arg["field"], doc, vars).AsString;
                        var input = arg.IsBsonDocument && arg.AsBsonDocument.Contains("input") ? Evaluate(arg["input"], doc, vars) : doc;
                        return input != null && input.IsBsonDocument && input.AsBsonDocument.TryGetValue(field, out var v) ? v : null;
                    }
                case "$mergeObjects":
                    {
                        var result = new BsonDocument();
                        foreach (var v in Args(arg, doc, vars))
                            if (v != null && v.IsBsonDocument) result.Merge(v.AsBsonDocument, true);
                        return result;
                    }
                case "$type":
                    {
                        var v = Args(arg, doc, vars)[0];
                        if (v == null) return "missing";
                        switch (v.BsonType)
                        {
                            case BsonType.Double: return "double";
                            case BsonType.String: return "string";
                            case BsonType.Document: return "object";
                            case BsonType.Array: return "array";
                            case BsonType.Binary: return "binData";
                            case BsonType.ObjectId: return "objectId";
                            case BsonType.Boolean: return "bool";
                            case BsonType.DateTime: return "date";
                            case BsonType.Null: return "null";
                            case BsonType.Int32: return "int";
                            case BsonType.Int64: return "long";
                            case BsonType.Decimal128: return "decimal";
                            default: return v.BsonType.ToString();
                        }
                    }
                default:
                    throw new CCommandException(168, "Unrecognized expression '" + op + "'");
            }
        }
    }
}
