/*
 * Hosts one settings panel at a time in gridBase, chosen from the EDisplaySettings value carried
 * as the grid's DataContext. Each DataContext change clears the grid, collapses the control for
 * None and shows it otherwise. It then adds a new CreateContact, CreateList, ContactDetail,
 * Selection or ListDetail built with the small or large width. On unload the handler is detached
 * and the grid emptied and released.
 */
using System.Windows.Controls;
using ZenvoTec.Enums;

namespace DraviDex.components
{
  /// <summary>
  /// Interaction logic for Settings.xaml
  /// </summary>
  public partial class Settings : UserControl
  {
    /// <summary>
    /// Widths handed to the hosted panels; only the large edit and detail modes use largeW, and
    /// only ContactDetail gets the extra true flag.
    /// </summary>
    private double largeW = 450;
    private double smallW = 250;

    public Settings()
    {
      InitializeComponent();
      this.Unloaded += this.Settings_Unloaded;
      this.gridBase.DataContextChanged += this.GridBase_DataContextChanged;
    }

    private void Settings_Unloaded(object sender, System.Windows.RoutedEventArgs e)
    {
      this.gridBase.DataContextChanged -= this.GridBase_DataContextChanged;
      this.gridBase.Children.Clear();
      this.gridBase = null;
    }

    private void GridBase_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      this.gridBase.Children.Clear();
      // The casts assume the new DataContext is an EDisplaySettings; a null or other type throws
      // here.
      if ((EDisplaySettings)e.NewValue == EDisplaySettings.None)
      {
        this.Visibility = System.Windows.Visibility.Collapsed;
      }
      else
      {
        this.Visibility = System.Windows.Visibility.Visible;
      }
      // Values with no branch, None included, leave the grid empty after the clear above.
      if ((EDisplaySettings)e.NewValue == EDisplaySettings.EditContactSmall)
      {
        this.gridBase.Children.Add(new CreateContact(smallW));
      }
      else if ((EDisplaySettings)e.NewValue == EDisplaySettings.EditContactLarge)
      {
        this.gridBase.Children.Add(new CreateContact(largeW));
      }
      else if ((EDisplaySettings)e.NewValue == EDisplaySettings.EditContactList)
      {
        this.gridBase.Children.Add(new CreateList(smallW));
      }
      else if ((EDisplaySettings)e.NewValue == EDisplaySettings.ContactDetailSmall)
      {
        this.gridBase.Children.Add(new ContactDetail(smallW));
      }
      else if ((EDisplaySettings)e.NewValue == EDisplaySettings.ContactDetailLarge)
      {
        this.gridBase.Children.Add(new ContactDetail(largeW, true));
      }
      else if ((EDisplaySettings)e.NewValue == EDisplaySettings.Selection)
      {
        this.gridBase.Children.Add(new Selection(smallW));
      }
      else if ((EDisplaySettings)e.NewValue == EDisplaySettings.ListDetailSmall)
      {
        this.gridBase.Children.Add(new ListDetail(smallW));
      }
    }
  }
}
