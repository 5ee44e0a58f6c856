/*
 * Keeps a static list of phone numbers, each tied to a key and an optional connection state and
 * direction, and answers whether a number is listed. Numbers pass through Normalize before they
 * are stored, removed or looked up, so different spellings of one line match. After Add, a number
 * sits under at most one key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TWS_Logger;

namespace ZenvoTec
{
    public class CBlacklist
    {
        /// <summary>
        /// Example: Add("a", "+33 1 23 45 67 89") stores "123456789" under "a". A later Add("b",
        /// "0123456789") normalizes to the same number, so the "a" entry is dropped and a "b" entry
        /// is added.
        /// </summary>
        public static void Add(string key, string number, string connectionState = "", string connectionDir = "")
        {
            number = Normalize(number);
            // Drops every entry with this number under another key first, so a number is kept
            // under at most one key and an entry of this key can be updated below.
            MakeCallBlacklist.Where(u => u.Number == number && u.Key != key).ToList().ForEach(u => MakeCallBlacklist.Remove(u));
            var item = MakeCallBlacklist.FirstOrDefault(u => u.Key == key);
            // An existing key keeps its single entry, with the number overwritten in place.
            if (item != null)
            {
                CLogger.Trace("Update blacklist : " + key + " - " + number + " - " + connectionState + " - " + connectionDir);
                item.Number = number;
                //Mise à jour que si non vide    
                if (!String.IsNullOrEmpty(connectionState))
                {
                    item.ConnectionState = connectionState;
                    item.ConnectionDirection = connectionDir;
                }
            }
            else
            {
                CLogger.Debug("Add in blacklist : " + key + " - " + number + " - " + connectionState + " - " + connectionDir);
                if (MakeCallBlacklist.Where(u => u.Number == number).Count() == 0)
                {
                    MakeCallBlacklist.Add(new CBlacklist()
                    {
                        Key = key,
                        Number = number,
                        ConnectionState = connectionState,
                        ConnectionDirection = connectionDir
                    });
                }
            }
        }
        public static void Remove(string number)
        {
            number = Normalize(number);
            CLogger.Debug("Remove from blacklist : " + number);
            MakeCallBlacklist.RemoveAll(u => u.Number == number);
        }
        /// <summary>
        /// Removes entries matching either the number or the key, not only those matching both.
        /// </summary>
        public static void Remove(string key, string number)
        {
            number = Normalize(number);
            CLogger.Debug("Remove from blacklist : " + key + " - " + number);
            MakeCallBlacklist.RemoveAll(u => u.Number == number);
            MakeCallBlacklist.RemoveAll(u => u.Key == key);
        }
        public static void Clear()
        {
            CLogger.Debug("Clear Blacklist");
            MakeCallBlacklist.Clear();
        }
        /// <summary>
        /// Compares normalized forms, so "+33123456789" and "0123456789" both match a stored
        /// "123456789".
        /// </summary>
        public static bool Contains(string number)
        {
            number = Normalize(number);
            bool result = MakeCallBlacklist.Where(u => u.Number == number).Count() > 0;
            CLogger.Trace("result : " + result.ToString());
            return result;
        }
        /// <summary>
        /// Ignores numbers; true when any entry has direction exactly "outgoing" and state exactly
        /// "delivered".
        /// </summary>
        public static bool ContainsDeliveredOut()
        {
            bool result = MakeCallBlacklist.Where(u => u.ConnectionDirection == "outgoing" && u.ConnectionState == "delivered").Count() > 0;
            CLogger.Trace("result : " + result.ToString());
            return result;
        }

        /// <summary>
        /// Shared by all static methods; changed by Add, Remove and Clear.
        /// </summary>
        public static List<CBlacklist> MakeCallBlacklist = new List<CBlacklist>();

        public String Key { get; set; }
        public String Number { get; set; }
        public String ConnectionState { get; set; }
        public String ConnectionDirection { get; set; }

        /// <summary>
        /// Returns "" for null or empty input. SIP or address-like values come back with sip:/sips:
        /// stripped. Anything else becomes a cleaned dial string cut to its last nine characters.
        /// </summary>
        public static string Normalize(string number)
        {   
            string result = "";

            if (String.IsNullOrEmpty(number))
                return "";

            // Example: "sip:1001@pbx" becomes "1001@pbx"; any value with "@" skips digit cleaning.
            if (number.IndexOf("@") >= 0 || number.IndexOf("sip:") == 0 || number.IndexOf("sips:") == 0)
            {
                number = number.Replace("sip:", String.Empty);
                number = number.Replace("sips:", String.Empty);
                return number;
            }

            // Keeps only digits, + * # and brackets, and turns square brackets into parentheses.
            number = Regex.Replace(number, @"[^\+\*\#\(\)\[\]0123456789]", "");
            number = number.Replace('[', '(').Replace(']', ')');

            for (int i = 0; i < number.Length; i++)
            {
                // + * # survive only at index 0 and parentheses only after it, so "(01)+2" becomes
                // "01)2".
                if (char.IsDigit(number[i]) || (number[i] == '+' && i == 0) || (number[i] == '*' && i == 0) || (number[i] == '#' && i == 0) || (number[i] == '(' && i > 0) || (number[i] == ')' && i > 0))
                    result += number[i];
            }

            if (isValidEmail(result))
                return result;

            // Example: "+33(0)123456789" has 15 characters, so only "123456789" is kept; shorter
            // results stay whole.
            if (result.Length > 9)
                result = result.Substring(result.Length - 9);

            return result;
        }
        private static bool isValidEmail(string strIn)
        {
            // Return true if strIn is in valid e-mail format.
            return Regex.IsMatch(strIn,
                   @"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$"
            );
        }
    }
}
