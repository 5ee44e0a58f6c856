/*
 * Shows content in its own window with a chosen set of buttons and reports which button was
 * pressed. Open builds the window and copies the parent's DataContext to the content. It then
 * picks action buttons, or wizard navigation for PageTransition content, and shows the window
 * modal or modeless. setPosition places the window against the screen or the parent and moves the
 * native window there. Every button goes through onButtonClick, which either steps the wizard or
 * turns the button's CommandParameter into true or false; it then calls the onAction callback and
 * closes the window unless ManuelClose is set.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QuabeNor.Base;
using QuabeNor.Extensions;
using TWS_Logger;
using ZenvoTec.Messenger;
using WpfPageTransitions;

namespace QuabeNor.Xaml {
	/// <summary>
	/// Interaction logic for MyPopup.xaml
	/// </summary>
	public partial class MyPopup : Window {
		#region Windows move
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		static extern bool MoveWindow(System.IntPtr hWnd, int X, int Y, int nWidth,
							  int nHeight, bool bRepaint);

		/// <summary>
		/// Moves the native window in two calls. The first goes one pixel right and one pixel
		/// narrower without repainting; the second goes to the exact rectangle with a repaint. The
		/// handle is read afresh on each call.
		/// </summary>
		public void MoveThisWindow(System.Drawing.Rectangle rect) {
			_hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
			MoveWindow(_hwnd, rect.Left + 1, rect.Top, rect.Width - 1, rect.Height, false);
			MoveWindow(_hwnd, rect.Left, rect.Top, rect.Width, rect.Height, true);
		}
		#endregion

		#region Enumaration
		/// <summary>
		/// Members that share a number are the same value, so displayButton treats No exactly as
		/// YesNo, for example. Wizard and RestartCancel show no action button there.
		/// </summary>
		public enum EPopupAction {
			None = 0,
			Close = 1,
			OkCancel = 2,
			YesNo = 3,
			Delete = 4,
			DeleteCancel = 5,
			SaveCancel = 6,
			SendCancel = 7,
			RestartCancel = 8,
			Wizard = 9,
			// Another name of YesNo: the caller (013) asks Close | No, which gives YesNo.
			No = YesNo,
			// The OK button alone (015).
			Ok = 10,
			// Other names of None, no button (015): content opened by a click, closed by the user.
			NoButton = None,
			Click = None,
			// Another name of OkCancel: a confirmation (011).
			Validate = OkCancel,
			// Another name of Close (009 asks SHOW_CLOSE: show the content with a close button).
			SHOW_CLOSE = Close
		}

		/// <summary>
		/// Read by setPosition; Bottom, PlacementTarget and BOTTOM all resolve to BottomParent.
		/// </summary>
		public enum EPlacementPopup {
			CenterScreen = 0,
			BottomParent = 1,
			CenterParent = 2,
			// Left of the parent, tops aligned (for a parent at the right of a window, e.g. its close button).
			TopLeftOfRightElt = 3,
			// Another name of BottomParent (015).
			Bottom = BottomParent,
			// Right of the parent, tops aligned (015).
			Right = 4,
			// Another name of BottomParent: anchored under the parent (011).
			PlacementTarget = BottomParent,
			// Another name of BottomParent (009).
			BOTTOM = BottomParent
		}
		#endregion

		#region Variables
		/// <summary>
		/// Only grows: each Open names its window POPUP1, POPUP2 and so on.
		/// </summary>
		private static int _counterPopup = 0;
		private Action<object, ConfirmationEventArgs> w_onAction;
		private FrameworkElement w_parent;
		private EPlacementPopup w_placement;
		private IntPtr _hwnd;
		private bool w_isModal = true;
		#endregion

		#region Properties
		public object UserState { get; private set; }
		/// <summary>
		/// When true, a result button still calls the callback but leaves the window open.
		/// </summary>
		public bool ManuelClose { get; private set; }
		#endregion

		#region Constructors
		/// <summary>
		/// All twelve buttons share one click handler, which reads each button's CommandParameter.
		/// The storyboard handler is removed either when it first completes or when the window
		/// unloads.
		/// </summary>
		public MyPopup() {
			InitializeComponent();

			this.Unloaded += myPopup_Unloaded;
			this.SizeChanged += myPopup_SizeChanged;
			foreach (Button button in new Button[] { buttonYes, buttonOk, buttonSave, buttonSend, buttonDelete, buttonNo, buttonCancel, buttonClose,
				buttonWizPrevious, buttonWizNext, buttonWizFinished, buttonWizCancel }) {
				button.Click += onButtonClick;
			}

			this.Background = Brushes.Transparent;

			this.SizeToContent = SizeToContent.Height;

			this.OnOpenScale_BeginStoryboard.Storyboard.Completed += storyboard_Completed;
		}

		/// <summary>
		/// Returns the dialog result when modal and null when modeless. An exception is logged and
		/// reported as false, the same value a cancelling button gives.
		/// </summary>
		public static bool? Open(object content, FrameworkElement parent
			, EPopupAction action
			, EPlacementPopup placement = EPlacementPopup.CenterScreen
			, string title = null
			, double top = double.NaN
			, double width = double.NaN
			, double height = double.NaN
			, bool isModal = true
			, Action<object, ConfirmationEventArgs> onAction = null
			, object userState = null
			, bool manuelClose = false
			) {

			try {
				MyPopup popup = new MyPopup {
					Name = string.Format("POPUP{0}", ++_counterPopup),
					Top = top,
					w_onAction = onAction,
					w_isModal = isModal,
					Width = width,
					Height = height,
					w_parent = parent,
					w_placement = placement,
					Owner = parent != null ? Window.GetWindow(parent) : null,
					UserState = userState,
					ManuelClose = manuelClose
				};

				popup.MouseEnter += (e, s) => {
					CMessengerManager.MOUSE_IS_IN_POPUP.Send(true);
				};

				popup.MouseLeave += (e, s) => {
					CMessengerManager.MOUSE_IS_IN_POPUP.Send(false);
				};

				if (!string.IsNullOrWhiteSpace(title)) {
					popup.Title = title;
				}

				// Content placed in the popup thus binds to the same data as the element that
				// opened it.
				if (content is FrameworkElement element && parent != null) {
					element.DataContext = parent.DataContext;
				}
				popup.setElement(content);

				if (content is PageTransition) {
					popup.displayWizard();
				} else {
					popup.displayButton(action);
				}

				// When the parent sits in a window, that window's top-left corner becomes the
				// starting position, replacing the top argument.
				if (parent != null) {
					var currentWindow = Window.GetWindow(parent);
					if (currentWindow != null) {
						popup.Top = currentWindow.Top;
						popup.Left = currentWindow.Left;
					}
				}

				// Each dimension left as NaN is sized to content; for example, width 400 with
				// height NaN gives SizeToContent.Height.
				if (double.IsNaN(width) && double.IsNaN(height)) {
					popup.SizeToContent = SizeToContent.WidthAndHeight;
				} else if (double.IsNaN(width)) {
					popup.SizeToContent = SizeToContent.Width;
				} else if (double.IsNaN(height)) {
					popup.SizeToContent = SizeToContent.Height;
				}

				popup.MoveThisWindow(new System.Drawing.Rectangle((int)popup.Left, (int)popup.Top, 1, 1));

				if (isModal) {
					return popup.ShowDialog();
				} else {
					popup.Show();
				}
				return null;
			} catch (Exception ex) {
				CLogger.Error(ex);
				return false;
			}
		}

		private void setPosition() {
			// Left and Top are set in pixels, as MoveThisWindow below takes them, so the centred
			// positions are multiplied by the DPI scale.
			DpiScale dpi = VisualTreeHelper.GetDpi(this);
			switch (w_placement) {
				case EPlacementPopup.CenterScreen:
					this.Left = (SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - this.ActualWidth) / 2) * dpi.DpiScaleX;
					this.Top = (SystemParameters.WorkArea.Top + (SystemParameters.WorkArea.Height - this.ActualHeight) / 2) * dpi.DpiScaleY;
					break;
				case EPlacementPopup.CenterParent:
					if (this.Owner != null) {
						this.Left = (this.Owner.Left + (this.Owner.ActualWidth - this.ActualWidth) / 2) * dpi.DpiScaleX;
						this.Top = (this.Owner.Top + (this.Owner.ActualHeight - this.ActualHeight) / 2) * dpi.DpiScaleY;
					}
					break;
				// Places the popup below the parent with a two-pixel gap, centred on it. A parent
				// at X 100 and 200 wide, with a popup 300 wide, gives Left = 100 + 100 - 150 = 50.
				case EPlacementPopup.BottomParent:
					Rect rectParent = w_parent.GetAbsolutePlacement(true);
					double top = rectParent.Y;
					double height = w_parent.ActualHeight;

					this.Top = top + height + 2;

					double left = rectParent.X;
					double parentWidth = rectParent.Width / 2;
					double popupWidth = this.ActualWidth / 2;

					this.Left = left + parentWidth - popupWidth;
					break;
				// The popup's right edge meets the parent's left edge.
				case EPlacementPopup.TopLeftOfRightElt:
					Rect rectElt = w_parent.GetAbsolutePlacement(true);
					this.Top = rectElt.Y;
					this.Left = rectElt.X - this.ActualWidth;
					break;
				case EPlacementPopup.Right:
					Rect rectRight = w_parent.GetAbsolutePlacement(true);
					this.Top = rectRight.Y;
					this.Left = rectRight.X + rectRight.Width;
					break;
				default:
					break;
			}
			// Whatever the placement, the final rectangle comes from RepositioningOnScreen and is
			// applied to the native window.
			Rect rectPopup = this.RepositioningOnScreen();

			MoveThisWindow(new System.Drawing.Rectangle((int)rectPopup.Left, (int)rectPopup.Top, (int)rectPopup.Width, (int)rectPopup.Height));
		}

		/// <summary>
		/// A string becomes a wrapping MyTextBlock. Any other type that is not a FrameworkElement
		/// makes the cast throw, which Open logs and turns into false.
		/// </summary>
		private void setElement(object element) {
			FrameworkElement fe;
			if (element is string) {
				fe = new MyTextBlock() { Text = (element as string).ToString(), TextWrapping = TextWrapping.WrapWithOverflow, VerticalAlignment = VerticalAlignment.Top };

			} else {
				fe = (FrameworkElement)element;
			}
			contentPresenter.Content = fe;
		}

		/// <summary>
		/// Pages are the PageTransition's resources under string keys, ordered by key as text, so a
		/// key page10 comes before page2. With no action, the first page is shown with a fade. With
		/// next or prev, the current page is located and the view steps one page with a slide.
		/// </summary>
		private void displayWizard(string action = null) {
			if (contentPresenter.Content is PageTransition pt) {
				wizardGrid.Visibility = Visibility.Visible;

				// Create the order list of element in the control
				var lisAllKey = pt.ResourcesContent.Keys.OfType<string>();
				string[] listAllKeySort = lisAllKey.OrderBy(u => u).ToArray();

				int index = 0;
				if (action == null) {
					pt.TransitionType = PageTransitionType.Fade;

					UserControl firstpage = (UserControl)pt.ResourcesContent[listAllKeySort[0]];
					pt.ShowPage(firstpage);
				} else {
					// search the actual control
					for (int i = 0; i < listAllKeySort.Length; i++) {
						if (pt.CurrentPage == (UserControl)pt.ResourcesContent[listAllKeySort[i]]) {
							index = i;
							break;
						}
					}

					// if button next
					if (action == "next") {
						pt.TransitionType = PageTransitionType.SlideAndFade;
						index++;
					}

					// if button prev
					if (action == "prev") {
						pt.TransitionType = PageTransitionType.ReverseSlideAndFade;
						index--;
					}

					// The index is clamped only at zero; the upper end relies on Next being hidden
					// on the last page.
					if (index < 0) {
						index = 0;
					}

					UserControl pageToShow = (UserControl)pt.ResourcesContent[listAllKeySort[index]];
					pageToShow.DataContext = pt.DataContext;

					pt.ShowPage(pageToShow);
				}

				// visibility the button onto condition
				if (index == 0) {
					// Hidden rather than Collapsed keeps the buttons' space, so the row does not
					// shift between pages.
					buttonWizPrevious.Visibility = Visibility.Hidden;
				} else {
					buttonWizPrevious.Visibility = Visibility.Visible;
				}

				if (index == listAllKeySort.Length - 1) {
					buttonWizNext.Visibility = Visibility.Hidden;
					buttonWizFinished.Visibility = Visibility.Visible;
				} else {
					buttonWizNext.Visibility = Visibility.Visible;
					buttonWizFinished.Visibility = Visibility.Hidden;
				}
			}
		}

		/// <summary>
		/// The eight action buttons are collapsed first, so only those of the chosen action show.
		/// The wizard buttons are not touched here.
		/// </summary>
		private void displayButton(EPopupAction action) {
			buttonCancel.Visibility = Visibility.Collapsed;
			buttonClose.Visibility = Visibility.Collapsed;
			buttonDelete.Visibility = Visibility.Collapsed;
			buttonNo.Visibility = Visibility.Collapsed;
			buttonOk.Visibility = Visibility.Collapsed;
			buttonSave.Visibility = Visibility.Collapsed;
			buttonYes.Visibility = Visibility.Collapsed;
			buttonSend.Visibility = Visibility.Collapsed;

			switch (action) {
				case EPopupAction.None:
				case EPopupAction.RestartCancel:
					break;
				case EPopupAction.Close:
					buttonClose.Visibility = Visibility.Visible;
					break;
				case EPopupAction.OkCancel:
					buttonOk.Visibility = Visibility.Visible;
					buttonCancel.Visibility = Visibility.Visible;
					break;
				case EPopupAction.Ok:
					buttonOk.Visibility = Visibility.Visible;
					break;
				case EPopupAction.YesNo:
					buttonYes.Visibility = Visibility.Visible;
					buttonNo.Visibility = Visibility.Visible;
					break;
				case EPopupAction.Delete:
					buttonDelete.Visibility = Visibility.Visible;
					break;
				case EPopupAction.DeleteCancel:
					buttonDelete.Visibility = Visibility.Visible;
					buttonCancel.Visibility = Visibility.Visible;
					break;
				case EPopupAction.SaveCancel:
					buttonSave.Visibility = Visibility.Visible;
					buttonCancel.Visibility = Visibility.Visible;
					break;
				case EPopupAction.SendCancel:
					buttonSend.Visibility = Visibility.Visible;
					buttonCancel.Visibility = Visibility.Visible;
					break;
				default:
					break;
			}
		}
		#endregion

		#region Events
		private void myPopup_SizeChanged(object sender, SizeChangedEventArgs e) {
			// A popup whose height falls below 100 from 100 or more closes itself; one that opens
			// smaller stays.
			if (ActualHeight < 100 && e.PreviousSize.Height >= 100) {
				Close();
			}
		}

		private void myPopup_Unloaded(object sender, RoutedEventArgs e) {
			// Removing the handler here covers a window unloaded before its opening storyboard
			// finished.
			OnOpenScale_BeginStoryboard.Storyboard.Completed -= storyboard_Completed;

			// to avoid memory leaks
			this.Content = null;
		}

		/// <summary>
		/// Runs once after the opening scale storyboard: the background becomes fully transparent
		/// white and the handler removes itself.
		/// </summary>
		private void storyboard_Completed(object sender, EventArgs e) {
			this.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#00FFFFFF");

			OnOpenScale_BeginStoryboard.Storyboard.Completed -= storyboard_Completed;
		}

		private void onPopupLoaded(object sender, RoutedEventArgs e) {
			setPosition();
		}
		
		/// <summary>
		/// A CommandParameter of next or prev only moves the wizard and produces no result. A
		/// parameter of true, in any letter case, gives true; every other value gives false; a
		/// button without a parameter does nothing. The callback gets a null sender. Then a modal
		/// window closes by setting DialogResult, and a modeless one by Close.
		/// </summary>
		private void onButtonClick(object sender, RoutedEventArgs e) {
			bool? value = null;

			if (sender is System.Windows.Controls.Button button 
				&& button.CommandParameter != null) {
				switch (button.CommandParameter.ToString().ToLower()) {
					case "next":
						displayWizard("next");
						break;
					case "prev":
						displayWizard("prev");
						break;
					case "true":
						value = true;
						break;
					default:
						value = false;
						break;
				}
			}

			if(value.HasValue) {
				if (w_onAction != null) {
					ConfirmationEventArgs arg = new ConfirmationEventArgs {
						IsOk = value
					};
					w_onAction(null, arg);
				}

				if (!ManuelClose) {
					if (w_isModal) {
						DialogResult = value;
					} else {
						Close();
					}
				}
			}
		}

		/// <summary>
		/// Alt combinations arrive as Key.System, so the real key is in SystemKey; other keys go on
		/// to the base handler.
		/// </summary>
		private void onKeyDown(object sender, KeyEventArgs e) {
			if ((Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.Space)
				|| (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4)) {
				// Interdit l'action de Alt+F4 ou Alt+Espace
				e.Handled = true;
				return;
			}

			base.OnKeyDown(e);
		}

		/// <summary>
		/// DragMove returns only after the mouse button is released, so the window is put back on
		/// screen once the drag ends.
		/// </summary>
		private void onMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			this.DragMove();
			this.RepositioningOnScreen();
		}

		/// <summary>
		/// Repositions after every size change, such as content growing under SizeToContent;
		/// myPopup_SizeChanged also reacts to the same changes.
		/// </summary>
		private void onSizeChanged(object sender, SizeChangedEventArgs e) {
			this.RepositioningOnScreen();
		}
		#endregion
	}

}
