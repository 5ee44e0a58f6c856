using System.Windows;
using System.Windows.Controls;

namespace DraviDex.components
{
  /// <summary>
  /// Interaction logic for ContactsListSort.xaml
  /// </summary>
  public partial class ContactsListSort : UserControl
  {
    /// <summary>
    /// This control has no code-behind logic beyond loading its XAML.
    /// </summary>
    public ContactsListSort()
    {
      InitializeComponent();
    }
  }
}
