/*
 * Subclasses ListBoxItem without adding any members, so it behaves like its base.
 */
using System.Windows.Controls;

namespace QuabeNor.Components.Base
{
    public class MyListBoxItem : ListBoxItem
    {
    }
}
