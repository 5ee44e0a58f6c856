/*
 * Lists the twelve telephone keypad keys as SDtmf values that pair a numeric Code with the text
 * shown for that key.
 */
namespace ZenvoTec.Structs
{
    /// <summary>
    /// A default SDtmf has Code 0 but a null Display, so Code alone cannot tell it apart from
    /// DTMF_0.
    /// </summary>
    public struct SDtmf
    {
        /// <summary>
        /// Each digit uses its own value as its code; star and sharp continue the sequence as 10
        /// and 11, giving codes 0 through 11.
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// A single-character label; only the two symbol keys show something other than their code,
        /// for example Code 10 shows "*".
        /// </summary>
        public string Display { get; set; }

        public static SDtmf DTMF_0 = new SDtmf {
            Code = 0,
            Display = "0"
        };

        public static SDtmf DTMF_1 = new SDtmf
        {
            Code = 1,
            Display = "1"
        };

        public static SDtmf DTMF_2 = new SDtmf
        {
            Code = 2,
            Display = "2"
        };

        public static SDtmf DTMF_3 = new SDtmf
        {
            Code = 3,
            Display = "3"
        };

        public static SDtmf DTMF_4 = new SDtmf
        {
            Code = 4,
            Display = "4"
        };

        public static SDtmf DTMF_5 = new SDtmf
        {
            Code = 5,
            Display = "5"
        };

        public static SDtmf DTMF_6 = new SDtmf
        {
            Code = 6,
            Display = "6"
        };

        public static SDtmf DTMF_7 = new SDtmf
        {
            Code = 7,
            Display = "7"
        };

        public static SDtmf DTMF_8 = new SDtmf
        {
            Code = 8,
            Display = "8"
        };

        public static SDtmf DTMF_9 = new SDtmf
        {
            Code = 9,
            Display = "9"
        };

        public static SDtmf DTMF_Star = new SDtmf
        {
            Code = 10,
            Display = "*"
        };

        public static SDtmf DTMF_Sharp = new SDtmf
        {
            Code = 11,
            Display = "#"
        };
    }
}
