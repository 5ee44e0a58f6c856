/*
 * Lays out and drives a tab strip bound to a CTabsManager. tabs_SizeChanged, reached through
 * RefreshSizeItem only in smart attendant mode, spreads the tabs over rows, sets ItemWidth (which
 * also refreshes FirstTabMargin) and stores a row height on the contacts manager. Clicking an
 * already selected tab, or holding a drag over a tab for half a second, sends it on the
 * list-selected channel. Dropping a contact on a tab adds it to that contact list.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia;
using DaldaLia.ViewModels.Contacts;

namespace DraviDex.components
{
  /// <summary>
  /// Logique d'interaction pour Tabs.xaml
  /// </summary>
  public partial class Tabs : UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// Static, so every Tabs instance serialises its layout pass on the same lock.
    /// </summary>
    private static readonly object _locker = new object();

    /// <summary>
    /// Registered with Contacts as owner; the ItemWidth property below keeps its value in
    /// _itemWidth and never reads or writes this property.
    /// </summary>
    public static readonly DependencyProperty ItemWidthProperty =
        DependencyProperty.RegisterAttached("ItemWidth", typeof(double), typeof(Contacts));

    private double _itemWidth = 150;
    public double ItemWidth
    {
      get
      {
        return _itemWidth;
      }
      set
      {
        // No equality check, so every set notifies both names; FirstTabMargin is raised because it
        // is computed from ItemWidth.
        _itemWidth = value;
        RaisePropertyChanged("FirstTabMargin");
        RaisePropertyChanged("ItemWidth");
      }
    }

    public Thickness FirstTabMargin
    {
      get
      {
        // The first tab is offset by two tab widths plus 4; with the default width of 150 that gives
        // a left margin of 304.
        return new Thickness(((double)ItemWidth) * 2 + 4, 0, 0, 0);
      }
    }

    System.Windows.Threading.DispatcherTimer _timerToOpen;
    ITwsDisplay _tabToSelect;

    public Tabs()
    {
      InitializeComponent();
      this.Unloaded += this.Tabs_Unloaded;
    }

    private void Tabs_Unloaded(object sender, RoutedEventArgs e)
    {
      // The timer exists only after a first drag enter; unhooking stops a pending tick from
      // selecting a tab after unload.
      if (_timerToOpen != null)
      {
        _timerToOpen.Stop();
        _timerToOpen.Tick -= _timerToOpen_Tick;
      }
    }

    public void RefreshSizeItem()
    {
      if (DaldaLia.ViewModelLocator.IsSmartAttendant)
      {
        tabs_SizeChanged();
      }
    }

    private void tabs_SizeChanged()
    {
      lock (_locker)
      {
        if (this.listTabs.Items != null && this.listTabs.Items.Count > 0)
        {
          // An infinite MaxWidth means unconstrained, so the rendered width is used instead.
          var contentWidth = double.IsInfinity(this.MaxWidth) ? this.ActualWidth : this.MaxWidth;
          double tempWidth = contentWidth;
          double minWidth = 175d;
          double itemWidth = minWidth;


          // A width below 175 still allows one tab per row.
          var nmaxItems = Math.Max(1, (int)Math.Floor(contentWidth / itemWidth));
          // The DataContext must be a CTabsManager. nItems becomes tabs per row, capped at how
          // many 175-wide tabs fit.
          var nItems = (this.listTabs.DataContext as CTabsManager).MyTabs.Count;
          if (nItems > nmaxItems)
          {
            nItems = nmaxItems;
          }

          double nbreMax = (double)nItems + 3;
          double nbreItem = nItems;

          var total = (this.listTabs.DataContext as CTabsManager).MyTabs.Count;
          // Rows needed, e.g. 10 tabs at 4 per row gives ceil(2.5) = 3.
          int number = int.Parse(Math.Ceiling(total / nbreItem).ToString());

          // Example: width 800, 10 tabs: 4 per row, nbreMax 7, 3 rows, so (800 - 7 - 0) /
          // ceil(10/3) = 793 / 4 = 198.25. With more than 3 rows a further 15 is taken off.
          itemWidth = (contentWidth - nbreMax - (number > 3 ? 15 : 0)) / Math.Ceiling((double)total / (double)number);
          // The minimum check runs last, so with content narrower than 175 the tab stays 175 wide.
          if (itemWidth > tempWidth)
          {
            itemWidth = tempWidth;
          }
          if (itemWidth < minWidth)
          {
            itemWidth = minWidth;
          }

          // After the width, the contacts manager gets a row height of 35 per row up to three
          // rows, e.g. 105 for three, and a fixed 104 beyond.
          setWidthTab(itemWidth);

          (this.FindResource("Locator") as ViewModelLocator).ContactsManager.HeightRowTabs = number > 3 ? 104 : number * 35;
        }
      }
    }

    private void setWidthTab(double tempWidth)
    {
      this.ItemWidth = tempWidth;
    }

    private void ListViewItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      CLogger.Trace("Tabs - ListViewItem_MouseLeftButtonUp");
      // Sends only when the clicked item is already selected; a DataContext that is not an
      // ITwsDisplay is sent as null.
      if (sender is ListBoxItem && (sender as ListBoxItem).IsSelected)
      {
        object o = (sender as ListBoxItem).DataContext;
        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(o as ITwsDisplay);
      }
    }

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event directly.
    /// </summary>
    /// <param name="propertyName">The propertyName that has changed. Pass a blank value for all properties.</param>
    protected void RaisePropertyChanged(string propertyName = null)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    private void _timerToOpen_Tick(object sender, EventArgs e)
    {
      // Stopping on the first tick makes the timer one-shot per drag enter.
      _timerToOpen.Stop();
      if (_tabToSelect != null)
      {
        CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(_tabToSelect);
      }
    }

    private void GridIfIsNotSelected_DragEnter(object sender, DragEventArgs e)
    {
      if (sender != null)
      {
        // Created once and reused for every later drag enter.
        if (_timerToOpen == null)
        {
          _timerToOpen = new System.Windows.Threading.DispatcherTimer();
          _timerToOpen.Interval = new TimeSpan(0, 0, 0, 0, 500);
          _timerToOpen.Tick += new EventHandler(_timerToOpen_Tick);
        }
        _tabToSelect = (sender as Grid).DataContext as ITwsDisplay;
        // Stop then Start restarts the 500 ms countdown, so moving onto another tab retargets it
        // and delays selection.
        _timerToOpen.Stop();
        _timerToOpen.Start();
      }
    }

    private void GridIfIsNotSelected_DragLeave(object sender, DragEventArgs e)
    {
      // Cancels the pending selection; _tabToSelect keeps its last value, but nothing reads it
      // until the timer runs again.
      if (_timerToOpen != null)
      {
        _timerToOpen.Stop();
      }
    }

    private void grid_Drop(object sender, DragEventArgs e)
    {
      // Only contact payloads are handled; the target list is the grid's DataContext, null if it
      // is not a CContactsListExt.
      var contactExt = e.Data.GetData(typeof(CContactExt)) as CContactExt;
      if (contactExt == null)
        return;
      var alistExt = (sender as Grid).DataContext as CContactsListExt;
      (this.FindResource("Locator") as ViewModelLocator).ContactsManager.ListsManager.AddConcatExtToContactListExt(contactExt, alistExt);
    }
  }
}
