using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using TWS_Logger;

namespace QuabeNor
{
    public class MyWrapPanelOld : WrapPanel
    {
        private Style ItemContainerStyle;
        private Thickness MarginChild;

        public MyWrapPanelOld()
        {
            this.Loaded += MyWrapPanel_Loaded;
            // The style lookup runs before the panel loads. If it fails, the error is logged and
            // MarginChild stays at zero thickness.
            onLoadInfo();
        }

        void onLoadInfo()
        {
            try
            {
                ItemContainerStyle = (Style)Application.Current.FindResource("ItemContainerPref");

                foreach (Setter setter in ItemContainerStyle.Setters)
                {
                    // Setters are matched by property name. If several set Margin, the last one
                    // wins.
                    if (setter.Property.ToString().Equals("Margin"))
                    {
                        MarginChild = (Thickness)setter.Value;
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        private void MyWrapPanel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                double maxHeight = 0;
                double marginControl = 0;

                MyWrapPanelOld myWrapPanel = (MyWrapPanelOld)sender;

                if (myWrapPanel != null && myWrapPanel.Children.Count > 0)
                {
                    foreach (FrameworkElement child in myWrapPanel.Children)
                    {
                        marginControl = child.Margin.Top + child.Margin.Bottom;
                        // The style margin is used only for children whose own top and bottom
                        // margins add up to zero.
                        marginControl = marginControl == 0 ? (MarginChild.Top + MarginChild.Bottom) / 2 : marginControl;

                        if (child.ActualHeight + marginControl > maxHeight)
                        {
                            maxHeight = child.ActualHeight + marginControl;
                        }
                    }
                }

                // Every row gets the tallest child's height plus its margin. For example, a
                // 20-high child with margins 2 and 2 gives 24. With no children the height is left unset.
                if (maxHeight > 0)
                    myWrapPanel.ItemHeight = maxHeight;
            }
            catch (Exception ce)
            {
                CLogger.Error(ce);
            }
        }
    }
}
