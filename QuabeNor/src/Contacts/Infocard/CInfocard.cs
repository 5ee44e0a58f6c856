/*
 * Shows a hover card beside an element once the pointer has rested on it for 600 ms. It hides the
 * card 250 ms after the pointer has left both the element and the card. The borderless, topmost
 * window and both hover flags are static, so every CInfocard instance shares one card, and the
 * instance that prepared it last is the one it is positioned against. Init wires the timers and
 * mouse events, and Explose removes them and discards the shared window. The card's content is
 * rebuilt on each enter and scaled by the application scale setting.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using ZenvoTec.Interfaces;
using System.Windows.Threading;
using DaldaLia;
using System.Windows.Media;
using System.Windows.Controls;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Display;
using QuabeNor.Extensions;
using System.Windows.Input;
using ZenvoTec.Messenger;

namespace QuabeNor.Contacts.Infocard
{
	public class CInfocard
	{
		static private Window _infocard;
		/// <summary>
		/// Set while the pointer is over a hosting element, and _isInInfocard while it is over the
		/// card content; together they decide whether a close tick may hide the card.
		/// </summary>
		static private bool _isInOwner;
		static private bool _isInInfocard;
		/// <summary>
		/// The instance whose content the shared card shows, so a size change is placed against
		/// that instance's element.
		/// </summary>
		static private CInfocard _infocardOwner;

		public FrameworkElement Parent { get; private set; }
		public Window OwnerWindow { get; private set; }
		DispatcherTimer _timerToOpen = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 600) };
		DispatcherTimer _timerToClose = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 250) };

		CContactExt _contactExt;
		ITwsDisplay _seldarexDisplay;
		private bool _smallDisplay;
		private bool _forceNormalDisplay;
		/// <summary>
		/// Calls Explose first so that calling Init again does not stack handlers. OwnerWindow is
		/// read from the parent at this moment, so it is null if the parent is not yet in a window.
		/// </summary>
		internal void Init(FrameworkElement parent, CContactExt contactExt, ITwsDisplay seldarexDisplay, bool smallDisplay, bool forceNormalDisplay)
		{
			Explose();

			Parent = parent;
			_contactExt = contactExt;
			_seldarexDisplay = seldarexDisplay;
			_smallDisplay = smallDisplay;
			_forceNormalDisplay = forceNormalDisplay;
			OwnerWindow = Window.GetWindow(Parent);
			_timerToOpen.Tick += new EventHandler(_timerToOpen_Tick);
			_timerToClose.Tick += new EventHandler(_timerToClose_Tick);
			Parent.MouseEnter += new MouseEventHandler(element_MouseEnter);
			Parent.MouseLeave += new MouseEventHandler(element_MouseLeave);
		}
		/// <summary>
		/// The contact header goes above the details only for small or forced-normal display. On
		/// failure this logs and returns null, and the caller's own catch then logs the resulting
		/// exception.
		/// </summary>
		private Border makeInfocardContent()
		{
			try
			{
				Border b = new Border() { BorderThickness = new Thickness(1, 1, 1, 1), BorderBrush = Brushes.Black, Background = Brushes.Transparent };
				MyDisplayInfocard _myDisplayInfocardData = new MyDisplayInfocard() { Contact = _contactExt, DataContext = _seldarexDisplay };
				StackPanel stackPanel = new StackPanel();
				if (_smallDisplay || _forceNormalDisplay)
				{
					MyDisplayHeaderContact _myHeaderData = new MyDisplayHeaderContact() { Contact = _contactExt, ForceNormalDisplay = true, CanOpenContactDetails = false };
					stackPanel.Children.Add(_myHeaderData);
				}
				stackPanel.Children.Add(_myDisplayInfocardData);
				b.Child = stackPanel;

				return b;
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Removing handlers with new delegate instances works because delegate equality compares
		/// target and method. Because the window is static, tearing down any instance closes
		/// whatever card is showing.
		/// </summary>
		internal void Explose()
		{
			_timerToOpen.Tick -= new EventHandler(_timerToOpen_Tick);
			_timerToClose.Tick -= new EventHandler(_timerToClose_Tick);
			if (Parent != null)
			{
				Parent.MouseEnter -= new MouseEventHandler(element_MouseEnter);
				Parent.MouseLeave -= new MouseEventHandler(element_MouseLeave);
			}
			Parent = null;
			if (_infocard != null)
			{
				if (_infocard.Content is FrameworkElement)
				{
					FrameworkElement fe = (_infocard.Content as FrameworkElement);
					fe.MouseEnter -= new MouseEventHandler(content_MouseEnter);
					fe.MouseLeave -= new MouseEventHandler(content_MouseLeave);
				}
				if (_infocard.IsVisible)
				{
					_infocard.Close();
				}
				_infocard.Visibility = Visibility.Collapsed;
				_infocard.Content = null;
				_infocard = null;
			}
		}
		/// <summary>
		/// The close countdown starts only if the pointer has not moved onto the card; otherwise
		/// the card's MouseLeave starts it later.
		/// </summary>
		void element_MouseLeave(object sender, MouseEventArgs e)
		{
			_isInOwner = false;
			if (!_isInInfocard)
			{
				_timerToOpen.Stop();
				_timerToClose.Start();
			}
		}

		/// <summary>
		/// Content is built right away, but the window only appears when the open timer ticks 600
		/// ms later.
		/// </summary>
		void element_MouseEnter(object sender, MouseEventArgs e)
		{
			_isInOwner = true;
			_timerToClose.Stop();
			prepareInfocard();
			_timerToOpen.Start();
		}
		private void _timerToClose_Tick(object sender, EventArgs e)
		{
			_timerToClose.Stop();
			// Rechecks _isInOwner because the pointer may have returned to an element before the
			// tick.
			if (!_isInOwner && _infocard != null)
			{
				_infocard.Content = null;
				_infocard.Close();
			}
		}

		private void _timerToOpen_Tick(object sender, EventArgs e)
		{
			try
			{
				_timerToOpen.Stop();
				// The null-conditional covers a window discarded by Explose during the delay.
				_infocard?.Show();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}

		}
		/// <summary>
		/// A new window is created only when none exists or the current one is hidden; a visible
		/// card is reused and only gets fresh content, owner and position. Example: at scale 125
		/// the minimum size is 250 × 1.25 = 312.5 by 160 × 1.25 = 200.
		/// </summary>
		private void prepareInfocard()
		{
			try
			{
				double scale = ViewModelLocator.UserLocalSettings.ApplicationScale;
				double minWidth = 250 * (scale / 100);
				double minHeight = 160 * (scale / 100);

				if (_infocard == null || !_infocard.IsVisible)
				{
					_infocard = new Window()
					{
						AllowsTransparency = true,
						ResizeMode = ResizeMode.NoResize,
						WindowStyle = WindowStyle.None,
						ShowActivated = false,
						ShowInTaskbar = false,
						MinWidth = minWidth,
						MinHeight = minHeight,
						Topmost = true,
						Owner = OwnerWindow
					};
					// The resource is cast to SolidColorBrush, so a brush of any other type
					// throws, and the catch below logs it.
					_infocard.Background = (SolidColorBrush)_infocard.FindResource("Caller.Body.Background");
					// The handler is static and routes through _infocardOwner, so it stays correct
					// when another instance reuses this window.
					_infocard.SizeChanged += new SizeChangedEventHandler(_infocard_SizeChanged);
				}
				ScaleTransform scaleTransform = new ScaleTransform
				{
					ScaleY = scale / 100,
					ScaleX = scale / 100
				};
				FrameworkElement fe = makeInfocardContent();
				fe.MouseEnter += new MouseEventHandler(content_MouseEnter);
				fe.MouseLeave += new MouseEventHandler(content_MouseLeave);
				fe.Unloaded += new RoutedEventHandler(content_Unloaded);
				fe.LayoutTransform = scaleTransform;
				_infocard.Content = fe;
				_infocardOwner = this;
				_infocard.Owner = Window.GetWindow(Parent);
				// makeInfocardContent sets no explicit size, so these are normally NaN and the
				// minimums apply; SizeToContent.Height then lets the height follow the content.
				_infocard.Width = double.IsNaN(fe.Width) ? minWidth : fe.Width;
				_infocard.Height = double.IsNaN(fe.Height) ? minHeight : fe.Height;
				_infocard.SizeToContent = SizeToContent.Height;
				updatePosition();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}

		private void content_Unloaded(object sender, RoutedEventArgs e)
		{
			FrameworkElement fe = (sender as FrameworkElement);
			if (fe != null)
			{
				fe.MouseEnter -= new MouseEventHandler(content_MouseEnter);
				fe.MouseLeave -= new MouseEventHandler(content_MouseLeave);
				fe.Unloaded -= new RoutedEventHandler(content_Unloaded);
			}
		}

		void _infocard_Loaded(object sender, RoutedEventArgs e)
		{
			updatePosition();
		}
		private static void _infocard_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			try
			{
				_infocardOwner?.updatePosition();
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}
		/// <summary>
		/// Places the card just right of the parent, or left of it when the card would cross the
		/// work area's right edge, and raises it so its bottom stays inside the work area. Example:
		/// with DpiX 144 the divisor is 1.5, so a parent X of 900 yields 600 before the gap is
		/// added.
		/// </summary>
		private void updatePosition()
		{
			double scale = ViewModelLocator.UserLocalSettings.ApplicationScale;
			CDisplayInfoCollection infoCollection = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetScreens();
			Rect rectParent = Parent.GetAbsolutePlacement(true);
			Window windowParent = Window.GetWindow(Parent);
			Rect abds = new Rect(rectParent.TopRight.X, rectParent.TopRight.Y, _infocard.Width, _infocard.Height);
			// Only the monitor lookup uses the scale-multiplied corner; the final left and top
			// divide unscaled values by DPI.
			double t_left = abds.Left * (scale / 100);
			double t_top = abds.Top * (scale / 100);
			// The right and bottom bounds allow 10 units of slack; when no monitor matches, the
			// last one is used.
			CDisplayInfo di = infoCollection.FirstOrDefault(u => u.MonitorArea.Left <= t_left && u.MonitorArea.Right >= t_left-10 && u.MonitorArea.Top <= t_top && u.MonitorArea.Bottom >= t_top-10);
			if (di == null)
			{
				di = infoCollection.Last();
			}

			double left = abds.X / (di.DpiX / 96);
			double top = abds.Y / (di.DpiY / 96);
			if (abds.TopRight.X > di.WorkArea.Right)
			{
				left = rectParent.X / (di.DpiX / 96) - _infocard.Width - 1 * (di.DpiY / 96);
			}
			else
			{
				left = rectParent.X / (di.DpiX / 96) + rectParent.Width * (scale / 100) + 1 * (di.DpiY / 96);
			}
			if (abds.Bottom > di.WorkArea.Bottom)
			{
				top = (di.WorkArea.Bottom / (di.DpiY / 96)) - _infocard.Height;
			}
			else
			{
				// When the card fits vertically, its top sits one DPI-scaled unit above the
				// parent's top.
				top = rectParent.Y / (di.DpiY / 96) - 1 * (di.DpiY / 96);
			}
			_infocard.Left = left;
			_infocard.Top = top;
		}
		/// <summary>
		/// Cancels a pending close and broadcasts that the pointer is inside a popup.
		/// </summary>
		private void content_MouseEnter(object sender, MouseEventArgs e)
		{
			_isInInfocard = true;
			CMessengerManager.MOUSE_IS_IN_POPUP.Send(true);
			_timerToClose.Stop();
		}
		/// <summary>
		/// Restarts the 250 ms close countdown, which hides the card unless the pointer is back on
		/// an element by then.
		/// </summary>
		private void content_MouseLeave(object sender, MouseEventArgs e)
		{
			_isInInfocard = false;
			CMessengerManager.MOUSE_IS_IN_POPUP.Send(false);
			_timerToClose.Start();
		}
	}
}
