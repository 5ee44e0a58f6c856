/*
 * A borderless WPF window base that draws its own header, system buttons, resize grips and outer
 * glow from the "WindowStyle.WindowBase" style, with dependency properties whose change callbacks
 * update the named template parts. OnApplyTemplate looks up those parts and wires their handlers,
 * and stateChanged, initResizeWindow and initTopmost keep button visibility and grips in step with
 * WindowState and the Can/Show properties. Bounds are saved per window Name into
 * ViewModelLocator.UserLocalSettings when the window closes and reapplied by ApplyPosition, with
 * Left and Top scaled by the DPI factor. Server messages can fade an error panel in and out, and
 * with ActiveDisplaying set a 750 ms polling loop raises DisplayingChanged when the window becomes
 * covered or uncovered. A WM_GETMINMAXINFO hook keeps maximizing inside the monitor work area.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using QuabeNor.Base;
using QuabeNor.Theme;
using QuabeNor.Xaml;
using QuabeNor.WindowsHook;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec.Display;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using DaldaLia;
using ZenvoTec.Messenger;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

namespace QuabeNor {

	#region MyWindow
	/// <summary>
	/// The two constructors differ only in whether server error events are subscribed; derived
	/// classes raise INotifyPropertyChanged through RaisePropertyChanged.
	/// </summary>
	public class WindowBase : Window, INotifyPropertyChanged, IDisposable {

		#region Prop To Dependency Prop
		/// <summary>
		/// Programming convience to get to the FullScreen With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool FullScreen {
			get { return (bool)GetValue(FullScreenProperty); }
			set { SetValue(FullScreenProperty, value); }
		}
		public static readonly DependencyProperty FullScreenProperty = DependencyProperty.Register("FullScreen", typeof(bool), typeof(WindowBase),
																												new PropertyMetadata(false, onFullScreenChangedCallback));

		/// <summary>
		/// Only a visible window changes state, so setting FullScreen before Show leaves
		/// WindowState alone. True maximizes and false restores to Normal; OnStateChanged sets
		/// FullScreen back to false whenever the state returns to Normal, which keeps the two in
		/// step.
		/// </summary>
		private static void onFullScreenChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			WindowBase me = (WindowBase)d;
			if (me.IsVisible) {
				if ((bool)e.NewValue) {
					me.WindowState = WindowState.Maximized;
				} else {
					me.WindowState = WindowState.Normal;
				}
			}
		}

		/// <summary>
		/// Programming convience to get to the CanResize With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool CanResize {
			get { return (bool)GetValue(CanResizeProperty); }
			set { SetValue(CanResizeProperty, value); }
		}
		public static readonly DependencyProperty CanResizeProperty = DependencyProperty.Register("CanResize", typeof(bool), typeof(WindowBase),
																										new PropertyMetadata(true, onCanResizeChandedHandle));

		/// <summary>
		/// Reruns initResizeWindow so the grips are attached or detached as soon as CanResize
		/// changes.
		/// </summary>
		private static void onCanResizeChandedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			WindowBase me = (WindowBase)d;
			me.initResizeWindow();
		}

		/// <summary>
		/// Header apparait dans le panel
		/// </summary>
		public object Header {
			get { return GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(WindowBase), new PropertyMetadata(null));

		/// <summary>
		/// Programming convience to get to the HeaderHeight With Forced Default
		/// </summary>
		public double HeaderHeight {
			get { return (double)GetValue(HeaderHeightProperty); }
			set { SetValue(HeaderHeightProperty, value); }
		}
		public static readonly DependencyProperty HeaderHeightProperty = DependencyProperty.Register("HeaderHeight", typeof(double), typeof(WindowBase), new PropertyMetadata(24.0));

		public double PanelButtonsWidth {
			get { return (double)GetValue(PanelButtonsWidthProperty); }
			set { SetValue(PanelButtonsWidthProperty, value); }
		}
		/// <summary>
		/// Registered without metadata, so the value is 0 until _panelButtons_SizeChanged copies
		/// the button panel's actual width into it.
		/// </summary>
		public static readonly DependencyProperty PanelButtonsWidthProperty = DependencyProperty.RegisterAttached("PanelButtonsWidth", typeof(double), typeof(WindowBase));

		/// <summary>
		/// Programming convience to get to the HeaderBackground With Forced Default
		/// </summary>
		public Brush HeaderBackground {
			get { return (Brush)GetValue(HeaderBackgroundProperty); }
			set { SetValue(HeaderBackgroundProperty, value); }
		}
		public static readonly DependencyProperty HeaderBackgroundProperty = DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(WindowBase),
																													new PropertyMetadata(null, onHeaderBackgroundChandedHandle));

		/// <summary>
		/// Acts only once the template has set _windowTitle and only for a SolidColorBrush; a
		/// gradient brush, or a change made before OnApplyTemplate, does not reblend, and
		/// OnApplyTemplate does its own blend from the header or window background.
		/// </summary>
		private static void onHeaderBackgroundChandedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			WindowBase me = (WindowBase)d;
			if (me._windowTitle != null && e.NewValue is SolidColorBrush) {
				Color color = ((SolidColorBrush)e.NewValue).Color;
				me.updateAllComponents(color);
			}
		}

		/// <summary>
		/// Shared by CanClose, CanMaximize and CanMinimize: stateChanged recomputes every system
		/// button's visibility from the current WindowState combined with these flags.
		/// </summary>
		private static void onCanSystemButtonChandedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			WindowBase me = (WindowBase)d;
			me.stateChanged();
		}

		/// <summary>
		/// Programming convience to get to the CanClose With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool CanClose {
			get { return (bool)GetValue(CanCloseProperty); }
			set { SetValue(CanCloseProperty, value); }
		}
		public static readonly DependencyProperty CanCloseProperty = DependencyProperty.Register("CanClose", typeof(bool), typeof(WindowBase),
																										new PropertyMetadata(true, onCanSystemButtonChandedHandle));

		/// <summary>
		/// Programming convience to get to the CanMove With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool CanMove {
			get { return (bool)GetValue(CanMoveProperty); }
			set { SetValue(CanMoveProperty, value); }
		}
		/// <summary>
		/// Has no callback; the value is read on each header press in
		/// _windowHeader_MouseLeftButtonDown before DragMove.
		/// </summary>
		public static readonly DependencyProperty CanMoveProperty = DependencyProperty.Register("CanMove", typeof(bool), typeof(WindowBase),
																										new PropertyMetadata(true));

		/// <summary>
		/// Programming convience to get to the ShutdownApplication With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool ShutdownApplication {
			get { return (bool)GetValue(ShutdownApplicationProperty); }
			set { SetValue(ShutdownApplicationProperty, value); }
		}
		/// <summary>
		/// Read only by the close button handler, which calls Application.Current.Shutdown after
		/// closing when it is true.
		/// </summary>
		public static readonly DependencyProperty ShutdownApplicationProperty = DependencyProperty.Register("ShutdownApplication", typeof(bool), typeof(WindowBase),
																													new PropertyMetadata(false, null));

		/// <summary>
		/// Programming convience to get to the CanMaximize With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool CanMaximize {
			get { return (bool)GetValue(CanMaximizeProperty); }
			set { SetValue(CanMaximizeProperty, value); }
		}
		public static readonly DependencyProperty CanMaximizeProperty = DependencyProperty.Register("CanMaximize", typeof(bool), typeof(WindowBase),
																										new PropertyMetadata(true, onCanSystemButtonChandedHandle));

		/// <summary>
		/// Programming convience to get to the CanMinimize With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool CanMinimize {
			get { return (bool)GetValue(CanMinimizeProperty); }
			set { SetValue(CanMinimizeProperty, value); }
		}
		public static readonly DependencyProperty CanMinimizeProperty = DependencyProperty.Register("CanMinimize", typeof(bool), typeof(WindowBase),
																										new PropertyMetadata(true, onCanSystemButtonChandedHandle));

		/// <summary>
		/// Programming convience to get to the OuterBorder Thickness With Forced Default
		/// </summary>
		public Thickness OuterGlowThickness {
			get { return (Thickness)GetValue(OuterGlowThicknessProperty); }
			set { SetValue(OuterGlowThicknessProperty, value); }
		}
		public static readonly DependencyProperty OuterGlowThicknessProperty = DependencyProperty.RegisterAttached("OuterGlowThickness", typeof(Thickness), typeof(WindowBase),
																				new PropertyMetadata(new Thickness(4, 4, 4, 4)));

		public Thickness HeaderMargin {
			get { return (Thickness)GetValue(HeaderMarginProperty); }
			set { SetValue(HeaderMarginProperty, value); }
		}
		public static readonly DependencyProperty HeaderMarginProperty = DependencyProperty.RegisterAttached("HeaderMargin", typeof(Thickness), typeof(WindowBase),
																				new PropertyMetadata(new Thickness(0, 0, 0, 0)));

		/// <summary>
		/// Programming convience to get to the ShowTopMostButton With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool ShowTopMostButton {
			get { return (bool)GetValue(ShowTopMostButtonProperty); }
			set { SetValue(ShowTopMostButtonProperty, value); }
		}
		/// <summary>
		/// Any change reruns initTopmost, which picks which of the two topmost buttons to show.
		/// </summary>
		public static readonly DependencyProperty ShowTopMostButtonProperty = DependencyProperty.RegisterAttached("ShowTopMostButton", typeof(bool), typeof(WindowBase),
																				new PropertyMetadata(false, onShowTopMostButtonChangedHandle));

		/// <summary>
		/// Programming convience to get to the ShowMinimizeButton With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool ShowMinimizeButton {
			get { return (bool)GetValue(ShowMinimizeButtonProperty); }
			set { SetValue(ShowMinimizeButtonProperty, value); }
		}
		public static readonly DependencyProperty ShowMinimizeButtonProperty = DependencyProperty.RegisterAttached("ShowMinimizeButton", typeof(bool), typeof(WindowBase),
																				new PropertyMetadata(true, onShowMinimizeButtonChangedHandle));

		/// <summary>
		/// Programming convience to get to the IconWindow With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(Style))]
		public Style WindowIcon {
			get { return (Style)GetValue(WindowIconProperty); }
			set { SetValue(WindowIconProperty, value); }
		}
		public static readonly DependencyProperty WindowIconProperty = DependencyProperty.RegisterAttached("WindowIcon", typeof(Style), typeof(WindowBase));

		/// <summary>
		/// Programming convience to get to the ShowExternalisableButton With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool ShowExternalisableButton {
			get { return (bool)GetValue(ShowExternalisableButtonProperty); }
			set { SetValue(ShowExternalisableButtonProperty, value); }
		}
		public static readonly DependencyProperty ShowExternalisableButtonProperty = DependencyProperty.RegisterAttached("ShowExternalisableButton", typeof(bool), typeof(WindowBase),
																				new PropertyMetadata(false, onShowExternalisableButtonChangedHandle));

		/// <summary>
		/// Programming convience to get to the ShowInternisableButton With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool ShowInternisableButton {
			get { return (bool)GetValue(ShowInternisableButtonProperty); }
			set { SetValue(ShowInternisableButtonProperty, value); }
		}
		public static readonly DependencyProperty ShowInternisableButtonProperty = DependencyProperty.RegisterAttached("ShowInternisableButton", typeof(bool), typeof(WindowBase),
																				new PropertyMetadata(false, onShowInternalisableButtonChangedHandle));

		/// <summary>
		/// Programming convience to get to the ActiveDisplaying With Forced Default
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(bool))]
		public bool ActiveDisplaying {
			get { return (bool)GetValue(ActiveDisplayingProperty); }
			set { SetValue(ActiveDisplayingProperty, value); }
		}
		public static readonly DependencyProperty ActiveDisplayingProperty = DependencyProperty.RegisterAttached("ActiveDisplaying", typeof(bool), typeof(WindowBase),
																				new PropertyMetadata(false, onUpdateActiveDisplaying));
		/// <summary>
		/// Sets the button directly; stateChanged also folds ShowMinimizeButton into the minimize
		/// visibility, so the next state change keeps the same result. Before the template is
		/// applied the button is null and nothing happens here.
		/// </summary>
		private static void onShowMinimizeButtonChangedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var window = d as WindowBase;
			if (window != null) {
				if (window._systemButtonMinimize != null) {
					window._systemButtonMinimize.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Before the template exists the button is null and the change is skipped; OnApplyTemplate
		/// applies the current value itself, so setting the property early still takes effect.
		/// </summary>
		private static void onShowExternalisableButtonChangedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var window = d as WindowBase;
			if (window != null) {
				if (window._systemButtonExternal != null) {
					window._systemButtonExternal.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Same pattern as the external button: ignored until the template part exists, then
		/// applied by OnApplyTemplate.
		/// </summary>
		private static void onShowInternalisableButtonChangedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var window = d as WindowBase;
			if (window != null) {
				if (window._systemButtonInternal != null) {
					window._systemButtonInternal.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
				}
			}
		}

		private static void onShowTopMostButtonChangedHandle(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			WindowBase me = d as WindowBase;
			if (me != null) {
				me.initTopmost();
			}
		}
		/// <summary>
		/// True starts the polling loop in displayingChanged; false cancels _tokenSource to stop
		/// it.
		/// </summary>
		private static void onUpdateActiveDisplaying(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			WindowBase me = d as WindowBase;
			if (me != null) {
				me.initDisplayingChanged();
			}
		}

		#endregion Prop To Dependency Prop

		#region SystemSize Variables
		/// <summary>
		/// Static, so one lock is shared by every WindowBase instance and serializes grip
		/// mouse-move handling across all windows.
		/// </summary>
		private static readonly object _locker = new object();
		/// <summary>
		/// Set on each header press from ClickCount and read on the following release to decide
		/// whether to toggle maximize.
		/// </summary>
		private bool _isDoubleClickForMaximized;
		/// <summary>
		/// Glow thickness saved when the window maximizes (the glow is then zeroed) and put back
		/// when it returns to Normal.
		/// </summary>
		private Thickness _tamponThicknessForOuterGlow;
		/// <summary>
		/// Set only by this class's Close so windowBase_Closing lets the close through even when
		/// CanClose is false.
		/// </summary>
		private bool _forceClose;
		/// <summary>
		/// Records in Closing whether the window was maximized, because Closing switches to Normal
		/// before SavePosition runs in Closed.
		/// </summary>
		private bool _maximizedOnClose;

		private bool _isMaximised;
		private Border _windowOuterGlow;
		private StackPanel _panelButtons;
		private MyTextBlock _windowTitle;
		private Grid _windowHeader;
		private MyIconButton _systemButtonClose;
		private MyIconButton _systemButtonMinimize;
		private MyIconButton _systemButtonMaximize;
		private MyIconButton _systemButtonRestore;
		private MyIconButton _systemButtonFullScreen;
		private MyIconButton _systemButtonNoTopMost;
		private MyIconButton _systemButtonTopMost;

		private MyIconButton _systemButtonWindowScreen;
		private MyIconButton _systemButtonInternal;
		private MyIconButton _systemButtonExternal;

		private MyButton _errorButtonClose;
		/// <summary>
		/// State before the last restore, maximize or minimize click; Restore returns to it from
		/// Minimized, and it starts as Normal, the enum default.
		/// </summary>
		private WindowState _lastWindowState;

		private MyGrid _errorPanel;
		private MyGrid _errolPanelCanClose;

		private bool _errorPanelIsDisplay;
		private Point _lastPoint;
		/// <summary>
		/// Timestamp of the last mouse-move event handled during a resize; an event carrying the
		/// same timestamp is ignored.
		/// </summary>
		private int _timestamp;
		/// <summary>
		/// Last covered/uncovered result, so DisplayingChanged fires only on transitions.
		/// </summary>
		private bool _isDisplaying;
		private IntPtr _hwnd;
		private string _lastmessage = string.Empty;
		/// <summary>
		/// One source per instance: after Cancel, displayingChanged's ThrowIfCancellationRequested
		/// throws OperationCanceledException, which its catch logs, so polling does not run again
		/// for this window.
		/// </summary>
		private CancellationTokenSource _tokenSource = new CancellationTokenSource();
		#endregion SystemSize Variables

		#region CurrentVariables
		/// <summary>
		/// Event for tell us the user clicked on Internal button
		/// </summary>
		public EventHandler OnInternalClick;

		/// <summary>
		/// Fixed by the constructor; decides whether initError subscribes to server events.
		/// </summary>
		public bool EnabledError { get; private set; }

		/// <summary>
		/// Read each time the error panel is shown to decide whether its close area is visible.
		/// </summary>
		public bool EnabledCloseOnError { get; set; }

		/// <summary>
		/// True between a grip press and release; rectangle_MouseMove resizes only while it is set.
		/// </summary>
		public bool ResizeInProcess { get; private set; }
		#endregion CurrentVariables

		#region Init
		// Constructeurs
		/// <summary>
		/// A default Contructor for DataTemplated User Control
		/// </summary>
		public WindowBase() {
			// Builds the window without the server error subscription.
			constructor(false);
		}
		/// <summary>
		/// A default Contructor for DataTemplated User Control
		/// </summary>
		/// <param name="enabledError">Activate error on surface</param>
		public WindowBase(bool enabledError) {
			constructor(enabledError);
		}

		/// <summary>
		/// Calls Dispose(false) from the finalizer, following the usual dispose pattern.
		/// </summary>
		~WindowBase() {
			Dispose(false);
		}

		/// <summary>
		/// Any exception is logged and the steps after it are skipped, so a failure in the style
		/// lookup leaves the state, close and messenger handlers unattached.
		/// </summary>
		private void constructor(bool enabledError) {
			try {
				EnabledError = enabledError;
				setDpiAwareness();
				// With no system chrome and a transparent background, the header, buttons and glow
				// come only from the template style.
				this.WindowStyle = WindowStyle.None;
				this.Background = Brushes.Transparent;
				this.Style = XamlTools.GetResource<System.Windows.Style>("WindowStyle.WindowBase");
				this.Unloaded += WindowBase_Unloaded;
				this.StateChanged += this.myWindow_StateChanged;
				this.Closed += this.windowBase_Closed;
				this.Closing += this.windowBase_Closing;
				initMessenger();
				initError();
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}

		/// <summary>
		/// Detaches what the constructor attached, including the language and resize messenger
		/// subscriptions, so the messenger stops calling this instance.
		/// </summary>
		private void WindowBase_Unloaded(object sender, RoutedEventArgs e) {
			this.Unloaded -= WindowBase_Unloaded;
			this.StateChanged -= this.myWindow_StateChanged;
			this.Closed -= this.windowBase_Closed;
			this.Closing -= this.windowBase_Closing;
			CMessengerManager.LANGUAGECHANGED.Unreceive(this, onLanguageChanged);
			CMessengerManager.CALLER_RESIZE.Unreceive(this, onCallerResize);
		}

		private void initMessenger() {
			CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
			CMessengerManager.CALLER_RESIZE.Receive(this, onCallerResize);
		}

		/// <summary>
		/// Only a maximized window reacts: dropping to Normal and maximizing again makes it
		/// maximize anew, so the WM_GETMINMAXINFO hook sizes it for the current work area. The
		/// string argument is not used.
		/// </summary>
		private void onCallerResize(string obj) {
			if (this.WindowState == WindowState.Maximized) {
				this.WindowState = WindowState.Normal;
				this.WindowState = WindowState.Maximized;
			}
		}

		/// <summary>
		/// Reloads the localized tooltips when the application language changes.
		/// </summary>
		private void onLanguageChanged(string obj) {
			setTooltip();
		}

		/// <summary>
		/// Cancels display polling first so no queued check runs on a closed window, then saves the
		/// bounds, which Closing has already restored to Normal.
		/// </summary>
		private void windowBase_Closed(object sender, EventArgs e) {
			_tokenSource.Cancel();
			SavePosition();
		}

		/// <summary>
		/// CanClose false blocks every close except this class's Close, which sets _forceClose.
		/// That Close hides Window.Close rather than overriding it, so a call through a
		/// Window-typed reference reaches the base method and is still blocked.
		/// </summary>
		private void windowBase_Closing(object sender, CancelEventArgs e) {
			if (!CanClose && !_forceClose) {
				e.Cancel = true;
				return;
			}
			// The state is set to Normal before closing, so SavePosition in Closed reads normal
			// bounds and not maximized ones. The maximized state is kept for SavePosition.
			_maximizedOnClose = WindowState == WindowState.Maximized;
			WindowState = WindowState.Normal;
		}

		/// <summary>
		/// Nothing happens when the name is blank or no user settings exist. The entry for this
		/// name is found or created and added, then filled: Left and Top are multiplied by the DPI
		/// scale (Left 100 at 150% stores 150), while Width and Height are the unscaled actual
		/// size.
		/// </summary>
		public void SavePosition(string windowName = null) {
			if (windowName == null) {
				windowName = this.Name;
			}
			if (!string.IsNullOrWhiteSpace(windowName) && ViewModelLocator.UserLocalSettings != null) {
				CSettingsWindow window = ViewModelLocator.UserLocalSettings.SettingsWindows.FirstOrDefault(u => u.Name == windowName);
				if (window == null) {
					window = new CSettingsWindow();
					ViewModelLocator.UserLocalSettings.SettingsWindows.Add(window);
				}
				var dpiInfo = System.Windows.Media.VisualTreeHelper.GetDpi(this);
				// True if the window is maximized now or Closing recorded that it was; Closing has
				// already set Normal, so the flag carries the state.
				window.Maximized = WindowState == WindowState.Maximized || _maximizedOnClose;
				// Called on an open maximized window, this restores it to Normal as a side effect.
				this.WindowState = WindowState.Normal;
				window.Name = windowName;
				window.AlwaysOnTop = this.Topmost;
				window.Height = this.ActualHeight;
				window.Left = this.Left * dpiInfo.DpiScaleX;
				window.Top = this.Top * dpiInfo.DpiScaleY;
				window.Width = this.ActualWidth;

				// Names containing "login" in any letter case update the in-memory settings only
				// and are not persisted through UsersManager.
				if (!string.IsNullOrWhiteSpace(windowName) && !windowName.ToLower().Contains("login")) {
					CTwsManager.UsersManager.SaveSettings(ViewModelLocator.UserLocalSettings);
				}
			}
		}

		/// <summary>
		/// Apply size and position for a specific Window
		/// </summary>
		/// <param name="rect">normal window dimension</param>
		/// <returns>true=position for window was save; false=position for window was present, null=error inside</returns>
		public bool? ApplyPosition(Rect rect, string windowName = null) {
			// Returns true when no entry existed and one was built from rect, false when a stored
			// entry was used, and null when anything throws, such as a blank name or missing user
			// settings. The new entry is not added to SettingsWindows here; SavePosition stores it
			// later.
			try {
				bool? firstSave = false;
				if (windowName == null) {
					windowName = this.Name;
				}
				if (!string.IsNullOrWhiteSpace(windowName)) {
					var window = ViewModelLocator.UserLocalSettings.SettingsWindows.FirstOrDefault(u => u.Name == windowName);
					var dpiInfo = System.Windows.Media.VisualTreeHelper.GetDpi(this);
					if (window == null) {
						window = new CSettingsWindow {
							Name = windowName,
							AlwaysOnTop = this.Topmost,
							Height = rect.Height,
							Left = rect.Left * dpiInfo.DpiScaleX,
							Top = rect.Top * dpiInfo.DpiScaleY,
							Width = rect.Width,
							Maximized = this.WindowState == WindowState.Maximized
						};
						firstSave = true;
					}
					this.Width = window.Width;

					// Without a stored position, the height is clamped against the monitor at x =
					// 0 and the window is centered with getPositionCenter.
					if (double.IsNaN(window.Left) || double.IsNaN(window.Top)) {
						this.Height = checkHeight(window.Height, 0);
						Point pos = getPositionCenter(Width, Height);
						this.Top = pos.Y;
						this.Left = pos.X;
					} else {
						// The stored position is in pixels, as the monitors are: it is checked as
						// stored and then divided by the DPI scale.
						this.Top = checkPositionTop(window.Top) / dpiInfo.DpiScaleY;
						this.Left = checkPositionLeft(window.Left) / dpiInfo.DpiScaleX;
						// Left is turned back into pixels for the monitor lookup: stored left 1500
						// at scale 1.5 gives Left 1000, and 1000 × 1.5 = 1500 is checked.
						this.Height = checkHeight(window.Height, Left * dpiInfo.DpiScaleX);
					}
					this.Topmost = window.AlwaysOnTop;
					// The state is applied last, so the normal bounds set above are in place
					// before a maximize.
					this.WindowState = window.Maximized ? WindowState.Maximized : WindowState.Normal;
				} else {
					throw new Exception("Name not be null");
				}
				return firstSave;
			} catch (Exception ex) {
				CLogger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Runs the close synchronously on the window's dispatcher, so it can be called from any
		/// thread. Errors inside and outside the dispatch are logged, not rethrown.
		/// </summary>
		public void Close() {
			try {
				Dispatcher.Invoke(new Action(() => {
					try {
						_forceClose = true;
						base.Close();
					} catch (Exception ex) {
						CLogger.Error(ex);
					}
				}));
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}


		/// <summary>
		/// The monitor is looked up at the point (width, height); if none is found, the first
		/// display whose Availability is "1" is used, and First throws when there is none. With a
		/// work-area bottom of 1040, PercentDpiY 1.0 and height 600, top = (1040 − 600) / 2 = 220.
		/// </summary>
		private Point getPositionCenter(double width, double height) {
			var screen = WpfScreen.GetMonitor(new Point(width, height));
			if (screen == null) {
				screen = WpfScreen.GetDisplays().First(u => u.Availability == "1");
			}
			double left = (screen.WorkArea.Right / screen.PercentDpiY - width) / 2;
			double top = (screen.WorkArea.Bottom / screen.PercentDpiY - height) / 2;

			// The fit check uses the window's current Height and Width, which ApplyPosition has
			// already set to the values passed in; if the window would pass the work-area edge,
			// that coordinate falls back to 0.
			double bottom = top + this.Height;
			double waBottom = screen.WorkArea.Bottom / screen.PercentDpiY;
			if (bottom > waBottom) {
				top = 0;
			}

			double right = left + this.Width;
			double waRight = screen.WorkArea.Right / screen.PercentDpiY;
			if (right > waRight) {
				left = 0;
			}
			var result = new Point(left, top);
			return result;
		}
		/// <summary>
		/// NaN, or a point (position, 0) that WpfScreen.GetMonitor maps to no monitor, gives 0; any
		/// other value is returned unchanged.
		/// </summary>
		private static double checkPositionLeft(double position) {
			if (double.IsNaN(position)) {
				return 0;
			}
			var screen = WpfScreen.GetMonitor(new Point(position, 0));
			if (screen == null) {
				return 0;
			}
			return position;
		}
		/// <summary>
		/// Same rule as checkPositionLeft, tested at the point (0, position).
		/// </summary>
		private static double checkPositionTop(double position) {
			if (double.IsNaN(position)) {
				return 0;
			}
			var screen = WpfScreen.GetMonitor(new Point(0, position));
			if (screen == null) {
				return 0;
			}
			return position;
		}
		/// <summary>
		/// Clamps to the work-area bottom divided by PercentDpiY of the monitor at (left, 0), and
		/// NaN becomes that full height: 1200 on a 1040 bottom at 1.0 gives 1040. If no monitor is
		/// found, the null access throws into ApplyPosition's catch.
		/// </summary>
		private static double checkHeight(double height, double left) {
			var screen = WpfScreen.GetMonitor(new Point(left, 0));
			var screenHeight = screen.WorkArea.Bottom / screen.PercentDpiY;
			var result = height;
			if (double.IsNaN(height) || screenHeight < height) {
				result = screenHeight;
			}
			return result;
		}
		/// <summary>
		/// Subscribes before base.OnInitialized so the handle source is captured once the window
		/// handle exists.
		/// </summary>
		protected override void OnInitialized(EventArgs e) {
			this.SourceInitialized += onSourceInitialized;
			base.OnInitialized(e);
		}

		/// <summary>
		/// Stores the HwndSource whose handle resizeWindow sends its message to.
		/// </summary>
		private void onSourceInitialized(object sender, EventArgs e) {
			_hwndSource = (HwndSource)PresentationSource.FromVisual(this);
		}
		#endregion Init

		#region WindowState Changed
		private void myWindow_StateChanged(object sender, System.EventArgs e) {
			this.stateChanged();
		}

		/// <summary>
		/// Normal shows close, minimize and maximize; Maximized shows close, minimize and restore,
		/// and both hide the full-screen and window-screen buttons. Minimized changes no buttons,
		/// but every call still reruns initResizeWindow, so grips hide while maximized.
		/// </summary>
		private void stateChanged() {
			if (WindowState == System.Windows.WindowState.Normal) {
				this.showSystemButtons(true, true, true, false, false, false);
				if (this._tamponThicknessForOuterGlow != null) {
					// The saved thickness is put back only when its string form is not "0,0,0,0",
					// so a zero saved value leaves the current border alone.
					if (this._tamponThicknessForOuterGlow.ToString() != "0,0,0,0") {
						this._windowOuterGlow.BorderThickness = this._tamponThicknessForOuterGlow;
					}
				}
				this._isMaximised = false;
			} else if (this.WindowState == System.Windows.WindowState.Maximized) {
				this.showSystemButtons(true, true, false, true, false, false);
				// The current glow is saved before being zeroed, so a maximized window has no glow
				// border.
				this._tamponThicknessForOuterGlow = this._windowOuterGlow.BorderThickness;
				this._windowOuterGlow.BorderThickness = new Thickness(0, 0, 0, 0);
				this._isMaximised = true;
			}
			this.initResizeWindow();
		}

		#endregion

		#region ObserveSystemSize
		/// <summary>
		/// Each requested visibility is ANDed with its Can flag, and minimize also with
		/// ShowMinimizeButton; restore, full-screen and window-screen follow only the arguments.
		/// Template parts that are null are skipped.
		/// </summary>
		private void showSystemButtons(bool closeButton, bool minimizeButton, bool maximizeButton, bool restoreButton, bool fullscreenButton, bool windowScreenButton) {
			if (this._systemButtonClose != null) {
				this._systemButtonClose.Visibility = changeVisibility(closeButton && this.CanClose);
			}
			if (this._systemButtonMinimize != null) {
				this._systemButtonMinimize.Visibility = changeVisibility(minimizeButton && this.CanMinimize && this.ShowMinimizeButton);
			}
			if (this._systemButtonMaximize != null) {
				this._systemButtonMaximize.Visibility = changeVisibility(maximizeButton && this.CanMaximize);
			}
			if (this._systemButtonRestore != null) {
				this._systemButtonRestore.Visibility = changeVisibility(restoreButton);
			}
			if (this._systemButtonFullScreen != null) {
				this._systemButtonFullScreen.Visibility = changeVisibility(fullscreenButton);
			}
			if (this._systemButtonWindowScreen != null) {
				this._systemButtonWindowScreen.Visibility = changeVisibility(windowScreenButton);
			}
		}

		private Visibility changeVisibility(bool value) {
			if (value) {
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		/// <summary>
		/// Each grip's handlers are removed before being conditionally added again, so repeated
		/// calls never stack duplicates. Grips are shown and active only when CanResize is true and
		/// the window is not maximized.
		/// </summary>
		private void initResizeWindow() {
			foreach (string name in new string[] { "leftSizeGrip", "rightSizeGrip", "topSizeGrip", "bottomSizeGrip", "topLeftSizeGrip", "bottomRightSizeGrip", "topRightSizeGrip", "bottomLeftSizeGrip" }) {
				Rectangle resizer = (Rectangle)GetTemplateChild(name);
				if (resizer != null) {
					resizer.MouseLeftButtonDown -= rectangle_MouseLeftButtonDown;
					resizer.MouseLeftButtonUp -= rectangle_MouseLeftButtonUp;
					resizer.MouseMove -= rectangle_MouseMove;
					if (this.CanResize && !this._isMaximised) {
						resizer.MouseLeftButtonDown += rectangle_MouseLeftButtonDown;
						resizer.MouseLeftButtonUp += rectangle_MouseLeftButtonUp;
						resizer.MouseMove += rectangle_MouseMove;
						resizer.Visibility = Visibility.Visible;
					} else {
						resizer.Visibility = Visibility.Collapsed;
					}
				}
			}
		}
		#endregion ObserveSystemSize

		#region Resize
		/// <summary>
		/// Raised on grip release with the actual size at press time and the actual size after the
		/// resize.
		/// </summary>
		public event EventHandler<ResizeChangedEventArgs> ResizeChanged;

		#region Maximized

		/// <summary>
		/// Takes pixel coordinates for the Win32 move and hides the window during it. The first
		/// move places it one pixel off the target and the second on it, so the final call always
		/// changes the bounds. For a Left position the window grows leftward: rect width 800 over a
		/// Width of 600 moves Left back by 200.
		/// </summary>
		public void MoveThisWindow(System.Drawing.Rectangle rect, EScreenPosition screenPosition) {
			this._hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
			this.Visibility = Visibility.Hidden;
			MoveWindow(_hwnd, rect.Left + 1, rect.Top + 1, rect.Width - 1, rect.Height - 1, false);
			MoveWindow(_hwnd, rect.Left, rect.Top, rect.Width, rect.Height, true);
			var deltaWidth = rect.Width - (int)this.Width;
			this.Width = rect.Width;
			if (screenPosition == EScreenPosition.Left) {
				this.Left -= deltaWidth;
			}
			this.Visibility = Visibility.Visible;
		}

		[DllImport("user32.dll", SetLastError = true)]
		static extern bool MoveWindow(System.IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
		#endregion

		private double _previousWidth;
		private double _previousHeight;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		private HwndSource _hwndSource;

		/// <summary>
		/// The value of each member is added to 61440 in resizeWindow, so the numbers must stay as
		/// they are.
		/// </summary>
		private enum ResizeDirection {
			Left = 1,
			Right = 2,
			Top = 3,
			TopLeft = 4,
			TopRight = 5,
			Bottom = 6,
			BottomLeft = 7,
			BottomRight = 8,
		}

		/// <summary>
		/// Maps the grip's name to a direction and cursor, starts the system resize, then clears
		/// the cursor once resizeWindow returns.
		/// </summary>
		private void rectangle_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			var handleAsRectangle = sender as Rectangle;
			switch (handleAsRectangle.Name) {
				case "topSizeGrip":
					this.Cursor = Cursors.SizeNS;
					resizeWindow(ResizeDirection.Top);
					break;

				case "bottomSizeGrip":
					this.Cursor = Cursors.SizeNS;
					resizeWindow(ResizeDirection.Bottom);
					break;

				case "leftSizeGrip":
					this.Cursor = Cursors.SizeWE;
					resizeWindow(ResizeDirection.Left);
					break;

				case "rightSizeGrip":
					this.Cursor = Cursors.SizeWE;
					resizeWindow(ResizeDirection.Right);
					break;

				case "topLeftSizeGrip":
					this.Cursor = Cursors.SizeNWSE;
					resizeWindow(ResizeDirection.TopLeft);
					break;

				case "topRightSizeGrip":
					this.Cursor = Cursors.SizeNESW;
					resizeWindow(ResizeDirection.TopRight);
					break;

				case "bottomLeftSizeGrip":
					this.Cursor = Cursors.SizeNESW;
					resizeWindow(ResizeDirection.BottomLeft);
					break;

				case "bottomRightSizeGrip":
					this.Cursor = Cursors.SizeNWSE;
					resizeWindow(ResizeDirection.BottomRight);
					break;
			}
			this.Cursor = null;
		}

		/// <summary>
		/// Sends message 0x112 with wParam 61440 plus the direction, e.g. TopLeft (4) gives 61444,
		/// to the handle captured in onSourceInitialized; before SourceInitialized _hwndSource is
		/// null and the access throws.
		/// </summary>
		private void resizeWindow(ResizeDirection direction) {
			CLogger.Info(direction.ToString());
			SendMessage(_hwndSource.Handle, 0x112, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
		}


		#region 
		/// <summary>
		/// Resize rectangle move event
		/// </summary>
		private void rectangle_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
			// Positions are relative to the window plus 7. Corner names match two tests
			// ("topLeftSizeGrip" hits top and left). For a left grip the pointer x is negative
			// outside the window: Width 600 and pointer at −13 give posX −6, so the width becomes
			// 606 and Left moves by −6, applied only strictly between MinWidth and MaxWidth.
			try {
				lock (_locker) {
					if (this.ResizeInProcess) {
						if (_timestamp == e.Timestamp) {
							return;
						}
						_timestamp = e.Timestamp;
						Rectangle handleAsRectangle = sender as Rectangle;
						if (handleAsRectangle != null) {
							handleAsRectangle.CaptureMouse();
							var posX =
								e.GetPosition(this).X + 7;
							var posY =
								e.GetPosition(this).Y + 7;
							if (handleAsRectangle.Name.ToLower().Contains("right") && posX > this.MinWidth) {
								this.Width = posX;
							}
							if (handleAsRectangle.Name.ToLower().Contains("bottom")) {
								if (posY > this.MinHeight) {
									this.Height = posY;
								} else {
									// Below the minimum the bottom grip pins the height to
									// MinHeight rather than ignoring the move.
									Height = this.MinHeight;
								}
							}
							if (handleAsRectangle.Name.ToLower().Contains("left")) {
								var deltaWidth = this.Width - posX;
								if (deltaWidth > this.MinWidth && deltaWidth < this.MaxWidth) {
									this.Left += posX;
									this.Width = deltaWidth;
								}
							}
							if (handleAsRectangle.Name.ToLower().Contains("top")) {
								if (this.Height - posY > this.MinHeight) {
									this.Top += posY;
									this.Height -= posY;
								} else {
									// When the top edge would shrink the window below MinHeight,
									// the height is pinned and Top moves by the excess, so the
									// bottom edge stays put.
									this.Top += (this.Height - this.MinHeight);
									this.Height = this.MinHeight;
								}
							}
						}
					}
				}
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}

		/// <summary>
		/// Resize rectangle release event
		/// </summary>
		private void rectangle_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			// Ends the resize, releases the capture taken on press, and reports the before and
			// after sizes through ResizeChanged.
			Rectangle handleAsRectangle = sender as Rectangle;
			if (handleAsRectangle != null) {
				this.ResizeInProcess = false;
				handleAsRectangle.ReleaseMouseCapture();
				if (this.ResizeChanged != null) {
					this.ResizeChanged.Invoke(this, new ResizeChangedEventArgs(_previousWidth, _previousHeight, this.ActualWidth, this.ActualHeight));
				}
			}
		}

		/// <summary>
		/// Resize rectangle pressed event
		/// </summary>
		private void rectangle_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			// The pre-resize size is recorded before the resize flag is set, for the ResizeChanged
			// arguments.
			this._previousWidth = this.ActualWidth;
			this._previousHeight = this.ActualHeight;
			Rectangle handleAsRectangle = sender as Rectangle;
			if (handleAsRectangle != null) {
				this.ResizeInProcess = true;
				handleAsRectangle.CaptureMouse();
			}
		}
		#endregion

		#endregion Resize

		#region Window Painting
		/// <summary>
		/// If the window gets back to normal state, the fullscreen property is set to False.
		/// </summary>
		protected override void OnStateChanged(EventArgs e) {
			// Any return to Normal clears FullScreen; its callback then sets Normal again, which
			// changes nothing.
			base.OnStateChanged(e);
			if (WindowState == System.Windows.WindowState.Normal) {
				FullScreen = false;
			}
		}
		/// <summary>
		/// Adding Source Hook To Window Proc
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e) {
			base.OnSourceInitialized(e);
			// The hook is added only if FullScreen is false at this moment; a window that starts
			// with FullScreen true never gets the work-area limit, even after leaving full screen.
			if (!FullScreen) {
				HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WindowProc);
			}
		}

		#endregion Window Painting

		#region Code Behind Helping
		/// <summary>
		/// Instancing Code Behind For Switching Elements State
		/// </summary>
		private void instanceAllComponents() {
			// Direct casts throw InvalidCastException if a part has another type, while a missing
			// part gives null. OnApplyTemplate dereferences the panel, the error close button and
			// every system button without null checks, so the template must supply them.
			this._windowOuterGlow = (Border)this.GetTemplateChild("OuterGlow");
			this._panelButtons = (StackPanel)this.GetTemplateChild("PanelButtons");
			this._windowHeader = (Grid)this.GetTemplateChild("WindowHeader");
			this._windowTitle = (MyTextBlock)this.GetTemplateChild("WindowTitle");
			this._systemButtonClose = (MyIconButton)this.GetTemplateChild("SystemButtonClose");
			this._systemButtonMinimize = (MyIconButton)this.GetTemplateChild("SystemButtonMinimize");
			this._systemButtonFullScreen = (MyIconButton)this.GetTemplateChild("SystemButtonFullScreen");
			this._systemButtonMaximize = (MyIconButton)this.GetTemplateChild("SystemButtonMaximize");
			this._systemButtonRestore = (MyIconButton)this.GetTemplateChild("SystemButtonRestore");
			this._systemButtonNoTopMost = (MyIconButton)this.GetTemplateChild("SystemButtonNoTopMost");
			this._systemButtonTopMost = (MyIconButton)this.GetTemplateChild("SystemButtonTopMost");

			this._systemButtonWindowScreen = (MyIconButton)this.GetTemplateChild("SystemButtonWindowScreen");
			this._systemButtonInternal = (MyIconButton)this.GetTemplateChild("SystemButtonInternal");
			this._systemButtonExternal = (MyIconButton)this.GetTemplateChild("SystemButtonExternal");

			_errorButtonClose = (MyButton)this.GetTemplateChild("ErrorButtonClose");
			_errorPanel = (MyGrid)this.GetTemplateChild("ErrorPanel");
			_errolPanelCanClose = (MyGrid)this.GetTemplateChild("ErrolPanelCanClose");
		}

		/// <summary>
		/// Partial Code Behind For Automation Changing Colors
		/// </summary>
		private void updateAllComponents(Color color) {
			// Hands the blend of every element with the given color to ThemeManager.
			ThemeManager.Instance.BlendingAllElements(this, color);
		}

		#endregion Code Behind Helping

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			this.instanceAllComponents();
			// The window background gives the base color, replaced by the header's color when the
			// header has a solid brush; the blend is skipped when the window background is not a
			// SolidColorBrush.
			if (this.Background is SolidColorBrush) {
				Color color = ((SolidColorBrush)this.Background).Color;
				if (this._windowHeader != null && this._windowHeader.Background is SolidColorBrush) {
					color = ((SolidColorBrush)this._windowHeader.Background).Color;
				}
				updateAllComponents(color);
			}

			if (this._windowHeader != null) {
				this._windowHeader.MouseLeftButtonDown += this._windowHeader_MouseLeftButtonDown;
				this._windowHeader.MouseLeftButtonUp += this._windowHeader_MouseLeftButtonUp;
			}
			this._panelButtons.SizeChanged += _panelButtons_SizeChanged;
			this._systemButtonClose.Click += this._systemButtonClose_Click;
			this._errorButtonClose.Click += this._systemButtonClose_Click;
			this._systemButtonMinimize.Click += this._systemButtonMinimize_Click;
			this._systemButtonMaximize.Click += this._systemButtonMaximize_Click;
			this._systemButtonRestore.Click += this._systemButtonRestore_Click;
			this._systemButtonFullScreen.Click += this._systemButtonFullScreen_Click;
			this._systemButtonNoTopMost.Click += this._systemButtonTopMost_Click;
			this._systemButtonTopMost.Click += this._systemButtonTopMost_Click;
			// The window-screen button shares the restore handler, and both topmost buttons share
			// one toggle handler.
			this._systemButtonWindowScreen.Click += this._systemButtonRestore_Click;
			this._systemButtonInternal.Click += this._systemButtonInternal_Click;
			this._systemButtonExternal.Click += this._systemButtonExternal_Click;
			// Tooltips, grips, topmost buttons and system buttons are set only after every part is
			// wired, since each of these methods reads the parts.
			setTooltip();
			this.initResizeWindow();
			this.initTopmost();
			this.stateChanged();
			this._systemButtonExternal.Visibility = ShowExternalisableButton ? Visibility.Visible : Visibility.Collapsed;
			this._systemButtonInternal.Visibility = ShowInternisableButton ? Visibility.Visible : Visibility.Collapsed;

			if (Header != null) { //Header =" " empêche l'affichage d'une barre vide.
				_windowTitle.Visibility = Visibility.Collapsed;
				_panelButtons.VerticalAlignment = VerticalAlignment.Top;
				_panelButtons.Margin = new Thickness(0);
			}
		}

		/// <summary>
		/// Each topmost button's tooltip names what its click does: NoTopMost, visible while not
		/// topmost, says AlwaysOnTop. Called from a language change before the template exists, the
		/// null access is caught and logged.
		/// </summary>
		private void setTooltip() {
			try {
				this._systemButtonClose.ToolTip = TWS_Localizing.Languages.Language.Close;
				this._systemButtonMinimize.ToolTip = TWS_Localizing.Languages.Language.Minimize;
				this._systemButtonMaximize.ToolTip = TWS_Localizing.Languages.Language.Maximize;
				this._systemButtonRestore.ToolTip = TWS_Localizing.Languages.Language.Restore;
				this._systemButtonFullScreen.ToolTip = TWS_Localizing.Languages.Language.Maximize;
				this._systemButtonNoTopMost.ToolTip = TWS_Localizing.Languages.Language.AlwaysOnTop;
				this._systemButtonTopMost.ToolTip = TWS_Localizing.Languages.Language.NotAlwaysOnTop;
				this._systemButtonWindowScreen.ToolTip = TWS_Localizing.Languages.Language.Restore;
				this._systemButtonInternal.ToolTip = TWS_Localizing.Languages.Language.InSidebar;
				this._systemButtonExternal.ToolTip = TWS_Localizing.Languages.Language.OutSidebar;
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}

		private void _panelButtons_SizeChanged(object sender, SizeChangedEventArgs e) {
			if (_panelButtons != null) {
				// Copies the real width into PanelButtonsWidth on each size change of the button
				// panel.
				PanelButtonsWidth = _panelButtons.ActualWidth;
			}
		}

		/// <summary>
		/// With ShowTopMostButton set, exactly one of the two buttons is visible, the TopMost one
		/// while Topmost is true; otherwise both are hidden. Nothing happens until both parts
		/// exist.
		/// </summary>
		private void initTopmost() {
			try {
				if (_systemButtonTopMost != null && _systemButtonNoTopMost != null) {
					if (ShowTopMostButton) {
						if (Topmost) {
							_systemButtonTopMost.Visibility = Visibility.Visible;
							_systemButtonNoTopMost.Visibility = Visibility.Collapsed;
						} else {
							_systemButtonNoTopMost.Visibility = Visibility.Visible;
							_systemButtonTopMost.Visibility = Visibility.Collapsed;
						}
					} else {
						_systemButtonTopMost.Visibility = Visibility.Collapsed;
						_systemButtonNoTopMost.Visibility = Visibility.Collapsed;
					}
				}
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}

		#region Events
		private void _windowHeader_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			// Toggles only when the press that started this click was the second of a double click
			// and CanMaximize is true.
			if (CanMaximize && this._isDoubleClickForMaximized) {
				if (WindowState == WindowState.Normal) {
					WindowState = WindowState.Maximized;
				} else {
					this.WindowState = System.Windows.WindowState.Normal;
				}
			}
		}

		private void _windowHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// A double-click press is only recorded and never starts a drag; a single press drags
			// unless the window is maximized or CanMove is false.
			this._isDoubleClickForMaximized = (e.ClickCount == 2);
			if (this._isDoubleClickForMaximized) {
				return;
			}
			if (!this._isDoubleClickForMaximized && e.LeftButton == MouseButtonState.Pressed && WindowState != WindowState.Maximized) {
				if (!CanMove) {
					return;
				}
				this.DragMove();
			}
		}
		/// <summary>
		/// The FullScreen callback then maximizes the window if it is visible.
		/// </summary>
		private void _systemButtonFullScreen_Click(object sender, RoutedEventArgs e) {
			FullScreen = true;
		}

		private void _systemButtonRestore_Click(object sender, RoutedEventArgs e) {
			// The current state is saved before changing it, so Restore can return to it after a
			// minimize.
			this._lastWindowState = WindowState;
			this.WindowState = System.Windows.WindowState.Normal;
		}

		private void _systemButtonMaximize_Click(object sender, RoutedEventArgs e) {
			this._lastWindowState = WindowState;
			this.WindowState = System.Windows.WindowState.Maximized;
		}

		private void _systemButtonMinimize_Click(object sender, RoutedEventArgs e) {
			this._lastWindowState = WindowState;
			this.WindowState = System.Windows.WindowState.Minimized;
		}

		private void _systemButtonClose_Click(object sender, RoutedEventArgs e) {
			// Frees HookTools memory, then closes through this class's Close, which passes even
			// when CanClose is false, and optionally shuts down the application.
			HookTools.FreeMemory();
			Close();
			if (ShutdownApplication) {
				Application.Current.Shutdown();
			}
		}
		/// <summary>
		/// Acts only on a minimized window and returns to the state saved by the last system-button
		/// click.
		/// </summary>
		public void Restore() {
			if (WindowState == WindowState.Minimized) {
				WindowState = _lastWindowState;
			}
		}
		private void _systemButtonExternal_Click(object sender, RoutedEventArgs e) {
		}

		private void _systemButtonInternal_Click(object sender, RoutedEventArgs e) {
			// Passes the routed event arguments to OnInternalClick subscribers.
			this.OnInternalClick?.Invoke(this, e);
		}

		private void _systemButtonTopMost_Click(object sender, RoutedEventArgs e) {
			// Flips Topmost and swaps the visible topmost button to match.
			this.Topmost = !this.Topmost;
			initTopmost();
		}

		#endregion Events

		#region Error
		private void initError() {
			// Subscribes only when the window was constructed with enabledError true.
			if (EnabledError) {
				CMessengerManager.GENERICEVENT_SERVER.Receive(this, onServerMessageEvent);
			}
		}

		private void onServerMessageEvent(NotificationMessage<CServerEvent> obj) {
			// Marshals to the UI thread because the error panel is touched; only EventType
			// "EventMessage" is evaluated, though every message is stored in _lastmessage.
			SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => {
				_lastmessage = obj.Content.Message;
				if (obj.Content.EventType == "EventMessage") {
					checkError(_lastmessage);
				}
			});
		}

		private void checkError(string message) {
			// Any message other than the two connected values counts as an error. The display flag
			// stops a repeated message from restarting the fade.
			if (message == "SERVER_EVENT_CONNECTED" || message == "Connected") {
				if (_errorPanelIsDisplay) {
					undisplayError();
				}
			} else {
				if (!_errorPanelIsDisplay) {
					displayError();
				}
			}
		}

		private void displayErrorPanelCanClose() {
			// The close area follows EnabledCloseOnError each time the panel is shown.
			if (this.EnabledCloseOnError) {
				_errolPanelCanClose.Visibility = Visibility.Visible;
			} else {
				_errolPanelCanClose.Visibility = Visibility.Collapsed;
			}
		}

		private void displayError() {
			displayErrorPanelCanClose();

			// Made visible before the fade so the 1 s opacity animation from 0 to 1 can be seen;
			// the flag is set at once, not when the fade ends.
			_errorPanel.Visibility = Visibility.Visible;

			DoubleAnimation da = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromMilliseconds(1000)));
			Storyboard.SetTarget(da, _errorPanel);
			Storyboard.SetTargetProperty(da, new PropertyPath("Opacity"));

			Storyboard s = new Storyboard();
			s.Children.Add(da);
			s.Begin();

			_errorPanelIsDisplay = true;
		}

		private void undisplayError() {
			DoubleAnimation da = new DoubleAnimation(1.0, 0.0, new Duration(TimeSpan.FromMilliseconds(1000)));
			// The panel stays visible during the 1 s fade to 0 and collapses only when the
			// animation completes.
			da.Completed += (sender, args) => { _errorPanel.Visibility = Visibility.Collapsed; };
			Storyboard.SetTarget(da, _errorPanel);
			Storyboard.SetTargetProperty(da, new PropertyPath("Opacity"));

			Storyboard s = new Storyboard();
			s.Children.Add(da);
			s.Begin();

			_errorPanelIsDisplay = false;
		}
		#endregion Error

		#region DisplayingChanged
		/// <summary>
		/// Raised only when the covered/uncovered result changes, never on every poll.
		/// </summary>
		public event EventHandler<DisplayingEvent> DisplayingChanged;

		private void initDisplayingChanged() {
			if (ActiveDisplaying) {
				// Records the starting state without raising the event, so the first event reports
				// a real change.
				_isDisplaying = IsDisplaying();
				displayingChanged();
			} else {
				_tokenSource.Cancel();
			}
		}

		private void displayingChanged() {
			int countDisplaying;
			try {
				countDisplaying = 0;
				var token = _tokenSource.Token;
				token.ThrowIfCancellationRequested();

				// Each cycle waits 750 ms, checks on the UI thread (a minimized window counts as
				// not displaying), raises the event on a transition and schedules the next cycle
				// by calling itself. Passing the token to ContinueWith keeps a pending cycle from
				// running after cancellation.
				Task.Delay(750).ContinueWith((T) => {
					SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() => {
						var isDisplaying = false;
						if (this.WindowState != WindowState.Minimized) {
							isDisplaying = IsDisplaying();
						}
						if (isDisplaying && !_isDisplaying) {
							_isDisplaying = true;
							this.DisplayingChanged?.Invoke(this, new DisplayingEvent() { IsDisplaying = _isDisplaying });
						} else if (!isDisplaying && _isDisplaying) {
							_isDisplaying = false;
							this.DisplayingChanged?.Invoke(this, new DisplayingEvent() { IsDisplaying = _isDisplaying });
						}
						displayingChanged();
						countDisplaying++;
						if (countDisplaying % 10 == 0) {
							CLogger.Trace($"({countDisplaying}) -  ***** {this.Name} / {_isDisplaying} / {IsActive} / {this.WindowState} *****");
						}
					});
				}, token);
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}
		#endregion DisplayingChanged

		#region WindowProc
		[DllImport("user32")]
		internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

		[DllImport("User32")]
		internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

		[DllImport("SHCore.dll", SetLastError = true)]
		private static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

		[DllImport("SHCore.dll", SetLastError = true)]
		private static extern void GetProcessDpiAwareness(IntPtr hprocess, out PROCESS_DPI_AWARENESS awareness);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class MONITORINFO {
			/// <summary>
			/// GetMonitorInfo needs cbSize set to the structure's size, so it is filled in at
			/// construction.
			/// </summary>
			public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
			public WindowsHook.Win32Struct.RECT rcMonitor;
			public WindowsHook.Win32Struct.RECT rcWork;
			public int dwFlags;
		}

		public struct POINT {
			public int x;
			public int y;

			public POINT(int x, int y) {
				this.x = x;
				this.y = y;
			}
		}

		/// <summary>
		/// Field order follows the Win32 MINMAXINFO layout read from lParam; it must not be
		/// reordered.
		/// </summary>
		public struct MINMAXINFO {
			public POINT ptReserved;
			public POINT ptMaxSize;
			public POINT ptMaxPosition;
			public POINT ptMinTrackSize;
			public POINT ptMaxTrackSize;
		};

		private IntPtr WindowProc(
			IntPtr hwnd,
			int msg,
			IntPtr wParam,
			IntPtr lParam,
			ref bool handled) {
			// Only this message is handled, and only outside full screen; every other message
			// passes through with handled left false.
			if (msg == 0x0024 && !this.FullScreen) /* WM_GETMINMAXINFO */
			{
				WmGetMinMaxInfo(hwnd, lParam);
				handled = true;
			}

			return IntPtr.Zero;
		}

		private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam) {
			// The structure is copied out of lParam, edited and written back. For a monitor at
			// (1920, 0) with work area 1920–3840 by 0–1040, the max position becomes (0, 0) and
			// the max size 1920 × 1040; with no monitor found it is written back unchanged.
			MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

			// Adjust the maximized size and position to fit the work area of the correct monitor
			int MONITOR_DEFAULTTONEAREST = 0x00000002;
			IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

			if (monitor != IntPtr.Zero) {
				MONITORINFO monitorInfo = new MONITORINFO();
				GetMonitorInfo(monitor, monitorInfo);
				WindowsHook.Win32Struct.RECT rcWorkArea = monitorInfo.rcWork;
				WindowsHook.Win32Struct.RECT rcMonitorArea = monitorInfo.rcMonitor;
				mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
				mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
				mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
				mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
			}

			Marshal.StructureToPtr(mmi, lParam, true);

		}
		/// <summary>
		/// Définition de la valeur DpiAwareness avec le zoom souhaité
		/// </summary>
		private void setDpiAwareness() {
			// Called from every constructor. The result is not checked; only exceptions, such as a
			// missing SHCore.dll, are logged.
			try {
				SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
			} catch (DllNotFoundException ex) {
				CLogger.Error(ex);
			} catch (Exception ex) {
				CLogger.Error(ex);
			}
		}


		private enum PROCESS_DPI_AWARENESS {
			Process_DPI_Unaware = 0,
			Process_System_DPI_Aware = 1,
			Process_Per_Monitor_DPI_Aware = 2
		}

		#endregion WindowProc

		#region IsDisplaying
		/// <summary>
		/// An active window is displaying and a minimized one is not. Otherwise the own rectangle
		/// is moved 10 inward at the left and top while the right and bottom edges stay: (0, 0,
		/// 800, 600) becomes (10, 10, 790, 590). Any intersecting top-level window, then any
		/// intersecting WindowBase of the application, with a lower GetZOrder value than this
		/// window makes the result false.
		/// </summary>
		public bool IsDisplaying() {
			if (IsActive) {
				return true;
			} else {
				if (this.WindowState == WindowState.Minimized) {
					return false;
				}
				var hThis = HookTools.FindHwnd(this);
				var zThis = HookTools.GetZOrder(hThis);
				var rectThis = getDimension(hThis);
				rectThis = new System.Drawing.Rectangle(rectThis.X + 10, rectThis.Y + 10, rectThis.Width - 10, rectThis.Height - 10);
				foreach (var w in HookTools.GetOpenWindows()) {
					// Si ce n'est pas la fenêtre en cours d'examen
					if (w.Key != hThis) {
						var rectOther = getDimension(w.Key);
						// Si on détecte un intersect
						if (rectThis.IntersectsWith(rectOther)) {
							var zOther = HookTools.GetZOrder(w.Key);
							WindowsHook.Win32Struct.WINDOWPLACEMENT wp = new WindowsHook.Win32Struct.WINDOWPLACEMENT();
							Win32API.GetWindowPlacement(w.Key, ref wp);
							WindowsHook.Win32Struct.RECT rect;
							Win32API.GetWindowRect(w.Key, out rect);
							if (zOther < zThis) {
								return false;
							}
						}
					}
				}

				foreach (Window w in Application.Current.Windows) {
					if (w != this && w is WindowBase) {
						System.Drawing.Rectangle rectOther = getDimension(HookTools.FindHwnd((WindowBase)w));
						if (rectThis.IntersectsWith(rectOther)) {
							if (HookTools.GetZOrder(HookTools.FindHwnd((WindowBase)w)) < zThis) {
								return false;
							}
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// A maximized window uses its current window rectangle; any other uses the normal position
		/// from its placement.
		/// </summary>
		private static System.Drawing.Rectangle getDimension(IntPtr @int) {
			System.Drawing.Rectangle rectOtherReduce;
			WindowsHook.Win32Struct.WINDOWPLACEMENT wp2 = new WindowsHook.Win32Struct.WINDOWPLACEMENT();
			Win32API.GetWindowPlacement(@int, ref wp2);
			if (wp2.ShowCmd == WindowsHook.Win32Struct.ShowWindowCommands.Maximize) {
				WindowsHook.Win32Struct.RECT rect;
				Win32API.GetWindowRect(@int, out rect);
				rectOtherReduce = new System.Drawing.Rectangle(rect.left, rect.top, rect.Width, rect.Height);
			} else {
				rectOtherReduce = new System.Drawing.Rectangle(wp2.NormalPosition.left, wp2.NormalPosition.top, wp2.NormalPosition.Width, wp2.NormalPosition.Height);
			}

			return rectOtherReduce;
		}
		#endregion IsDisplaying

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling property's name, and the handler is copied to a
		/// local before the null check.
		/// </summary>
		protected void RaisePropertyChanged([CallerMemberName] string propertyName = "") {
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
		}
		#endregion INotifyPropertyChanged

		public void Dispose() {
			// Runs the dispose logic and suppresses the finalizer, following the standard dispose
			// pattern.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
		}
	}
	#endregion MyWindow
}
