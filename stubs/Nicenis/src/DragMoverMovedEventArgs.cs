// Stand-in for the outside Nicenis library (not served): the event data of a DragMover's Moved event,
// as the contacts manager (015) takes it. Source (from RoutedEventArgs) is the element that was moved onto.
using System.Windows;

namespace Nicenis.Windows
{
    public class DragMoverMovedEventArgs : RoutedEventArgs
    {
        public DragMoverMovedEventArgs() { }

        public DragMoverMovedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}
