/*
 * Single-row uniform grid that hosts tab items, stretching them across the width, but left-aligned
 * when the width on offer exceeds the sum of the tabs' MaxWidth values.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BelteVel
{
    public class UniformTabPanel : UniformGrid
    {
        public UniformTabPanel()
        {
            IsItemsHost = true;
            Rows = 1;
            HorizontalAlignment = HorizontalAlignment.Stretch;
        }
        protected override Size MeasureOverride(Size constraint)
        {
            double width = Children.OfType<TabItem>().Sum(tab => tab.MaxWidth);
            // MaxWidth defaults to infinity, so one unlimited tab makes the sum infinite and
            // leaves the alignment unchanged.
            if (!double.IsInfinity(width))
            {
                HorizontalAlignment = constraint.Width > width ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
            }
            return base.MeasureOverride(constraint);
        }
    }
}
