/*
 * A wrap panel that stretches its items with uniform spacing. It caps each child's MaxWidth at the
 * item width the base panel computes, and recomputes that cap after a render-size change and after
 * each virtualization pass.
 */
using System.Windows;
using TWS_Logger;
using WpfToolkit.Controls;

namespace QuabeNor
{
    public class MyVirtualizingWrapPanel : VirtualizingWrapPanel
    {
        public MyVirtualizingWrapPanel()
        {
            StretchItems = true;
            SpacingMode = SpacingMode.Uniform;
        }

        protected override void OnChildDesiredSizeChanged(UIElement child)
        {
            base.OnChildDesiredSizeChanged(child);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // The arrange size is worked out from the new panel size, so the children narrow or
            // widen along with the panel.
            var childSizeMaj = CalculateChildArrangeSize(sizeInfo.NewSize);
            foreach (var child in Children)
            {
                if (child is FrameworkElement element)
                {
                    element.MaxWidth = childSizeMaj.Width;
                }
            }
        }

        protected override void VirtualizeItems()
        {
            base.VirtualizeItems();
            // Repeated after virtualization so that children realized in this pass get the cap
            // too. Here the cap is based on DesiredSize.
            var childSizeMaj = CalculateChildArrangeSize(DesiredSize);
            foreach (var child in Children)
            {
                if (child is FrameworkElement element)
                {
                    element.MaxWidth = childSizeMaj.Width;
                }
            }
        }
    }
}
