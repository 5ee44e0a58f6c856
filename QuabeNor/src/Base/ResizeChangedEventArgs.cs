/*
 * Event data for a resize that records the old and new sizes and whether each dimension changed.
 * The flags use exact double comparison, so any difference at all counts as a change, and the two
 * sizes are fixed once the constructor has run.
 */
using System;
using System.Windows;

namespace QuabeNor.Base
{
    public class ResizeChangedEventArgs : EventArgs
    {
        public Size PreviousSize { get; private set; }
        public Size NewSize { get; private set; }
        public bool WidthChanged { get; private set; }
        public bool HeightChanged { get; private set; }

        public ResizeChangedEventArgs(double oldWidth, double oldHeight, double newWidth, double newHeight)
        {
            WidthChanged = oldWidth != newWidth;
            HeightChanged = oldHeight != newHeight;
            PreviousSize = new Size(oldWidth, oldHeight);
            NewSize = new Size(newWidth, newHeight);
        }
    }
}
