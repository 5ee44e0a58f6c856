// Stand-in for WpfToolkit.Controls.VirtualizingWrapPanel (not served): lays its children out in rows, does not virtualize.
using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfToolkit.Controls
{
    /// <summary>How the space left in a row is shared out.</summary>
    public enum SpacingMode
    {
        None,
        Uniform,
        BetweenItemsOnly,
        StartAndEndOnly
    }

    /// <summary>
    /// Wrap panel: every child gets ItemSize (or the size of the first child when ItemSize is empty);
    /// with StretchItems the items of a row are widened to fill it.
    /// </summary>
    public class VirtualizingWrapPanel : Panel
    {
        public static readonly DependencyProperty ItemSizeProperty = DependencyProperty.Register(nameof(ItemSize), typeof(Size), typeof(VirtualizingWrapPanel),
            new FrameworkPropertyMetadata(Size.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty StretchItemsProperty = DependencyProperty.Register(nameof(StretchItems), typeof(bool), typeof(VirtualizingWrapPanel),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty SpacingModeProperty = DependencyProperty.Register(nameof(SpacingMode), typeof(SpacingMode), typeof(VirtualizingWrapPanel),
            new FrameworkPropertyMetadata(SpacingMode.Uniform, FrameworkPropertyMetadataOptions.AffectsArrange));

        public Size ItemSize { get => (Size)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public bool StretchItems { get => (bool)GetValue(StretchItemsProperty); set => SetValue(StretchItemsProperty, value); }
        public SpacingMode SpacingMode { get => (SpacingMode)GetValue(SpacingModeProperty); set => SetValue(SpacingModeProperty, value); }

        private Size getItemSize()
        {
            if (!ItemSize.IsEmpty)
                return ItemSize;
            if (InternalChildren.Count > 0)
                return InternalChildren[0].DesiredSize;
            return new Size(0, 0);
        }

        private int itemsPerRow(double width, Size itemSize)
        {
            if (itemSize.Width <= 0 || double.IsInfinity(width))
                return Math.Max(1, InternalChildren.Count);
            return Math.Max(1, (int)Math.Floor(width / itemSize.Width));
        }

        /// <summary>Size given to each child in a row of the given width.</summary>
        protected Size CalculateChildArrangeSize(Size finalSize)
        {
            var itemSize = getItemSize();
            if (StretchItems && itemSize.Width > 0 && !double.IsInfinity(finalSize.Width))
            {
                var perRow = itemsPerRow(finalSize.Width, itemSize);
                return new Size(finalSize.Width / perRow, itemSize.Height);
            }
            return itemSize;
        }

        /// <summary>Called after each measure, once the children are realised (here all of them).</summary>
        protected virtual void VirtualizeItems()
        {
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var childConstraint = ItemSize.IsEmpty ? new Size(double.PositiveInfinity, double.PositiveInfinity) : ItemSize;
            foreach (UIElement child in InternalChildren)
                child.Measure(childConstraint);
            var itemSize = getItemSize();
            var perRow = itemsPerRow(availableSize.Width, itemSize);
            var rows = (InternalChildren.Count + perRow - 1) / perRow;
            var width = double.IsInfinity(availableSize.Width) ? perRow * itemSize.Width : availableSize.Width;
            VirtualizeItems();
            return new Size(width, rows * itemSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var itemSize = getItemSize();
            var childSize = CalculateChildArrangeSize(finalSize);
            var perRow = itemsPerRow(finalSize.Width, itemSize);
            var spacing = 0.0;
            if (!StretchItems && SpacingMode != SpacingMode.None && perRow > 0)
                spacing = Math.Max(0, (finalSize.Width - perRow * childSize.Width) / (perRow + 1));
            for (var i = 0; i < InternalChildren.Count; i++)
            {
                var column = i % perRow;
                var row = i / perRow;
                var x = spacing + column * (childSize.Width + spacing);
                InternalChildren[i].Arrange(new Rect(x, row * childSize.Height, childSize.Width, childSize.Height));
            }
            return finalSize;
        }
    }
}
