/*
 * Routed event arguments that carry the chosen menu item, which the code raising the event sets
 * after construction.
 */
using System.Windows;
using ZenvoTec.Interfaces;

namespace QuabeNor    
{
    public class ChooseMenuEventArgs : RoutedEventArgs
    {
        public ChooseMenuEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {

        }

        public IMenuItem MenuItem { get; set; }
    }
}
