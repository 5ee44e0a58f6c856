/*
 * A combo box that runs CommandSelect with CommandSelectParameter when the selection moves to a
 * different item, and blends its foreground on load or on Update when BlendingMode is on and the
 * foreground is a solid brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QuabeNor
{
	public class MyComboBox : ComboBox, QuabeNor.Theme.Intefaces.IBlending
	{
		/// <summary>
		/// The item CommandSelect last ran for; compared by reference, and updated only while a
		/// command is set.
		/// </summary>
		private object _lastSelected;

		public static readonly DependencyProperty CommandSelectProperty =
			DependencyProperty.RegisterAttached("CommandSelect", typeof(ICommand), typeof(MyComboBox));

		public static readonly DependencyProperty CommandSelectParameterProperty =
			DependencyProperty.RegisterAttached("CommandSelectParameter", typeof(string), typeof(MyComboBox));

		public static readonly DependencyProperty BlendingModeProperty =
			DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyComboBox),
												new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

		public ICommand CommandSelect
		{
			get { return (ICommand)GetValue(CommandSelectProperty); }
			set { SetValue(CommandSelectProperty, value); }
		}

		public string CommandSelectParameter
		{
			get { return (string)GetValue(CommandSelectParameterProperty); }
			set { SetValue(CommandSelectParameterProperty, value); }
		}

		public bool BlendingMode
		{
			get { return (bool)GetValue(BlendingModeProperty); }
			set { SetValue(BlendingModeProperty, value); }
		}

		public MyComboBox()
		{
			Loaded += onLoaded;
			Unloaded += onUnloaded;
			SelectionChanged += onSelectionChanged;
		}

		~MyComboBox()
		{
		}

		private void onUnloaded(object sender, RoutedEventArgs e)
		{
			// Detaches the selection handler when the box leaves the tree; onLoaded attaches it again.
			SelectionChanged -= onSelectionChanged;
		}

		private void onSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (CommandSelect != null)
			{
				// Skips the command when SelectionChanged fires but the selected item is the same
				// object the command last ran for.
				if (_lastSelected != SelectedItem)
				{
					CommandSelect.Execute(CommandSelectParameter);
					_lastSelected = SelectedItem;
				}
			}
		}

		private void onLoaded(object sender, RoutedEventArgs e)
		{
			// Removing first keeps exactly one subscription: the constructor already attached the
			// handler and removing an unattached handler is a no-op, so a reload after onUnloaded
			// re-attaches it once.
			SelectionChanged -= onSelectionChanged;
			SelectionChanged += onSelectionChanged;
			blending();
		}

		public void Update()
		{
			blending();
		}

		public void Update(Color backgroundColor)
		{
		}

		private void blending()
		{
			// A gradient or other non-solid foreground brush is left unchanged.
			if (Foreground is SolidColorBrush && BlendingMode)
			{
				var c = ((SolidColorBrush)Foreground).Color;
				Foreground = QuabeNor.Theme.BlendingManager.Blending(c, this);
			}
		}
	}
}
