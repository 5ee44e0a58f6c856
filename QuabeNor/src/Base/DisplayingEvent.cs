/*
 * Event data carrying one flag that says whether something is displaying.
 */
using System;

namespace QuabeNor.Base
{
    public class DisplayingEvent : EventArgs
    {
        public bool IsDisplaying { get; set; }
    }
}
