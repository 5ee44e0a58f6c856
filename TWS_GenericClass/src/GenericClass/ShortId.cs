/*
 * Builds random identifiers from a shared static alphabet and a shared static Random. Generate
 * picks each character uniformly from the alphabet, which can be extended with digits and "_-".
 * SetCharacters replaces the alphabet, SetSeed makes sequences repeatable, and Reset restores both
 * defaults, which the static constructor also sets.
 */
using System;
using System.Text;

namespace Telvirex.TWS.GenericClass
{
    public class ShortId
    {
        static Random random;
        static string chars;

        public static string Generate(bool useNumbers = false, bool useSpecial = true)
        {
            // Random.Next's upper bound is exclusive, so the length is 7 to 14 characters.
            int length = random.Next(7, 15);
            return Generate(useNumbers, useSpecial, length);
        }

        public static string Generate(bool useNumbers, bool useSpecial, int length)
        {
            var sb = new StringBuilder(chars);

            if (useNumbers) sb.Append("0123456789");
            if (useSpecial) sb.Append("_-");

            var str = sb.ToString();

            // A length of zero gives an empty string, and a negative length throws when the array
            // is created.
            var id = new char[length];

            for (int i = 0; i < length; i++)
            {
                var rn = random.Next(0, str.Length);
                id[i] = str[rn];
            }

            return new string(id);
        }

        public static string Generate(int length)
        {
            return Generate(false, true, length);
        }

        public static void SetCharacters(string characters)
        {
            if (string.IsNullOrWhiteSpace(characters))
                throw new ArgumentException("String with characters cannot be null or empty.");

            // Digits 0 to 3 are stripped before the length check, so a 22-character string
            // containing four of them fails with 18 left.
            characters = characters.Replace("0", "");
            characters = characters.Replace("1", "");
            characters = characters.Replace("2", "");
            characters = characters.Replace("3", "");

            if (characters.Length < 20)
            {
                throw new InvalidOperationException(
                    "String with characters must have a length of more than 20 after removing special symbols, numbers and duplicates."
                    );
            }

            chars = characters;
        }

        public static void SetSeed(int seed)
        {
            random = new Random(seed);
        }

        public static void Reset()
        {
            random = new Random();
            chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        }

        static ShortId()
        {
            random = new Random();
            chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        }
    }
}
