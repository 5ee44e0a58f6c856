using System.Windows;
using System.Windows.Controls;

namespace QuabeNor
{

    /// <summary>
    /// Grid that gives each child its own equal star-width column, in child order.
    /// </summary>
    public class MyGridPanel : Grid
    {
        public MyGridPanel()
        {
            Loaded += new RoutedEventHandler(MyGridPanel_Loaded);
        }

        private void MyGridPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded event. A control that is loaded again rebuilds its
            // columns from the current children.
            ColumnDefinitions.Clear();
            for (int i = 0; i < Children.Count; i++)
            {

                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                SetColumn(Children[i], i);
            }
        }
    }
}
