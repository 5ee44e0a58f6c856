/*
 * User control showing a contact's tabbed details and tracking which tab is selected. It
 * subscribes to the tab control's SelectionChanged on load and drops it on unload, nulling the
 * reference so the next load finds the control again. A tab index requested while no tab control
 * is held is stored and applied on the next load. Selection by name retries every 100 ms, up to 10
 * times, until tab items exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeNor.Xaml;
using TWS_Logger;
using ZenvoTec;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace QuabeNor.Contacts.Infocard
{
	/// <summary>
	/// Logique d'interaction pour MyDisplayInfocard.xaml
	/// </summary>
	public partial class MyDisplayInfocard : UserControl
	{
		public static readonly DependencyProperty ContactProperty = DependencyProperty.RegisterAttached("Contact", typeof(CContactExt), typeof(MyDisplayInfocard), new PropertyMetadata(null));
		public CContactExt Contact
		{
			get { return (CContactExt)GetValue(ContactProperty); }
			set { SetValue(ContactProperty, value); }
		}
		/// <summary>
		/// Position of the selected item among the visual MyTabItem children, or -1 before any
		/// selection or when none is selected.
		/// </summary>
		public int LastIndex { get; private set; } = -1;
		private int _tempIndex = -1;
		MyTabItem _firstVisibleTabItem;
		public MyDisplayInfocard()
		{
			InitializeComponent();
			this.Loaded += new RoutedEventHandler(onLoaded);
			this.Unloaded += new RoutedEventHandler(onUnloaded);
		}

		private void onUnloaded(object sender, RoutedEventArgs e)
		{
			try
			{
				myTabControl.SelectionChanged -= new EventHandler<EventArgs>(_myTabControl_SelectionChanged);
				// If a right-aligned tab is selected at unload, all tabs are deselected, so the
				// next load falls back to the first visible tab.
				if (XamlTools.FindVisualChildren<MyTabItem>(this).ToList().Any(u=>u.HorizontalAlignment == HorizontalAlignment.Right && u.IsSelected))
				{
					ResetPosition();
				}
				myTabControl = null;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}
		private void onLoaded(object sender, RoutedEventArgs e)
		{
			// The tab control is nulled on unload and found again when the card is reloaded.
			myTabControl = myTabControl ?? FindName("myTabControl") as MyTabControl;
			if (myTabControl != null)
			{
				myTabControl.SelectionChanged += new EventHandler<EventArgs>(_myTabControl_SelectionChanged);
			}
			else
			{
				CLogger.Debug("myTabControl is null");
			}
			try
			{
				if (_tempIndex != -1)
				{
					SelectItem(_tempIndex);
				}
				List<MyTabItem> itemList = XamlTools.FindVisualChildren<MyTabItem>(this).ToList();
				if (itemList != null && itemList.Count > 0)
				{
					// Guarantees a selection after load: if no tab is selected, the first visible
					// one becomes selected.
					if (!itemList.Any(u => u.IsSelected))
					{
						MyTabItem firstItem = itemList.FirstOrDefault(u => u.IsVisible);
						if (firstItem != null)
						{
							firstItem.IsSelected = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				CLogger.Info($"{Contact}");
			}
		}

		private void _myTabControl_SelectionChanged(object sender, EventArgs e)
		{
			List<MyTabItem> itemList = XamlTools.FindVisualChildren<MyTabItem>(this).ToList();
			LastIndex = itemList.IndexOf(itemList.FirstOrDefault(u => u.IsSelected));
		}
		public void ResetPosition()
		{
			XamlTools.FindVisualChildren<MyTabItem>(this).ToList().ForEach(u => u.IsSelected = false);
		}
		public void SelectItem(int index)
		{
			if (myTabControl != null)
			{
				List<MyTabItem> itemList = XamlTools.FindVisualChildren<MyTabItem>(this).ToList();
				// An index that is out of range or points to a hidden tab is ignored, and the
				// selection stays as it was.
				if (index >= 0 && itemList.Count > index)
				{
					if (itemList[index].IsVisible)
					{
						itemList[index].IsSelected = true;
					}
				}
			}
			else
			{
				_tempIndex = index;
			}

		}
		public void SelectItemByName(string name)
		{
			selectItemByName(name);
		}
		/// <summary>
		/// Each retry runs on a thread-pool continuation and re-enters the UI thread through
		/// Dispatcher.Invoke. When count reaches 0 the request is dropped silently. Once items
		/// exist, a name that matches no tab ends the attempts without retrying.
		/// </summary>
		private void selectItemByName(string name, int count = 10)
		{
			if (count > 0)
			{
				Dispatcher.Invoke(() =>
				{
					List<MyTabItem> itemList = XamlTools.FindVisualChildren<MyTabItem>(this).ToList();
					if (itemList.Count > 0)
					{
						int index = itemList.FindIndex(u => u.Name == name);
						if (index >= 0)
						{
							SelectItem(index);
						}
					}
					else
					{
						Task.Delay(100).ContinueWith(t => selectItemByName(name, count - 1));
					}
				});
			}
		}
    }
}
