using System;

namespace DradeNix
{
    /// <summary>Completed event of MyDoubleAnimation: carries the state given to its constructor.</summary>
    internal class MyDoubleAnimationEventArgs : EventArgs
    {
        public object UserState { get; set; }
    }
}
