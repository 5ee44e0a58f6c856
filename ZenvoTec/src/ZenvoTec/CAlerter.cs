/*
 * Groups alert settings: a VIP flag, two content lists that start empty instead of null, and
 * optional column and disposition values.
 */
using System.Collections.Generic;

namespace ZenvoTec
{
    public class CAlerter
    {
        public bool IsVip { get; set; }
        public List<CAlerterContent> CustomInfos { get; set; } = new List<CAlerterContent>();
        public List<CAlerterContent> LinkInfos { get; set; } = new List<CAlerterContent>();
        public int? Column { get; set; }
        public bool? SmartDisposition { get; set; }
    }
}
