/*
 * An items control that, when UseInSmartAttendant is true at template time, takes its items panel
 * from the application resource MyBrotherlyPanelTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor
{
	public class MyDisplayCallQueues : ItemsControl
	{
		public static readonly DependencyProperty UseInSmartAttendantProperty =
			DependencyProperty.Register("UseInSmartAttendant", typeof(bool), typeof(MyDisplayCallQueues), new UIPropertyMetadata(false));

		public bool UseInSmartAttendant
		{
			get { return (bool)GetValue(UseInSmartAttendantProperty); }
			set { SetValue(UseInSmartAttendantProperty, value); }
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Read only here, so changing the flag after the template is applied does not swap the
			// panel.
			if (UseInSmartAttendant)
			{
				ItemsPanel = (ItemsPanelTemplate)Application.Current.Resources["MyBrotherlyPanelTemplate"];
			}
		}

		public MyDisplayCallQueues()
		{
		}
	}
}
