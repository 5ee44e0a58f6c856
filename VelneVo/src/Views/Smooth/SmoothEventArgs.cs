using System;

namespace VelneVo.Views.Smooth
{
    /// <summary>
    /// The data of a smooth (animated) action of a view; MyView's onSmoothAction only sets the focus on it.
    /// </summary>
    public class SmoothEventArgs : EventArgs
    {
    }
}
