// Stand-in for a MongoDB server, for this project's tests and runs: query filters ($and, $or, $nor,
// $expr, $eq, $ne, $gt, $gte, $lt, $lte, $in, $nin, $exists, $regex, $elemMatch, $size, $all, $not).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MongoDB.Bson;

namespace MongoServer
{
    public static class CMatcher
    {
        public static bool Matches(BsonDocument doc, BsonDocument filter)
        {
            foreach (var element in filter)
            {
                switch (element.Name)
                {
                    case "$and":
                        if (!element.Value.AsBsonArray.All(f => Matches(doc, f.AsBsonDocument))) return false;
                        break;
                    case "$or":
                        if (!element.Value.AsBsonArray.Any(f => Matches(doc, f.AsBsonDocument))) return false;
                        break;
                    case "$nor":
                        if (element.Value.AsBsonArray.Any(f => Matches(doc, f.AsBsonDocument))) return false;
                        break;
                    case "$expr":
                        if (!CValues.IsTrue(CExpressions.Evaluate(element.Value, doc, null))) return false;
                        break;
                    case "$comment":
                        break;
                    default:
                        if (!MatchField(doc, element.Name, element.Value)) return false;
                        break;
                }
            }
            return true;
        }

        private static bool IsOperatorDocument(BsonValue value)
        {
            return value.IsBsonDocument && value.AsBsonDocument.ElementCount > 0 && value.AsBsonDocument.GetElement(0).Name.StartsWith("$");
        }

        public static bool MatchField(BsonValue doc, string path, BsonValue condition)
        {
            var leaves = CValues.Resolve(doc, path);
            return MatchLeaves(leaves, condition);
        }

        /// <summary>A condition (an operator document or a value) against the values a path reached.</summary>
        public static bool MatchLeaves(List<BsonValue> leaves, BsonValue condition)
        {
            if (IsOperatorDocument(condition))
            {
                var ops = condition.AsBsonDocument;
                foreach (var op in ops)
                {
                    if (!MatchOperator(leaves, op.Name, op.Value, ops)) return false;
                }
                return true;
            }
            if (condition.IsBsonRegularExpression)
                return CValues.Expand(leaves).Any(v => RegexMatch(v, condition.AsBsonRegularExpression));
            return EqualsAny(leaves, condition);
        }

        private static bool EqualsAny(List<BsonValue> leaves, BsonValue value)
        {
            if (value.IsBsonNull)
                return leaves.Count == 0 || CValues.Expand(leaves).Any(v => v.IsBsonNull || v.IsBsonUndefined);
            return CValues.Expand(leaves).Any(v => CValues.Equal(v, value));
        }

        private static bool RegexMatch(BsonValue value, BsonRegularExpression regex)
        {
            if (!value.IsString) return false;
            var options = RegexOptions.None;
            foreach (char c in regex.Options)
            {
                if (c == 'i') options |= RegexOptions.IgnoreCase;
                else if (c == 'm') options |= RegexOptions.Multiline;
                else if (c == 's') options |= RegexOptions.Singleline;
                else if (c == 'x') options |= RegexOptions.IgnorePatternWhitespace;
            }
            return Regex.IsMatch(value.AsString, regex.Pattern, options);
        }

        private static bool MatchOperator(List<BsonValue> leaves, string op, BsonValue arg, BsonDocument ops)
        {
            switch (op)
            {
                case "$eq":
                    return EqualsAny(leaves, arg);
                case "$ne":
                    return !EqualsAny(leaves, arg);
                case "$gt":
                case "$gte":
                case "$lt":
                case "$lte":
                    return CValues.Expand(leaves).Any(v =>
                    {
                        if (CValues.TypeRank(v) != CValues.TypeRank(arg)) return false;
                        int c = CValues.Compare(v, arg);
                        return op == "$gt" ? c > 0 : op == "$gte" ? c >= 0 : op == "$lt" ? c < 0 : c <= 0;
                    });
                case "$in":
                    return arg.AsBsonArray.Any(a => a.IsBsonRegularExpression
                        ? CValues.Expand(leaves).Any(v => RegexMatch(v, a.AsBsonRegularExpression))
                        : EqualsAny(leaves, a));
                case "$nin":
                    return !MatchOperator(leaves, "$in", arg, ops);
                case "$exists":
                    return (leaves.Count > 0) == CValues.IsTrue(arg);
                case "$regex":
                    {
                        var regex = arg.IsBsonRegularExpression ? arg.AsBsonRegularExpression
                            : new BsonRegularExpression(arg.AsString, ops.GetValue("$options", "").AsString);
                        if (arg.IsBsonRegularExpression && ops.Contains("$options"))
                            regex = new BsonRegularExpression(regex.Pattern, ops["$options"].AsString);
                        return CValues.Expand(leaves).Any(v => RegexMatch(v, regex));
                    }
                case "$options":
                    return true;
                case "$size":
                    return leaves.Any(v => v.IsBsonArray && v.AsBsonArray.Count == arg.ToInt32());
                case "$all":
                    {
                        var values = arg.AsBsonArray;
                        if (values.Count == 0) return false;
                        return values.All(a => IsOperatorDocument(a) && a.AsBsonDocument.GetElement(0).Name == "$elemMatch"
                            ? MatchOperator(leaves, "$elemMatch", a[0], a.AsBsonDocument)
                            : EqualsAny(leaves, a));
                    }
                case "$elemMatch":
                    {
                        var sub = arg.AsBsonDocument;
                        bool operatorsOnly = sub.ElementCount > 0 && sub.All(e => e.Name.StartsWith("$") && e.Name != "$and" && e.Name != "$or" && e.Name != "$nor" && e.Name != "$expr");
                        return leaves.Any(v => v.IsBsonArray && v.AsBsonArray.Any(item => operatorsOnly
                            ? MatchLeaves(new List<BsonValue> { item }, sub)
                            : item.IsBsonDocument && Matches(item.AsBsonDocument, sub)));
                    }
                case "$not":
                    return !MatchLeaves(leaves, arg);
                case "$type":
                    return CValues.Expand(leaves).Any(v => TypeMatches(v, arg));
                default:
                    throw new CCommandException(2, "unknown operator: " + op);
            }
        }

        private static bool TypeMatches(BsonValue value, BsonValue type)
        {
            if (type.IsString)
            {
                switch (type.AsString)
                {
                    case "null": return value.IsBsonNull;
                    case "string": return value.IsString;
                    case "array": return value.IsBsonArray;
                    case "object": return value.IsBsonDocument;
                    case "bool": return value.IsBoolean;
                    case "number": return CValues.IsNumber(value);
                    default: return false;
                }
            }
            return (int)value.BsonType == type.ToInt32();
        }
    }
}
