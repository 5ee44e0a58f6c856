/*
 * Event data pairing a row object with its integer index.
 */
using System;

namespace QuabeNor
{
    public class RowEventArgs : EventArgs
    {
        public object Row { get; set; }
        public int Index { get; set; }
    }
}
