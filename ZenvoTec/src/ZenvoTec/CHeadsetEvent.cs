/*
 * Plain pair of an EHeadsetEvent kind and a cnid string.
 */
using ZenvoTec.Enums;

namespace ZenvoTec
{
    public class CHeadsetEvent
    {
        public EHeadsetEvent headsetEvent { get; set; }
        public string cnid { get; set; }
    }
}
