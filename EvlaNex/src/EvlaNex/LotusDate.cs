/*
 * Holds a pair of start and end dates.
 */
using System;

namespace EvlaNex
{
    internal class LotusDate
    {
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
    }
}
