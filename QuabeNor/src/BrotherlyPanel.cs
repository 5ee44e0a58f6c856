/*
 * Lays its children out one per Grid row, each row an equal star height, and rebuilds the rows on
 * load and on any layout pass that finds the child count changed or a child's data context
 * reporting itself dirty.
 */
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Interfaces;

namespace QuabeNor
{
	public class BrotherlyPanel : Grid
	{
		/// <summary>
		/// Static, so all panels of this type serialize their rebuilds on one lock.
		/// </summary>
		private static readonly object _locker = new object();

		private int _lastNumbreOfGridChildren;

		public BrotherlyPanel()
		{
			Loaded += loaded;
			LayoutUpdated += layoutUpdated;
		}

		private void layoutUpdated(object sender, System.EventArgs e)
		{
			if (_lastNumbreOfGridChildren != Children.Count)
			{
				buildRows();
				return;
			}

			foreach (FrameworkElement child in Children)
			{
				if (child.DataContext is IDirty refresh && refresh.IsDirty(true))
				{
					buildRows();
					return;
				}
			}
		}

		private void loaded(object sender, RoutedEventArgs e)
		{
			buildRows();
		}

		private void buildRows()
		{
			lock (_locker)
			{
				var i = 0;
				if (!RowDefinitions.IsReadOnly)
				{
					RowDefinitions.Clear();
					foreach (FrameworkElement child in Children)
					{
						var row = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
						RowDefinitions.Add(row);
						SetRow(child, i++);
					}
					_lastNumbreOfGridChildren = Children.Count;
					// Each child adds 80 to the minimum height: three children give 240.
					MinHeight = i * 80;
				}
			}
		}
	}
}
