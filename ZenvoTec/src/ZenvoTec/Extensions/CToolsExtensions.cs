using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using ZenvoTec.Tools;

namespace ZenvoTec.Extensions
{
    /// <summary>
    /// Text and collection helpers of the client (search without accents, number and JSON checks,
    /// lists turned into bound collections).
    /// </summary>
    public static partial class CToolsExtensions
    {
        /// <summary>
        /// The text with its accents removed ("Éléonore" gives "Eleonore"), so searches match either.
        /// </summary>
        public static string ConvertWithoutAccent(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;

            StringBuilder result = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) result.Append(c);
            }
            return result.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// True when the text is made of digits only.
        /// </summary>
        public static bool IsNumber(this string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>
        /// True when the text can be dialled: digits, with a leading + allowed and spaces, dots,
        /// dashes and brackets as separators.
        /// </summary>
        public static bool IsValidPhoneNumber(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;

            string number = text.Trim();
            if (number.StartsWith("+")) number = number.Substring(1);

            return number.Any(char.IsDigit) && number.All(c => char.IsDigit(c) || " .-()".IndexOf(c) >= 0);
        }

        /// <summary>
        /// True when the text is a JSON object or array.
        /// </summary>
        public static bool IsValidJson(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;

            string json = text.Trim();
            if (!(json.StartsWith("{") && json.EndsWith("}")) && !(json.StartsWith("[") && json.EndsWith("]"))) return false;

            try
            {
                JToken.Parse(json);
                return true;
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return false;
            }
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }

        /// <summary>
        /// A new TBase holding the TBase part of the object (its TBase properties copied).
        /// </summary>
        public static TBase GetThisBase<TBase>(this TBase item) where TBase : new()
        {
            return CTools.CopyObject<TBase, TBase>(item);
        }
    }
}
