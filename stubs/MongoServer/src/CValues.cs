// Stand-in for a MongoDB server, for this project's tests and runs: BSON value helpers (dotted paths,
// equality and the MongoDB order of values across types).
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public static class CValues
    {
        /// <summary>
        /// The values a dotted path reaches, walking into arrays of documents as MongoDB does. A final
        /// array is returned as it is (not expanded).
        /// </summary>
        public static List<BsonValue> Resolve(BsonValue root, string path)
        {
            var result = new List<BsonValue>();
            Resolve(root, path.Split('.'), 0, result);
            return result;
        }

        private static void Resolve(BsonValue current, string[] parts, int i, List<BsonValue> result)
        {
            if (i == parts.Length)
            {
                result.Add(current);
                return;
            }
            if (current.IsBsonDocument)
            {
                if (current.AsBsonDocument.TryGetValue(parts[i], out var next))
                    Resolve(next, parts, i + 1, result);
            }
            else if (current.IsBsonArray)
            {
                var array = current.AsBsonArray;
                if (int.TryParse(parts[i], out int index))
                {
                    if (index >= 0 && index < array.Count)
                        Resolve(array[index], parts, i + 1, result);
                    return;
                }
                foreach (var item in array)
                    if (item.IsBsonDocument)
                        Resolve(item, parts, i, result);
            }
        }

        /// <summary>The leaf values plus the elements of leaf arrays, what equality and comparisons look at.</summary>
        public static List<BsonValue> Expand(List<BsonValue> leaves)
        {
            var result = new List<BsonValue>();
            foreach (var leaf in leaves)
            {
                result.Add(leaf);
                if (leaf.IsBsonArray) result.AddRange(leaf.AsBsonArray);
            }
            return result;
        }

        public static bool IsNumber(BsonValue value)
        {
            return value.IsInt32 || value.IsInt64 || value.IsDouble || value.IsDecimal128;
        }

        /// <summary>Rank of a value's type in MongoDB's order of values of different types.</summary>
        public static int TypeRank(BsonValue value)
        {
            switch (value.BsonType)
            {
                case BsonType.MinKey: return 0;
                case BsonType.Undefined:
                case BsonType.Null: return 1;
                case BsonType.Int32:
                case BsonType.Int64:
                case BsonType.Double:
                case BsonType.Decimal128: return 2;
                case BsonType.String:
                case BsonType.Symbol: return 3;
                case BsonType.Document: return 4;
                case BsonType.Array: return 5;
                case BsonType.Binary: return 6;
                case BsonType.ObjectId: return 7;
                case BsonType.Boolean: return 8;
                case BsonType.DateTime: return 9;
                case BsonType.Timestamp: return 10;
                case BsonType.RegularExpression: return 11;
                case BsonType.MaxKey: return 13;
                default: return 12;
            }
        }

        public static bool Equal(BsonValue a, BsonValue b)
        {
            return TypeRank(a) == TypeRank(b) && Compare(a, b) == 0;
        }

        public static int Compare(BsonValue a, BsonValue b)
        {
            int ra = TypeRank(a), rb = TypeRank(b);
            if (ra != rb) return ra.CompareTo(rb);
            switch (ra)
            {
                case 1: return 0;
                case 2:
                    if (a.IsDecimal128 || b.IsDecimal128) return a.ToDecimal().CompareTo(b.ToDecimal());
                    if (a.IsDouble || b.IsDouble) return a.ToDouble().CompareTo(b.ToDouble());
                    return a.ToInt64().CompareTo(b.ToInt64());
                case 3: return string.CompareOrdinal(a.IsString ? a.AsString : a.ToString(), b.IsString ? b.AsString : b.ToString());
                case 4:
                    {
                        var da = a.AsBsonDocument;
                        var db = b.AsBsonDocument;
                        for (int i = 0; i < Math.Min(da.ElementCount, db.ElementCount); i++)
                        {
                            int c = Compare(da.GetElement(i).Value, db.GetElement(i).Value);
                            if (c != 0) return c;
                            c = string.CompareOrdinal(da.GetElement(i).Name, db.GetElement(i).Name);
                            if (c != 0) return c;
                        }
                        return da.ElementCount.CompareTo(db.ElementCount);
                    }
                case 5:
                    {
                        var xa = a.AsBsonArray;
                        var xb = b.AsBsonArray;
                        for (int i = 0; i < Math.Min(xa.Count, xb.Count); i++)
                        {
                            int c = Compare(xa[i], xb[i]);
                            if (c != 0) return c;
                        }
                        return xa.Count.CompareTo(xb.Count);
                    }
                case 6:
                    {
                        var ba = a.AsBsonBinaryData;
                        var bb = b.AsBsonBinaryData;
                        if (ba.Bytes.Length != bb.Bytes.Length) return ba.Bytes.Length.CompareTo(bb.Bytes.Length);
                        if (ba.SubType != bb.SubType) return ba.SubType.CompareTo(bb.SubType);
                        for (int i = 0; i < ba.Bytes.Length; i++)
                            if (ba.Bytes[i] != bb.Bytes[i]) return ba.Bytes[i].CompareTo(bb.Bytes[i]);
                        return 0;
                    }
                case 7: return a.AsObjectId.CompareTo(b.AsObjectId);
                case 8: return a.AsBoolean.CompareTo(b.AsBoolean);
                case 9: return a.AsBsonDateTime.MillisecondsSinceEpoch.CompareTo(b.AsBsonDateTime.MillisecondsSinceEpoch);
                default: return a.CompareTo(b);
            }
        }

        public static bool IsTrue(BsonValue value)
        {
            if (value == null || value.IsBsonNull || value.IsBsonUndefined) return false;
            if (value.IsBoolean) return value.AsBoolean;
            if (IsNumber(value)) return value.ToDouble() != 0;
            return true;
        }
    }
}
