/*
 * Pairs a runtime Type with an integer count and holds nothing else.
 */
using System;

namespace ZenvoTec.Messenger
{
    public class CDebugInfos
    {
        public Type Type { get; set; }
        public int Count { get; set; }
    }
}
