using System.Linq;

namespace RaldaNo
{
    public static partial class CTools
    {
        /// <summary>
        /// A device number without the separators written before its first digit (blanks, '-',
        /// '.', '/'), e.g. " -0123" gives "0123". Null stays null.
        /// </summary>
        public static string RemoveBeginPhoneSeparator(string number)
        {
            return number?.TrimStart(' ', '-', '.', '/');
        }

        /// <summary>
        /// A device number that is an emergency number (112, 911, 999) is removed (empty), so no
        /// user device takes it; any other number is kept. Null stays null.
        /// </summary>
        public static string RemoveEmergencyNumbers(string number)
        {
            if (number == null) return null;
            return new[] { "112", "911", "999" }.Contains(number.Trim()) ? string.Empty : number;
        }
    }
}
