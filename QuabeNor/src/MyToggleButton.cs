/*
 * A toggle button that re-runs foreground blending after almost every state change: loading,
 * checking, unchecking, mouse enter, leave, down and up, and pressed changes. Update waits 15 ms
 * on a background task and then hands blending to the dispatcher helper, which blends the
 * foreground against the template's content presenter and asks ThemeManager to blend all elements.
 * It also swaps between two tooltips by check state, and it carries icon-style and sort properties
 * that this class itself does not read.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using RaldaNo;
using TWS_Logger;
using ZenvoTec.Interfaces;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;

namespace QuabeNor
{
	public class MyToggleButton : ToggleButton, IBlending
	{
		/// <summary>
		/// Found in OnApplyTemplate; stays null until then, and blending passes it on as it is.
		/// </summary>
		private ContentPresenter contentPresenter;

		public static readonly DependencyProperty BlendingModeProperty =
			DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyToggleButton),
												new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

		public static readonly DependencyProperty IconStyleProperty =
			DependencyProperty.RegisterAttached("IconStyle", typeof(Style), typeof(MyToggleButton));

		public static readonly DependencyProperty CheckedIconStyleProperty =
			DependencyProperty.RegisterAttached("CheckedIconStyle", typeof(Style), typeof(MyToggleButton));

		public static readonly DependencyProperty UncheckedIconStyleProperty =
			DependencyProperty.RegisterAttached("UncheckedIconStyle", typeof(Style), typeof(MyToggleButton));

		public static readonly DependencyProperty SortTextProperty =
			DependencyProperty.RegisterAttached("SortText", typeof(string), typeof(MyToggleButton));

		public static readonly DependencyProperty SortTypeProperty =
			DependencyProperty.RegisterAttached("SortType", typeof(ESortContact), typeof(MyToggleButton));

		public ESortContact SortType
		{
			get { return (ESortContact)GetValue(SortTypeProperty); }
			set { SetValue(SortTypeProperty, value); }
		}

		public string SortText
		{
			get { return (string)GetValue(SortTextProperty); }
			set { SetValue(SortTextProperty, value); }
		}

		public Style IconStyle
		{
			get { return (Style)GetValue(IconStyleProperty); }
			set { SetValue(IconStyleProperty, value); }
		}

		public Style CheckedIconStyle
		{
			get { return (Style)GetValue(CheckedIconStyleProperty); }
			set { SetValue(CheckedIconStyleProperty, value); }
		}

		public Style UncheckedIconStyle
		{
			get { return (Style)GetValue(UncheckedIconStyleProperty); }
			set { SetValue(UncheckedIconStyleProperty, value); }
		}

		public bool BlendingMode
		{
			get { return (bool)GetValue(BlendingModeProperty); }
			set { SetValue(BlendingModeProperty, value); }
		}

		public object TooltipChecked
		{
			get { return GetValue(TooltipCheckedProperty); }
			set { SetValue(TooltipCheckedProperty, value); }
		}

		public object TooltipUnchecked
		{
			get { return GetValue(TooltipUncheckedProperty); }
			set { SetValue(TooltipUncheckedProperty, value); }
		}

		public static readonly DependencyProperty TooltipCheckedProperty =
			DependencyProperty.RegisterAttached("TooltipChecked", typeof(object), typeof(MyToggleButton));

		public static readonly DependencyProperty TooltipUncheckedProperty =
			DependencyProperty.RegisterAttached("TooltipUnchecked", typeof(object), typeof(MyToggleButton));

		public MyToggleButton()
		{
			Loaded += MyToggleButton_Loaded;
			Checked += MyToggleButton_Checked;
			Unchecked += MyToggleButton_Unchecked;
			ToolTipOpening += myToggleButton_ToolTipOpening;
		}

		private void myToggleButton_ToolTipOpening(object sender, ToolTipEventArgs e)
		{
			// Both tooltips must be set; with only one, the placeholder set in the Loaded handler
			// is shown unchanged.
			if (TooltipChecked != null && TooltipUnchecked != null)
			{
				if (IsChecked == true)
				{
					ToolTip = TooltipChecked;
				}
				else if (IsChecked == false)
				{
					ToolTip = TooltipUnchecked;
				}
				else
				{
					// An indeterminate state (IsChecked null) clears the tooltip.
					ToolTip = null;
				}
			}
		}

		private void MyToggleButton_Unchecked(object sender, RoutedEventArgs e)
		{
			Update();
		}

		private void MyToggleButton_Checked(object sender, RoutedEventArgs e)
		{
			Update();
		}

		private void MyToggleButton_Loaded(object sender, RoutedEventArgs e)
		{
			// A non-null ToolTip is needed for ToolTipOpening to be raised at all; this
			// placeholder text is replaced there when the tooltip opens.
			if (TooltipChecked != null || TooltipUnchecked != null)
			{
				ToolTip = "Tooltip";
			}
			Update();
		}

		/// <summary>
		/// Together with the Checked handler this runs Update twice on each check, since
		/// base.OnChecked raises Checked.
		/// </summary>
		protected override void OnChecked(RoutedEventArgs e)
		{
			base.OnChecked(e);
			Update();
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			Update();
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			Update();
		}

		protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnIsPressedChanged(e);
			Update();
		}

		protected override void OnClick()
		{
			// Exceptions thrown while toggling, raising Click or running the bound command are
			// logged and not rethrown.
			try
			{
				base.OnClick();
			}
			catch (Exception exc)
			{
				CLogger.Error(exc);
			}
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			base.OnMouseDown(e);
			Update();
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);
			Update();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			contentPresenter = (ContentPresenter)GetTemplateChild("contentPresenter");
		}

		private void blending()
		{
			// Update calls this from a thread-pool task, so the work goes through the dispatcher
			// helper instead of touching the control directly.
			SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
			{
				if (BlendingMode && Foreground is SolidColorBrush)
				{
					var c = ((SolidColorBrush)Foreground).Color;
					Foreground = BlendingManager.Blending(c, contentPresenter);
				}
				// Runs even when BlendingMode is off or the foreground is not a solid brush.
				ThemeManager.Instance.BlendingAllElements(this);
			});
		}

		public void Update()
		{
			// Fire-and-forget: the task is not awaited, so several quick state changes queue
			// several blending passes, each starting at least 15 ms later.
			Task.Factory.StartNew(async () =>
			{
				await Task.Delay(15);
				blending();
			});
		}

		public void Update(Color backgroundColor)
		{
		}
	}
}
