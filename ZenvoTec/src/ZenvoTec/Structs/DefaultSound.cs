/*
 * Names a fixed set of built-in sounds, each a static DefaultSound whose Value is a dotted
 * resource path to an mp3 file. There is one sound per DTMF key, including star and hash, plus a
 * short bip. The struct only stores the path string and does nothing with it.
 */
using ZenvoTec.Interfaces;

namespace ZenvoTec.Structs
{
    public struct DefaultSound : IDefaultSound
    {
        /// <summary>
        /// These are value types, so copying one into a local gives an independent copy, and
        /// changing Value there leaves the static field unchanged.
        /// </summary>
        public static DefaultSound DTMF_0 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.zero.mp3"
        };

        public static DefaultSound DTMF_1 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.one.mp3"
        };

        public static DefaultSound DTMF_2 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.two.mp3"
        };

        public static DefaultSound DTMF_3 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.three.mp3"
        };

        public static DefaultSound DTMF_4 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.four.mp3"
        };

        public static DefaultSound DTMF_5 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.five.mp3"
        };

        public static DefaultSound DTMF_6 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.six.mp3"
        };

        public static DefaultSound DTMF_7 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.seven.mp3"
        };

        public static DefaultSound DTMF_8 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.eight.mp3"
        };

        public static DefaultSound DTMF_9 = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.nine.mp3"
        };

        public static DefaultSound DTMF_Star = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.star.mp3"
        };

        /// <summary>
        /// Sharp uses the hash file, matching the # key.
        /// </summary>
        public static DefaultSound DTMF_Sharp = new DefaultSound
        {
            Value = "IxlaTec.Sounds.dtmf.hash.mp3"
        };

        public static DefaultSound Bip = new DefaultSound
        {
            Value = "IxlaTec.Sounds.bip.mp3"
        };

        /// <summary>
        /// Holds the dotted path; default(DefaultSound) leaves it null.
        /// </summary>
        public string Value { get; set; }
    }
}
