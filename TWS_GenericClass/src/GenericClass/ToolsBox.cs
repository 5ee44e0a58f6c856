/*
 * Static converters between strings and byte arrays for digit strings, DTMF keys and dotted IPv4
 * addresses. The byte-array methods write into a caller-supplied array by index and do not resize
 * it, so it must be at least as long as the input.
 */
using System;
using TWS_Sockets;


namespace Telvirex.TWS.GenericClass
{
    public class ToolsBox
    {
		public static string ByteToString(byte[] sByte)
        {
            // Each byte's decimal text is appended with no separator, e.g. {1, 2, 15} gives
            // "1215".
            string sString = "";
            for (int i = 0; i < sByte.Length; i++)
            {
                sString += sByte[i].ToString();
            }

            return sString;
        }

        public static void ByteToString(out string szString, ref byte[] sByte)
        {
            szString = "";
            for (int i=0; i<sByte.Length; i++)
            {
                szString += sByte[i].ToString();
            }

        }

		public static void StringToByte(string szString, ref byte[] sByte)
        {
            for (int i = 0; i < szString.Length; i++)
            {
                // Digits become their numeric value, '#' becomes 14 and '*' becomes 15; any other
                // character leaves that slot unchanged.
                if (Char.IsDigit(szString[i]))
                {                   
                    sByte[i] = Convert.ToByte(szString[i].ToString());
                }
                else if (szString[i] == '#')
                {
                    sByte[i] = 14;
                }
                else if (szString[i] == '*')
                {
                    sByte[i] = 15;
                }
            }
        }

        public static void StringToByte2(string szString, ref byte[] sByte)
        {
            char[] str = szString.ToCharArray();

            for (int i = 0; i < szString.Length; i++)
            {
                if (Char.IsDigit(szString[i]))
                {
                    // Convert.ToByte on a char yields its character code, so '5' stores 53, unlike
                    // StringToByte which stores 5.
                    sByte[i] = Convert.ToByte(str[i]);
                }
            }
        }

        public static int IpToByte(string Ip, ref byte[] pszIp)
        {
            int i;
            int Pos = 0;

            // Null or empty input returns -1 and leaves the array untouched; otherwise the loop
            // reads four octets and returns 4.
            if (String.IsNullOrEmpty(Ip))
            {
                return -1;
            }

            for (i = 0; i < 4; i++)
            {
                int j = Ip.IndexOf('.', Pos + 1);
                if (j > 0)
                {
                    // Convert.ToByte throws on non-numeric text or values above 255.
                    pszIp[i] = Convert.ToByte(Ip.Substring(Pos, j - Pos));
                }
                else
                {
                    pszIp[i] = Convert.ToByte(Ip.Substring(Pos, Ip.Length - Pos));
                }

                Pos = j + 1;
            }

            return i;
        }

        public static string IpToString(ref byte[] octs)
        {
            int i;
            string Ip = "";

            for (i=0; i<octs.Length; i++)
            {
                Ip += Convert.ToString(Convert.ToString(octs[i]));
                if (i<octs.Length-1)
                {
                    Ip += ".";
                }
            }

            return Ip;
        }

        public static void StringToDTMF(string szString, ref byte[] sByte)
        {
            for (int i = 0; i < szString.Length; i++)
            {
                char ch = szString[i];
                // Maps DTMF keys: digits to 0-9, A-D to 10-13, '#' to 14 and '*' to 15; other
                // characters leave the slot unchanged.
                switch (ch)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9': 
                        sByte[i] = Convert.ToByte(szString[i].ToString()); 
                        break;

                    case 'A': 
                        sByte[i] = 10; 
                        break;

                    case 'B': 
                        sByte[i] = 11; 
                        break;

                    case 'C': 
                        sByte[i] = 12; 
                        break;

                    case 'D': 
                        sByte[i] = 13; 
                        break;

                    case '#': 
                        sByte[i] = 14; 
                        break;

                    case '*': 
                        sByte[i] = 15; 
                        break;
                                        
                    default:
                        break;
                } 
            }
        }
    }
}
