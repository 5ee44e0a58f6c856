/*
 * A list box subclass with no members of its own; it behaves exactly as MyListBox.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace QuabeNor
{
    public class MyTwsTabMenu : MyListBox
    {
    }
}
