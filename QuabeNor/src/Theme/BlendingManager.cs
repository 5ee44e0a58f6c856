using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuabeNor.Theme.Intefaces;
using QuabeNor.Xaml;

namespace QuabeNor.Theme
{
    /// <summary>
    /// Keeps foreground colours readable on their background: a colour too close in brightness to
    /// the background is replaced by black or white.
    /// </summary>
    public static class BlendingManager
    {
        /// <summary>Brightness difference under which a foreground is not readable (W3C: 125).</summary>
        private const double MinimumBrightnessDifference = 125;

        /// <summary>Perceived brightness, 0 (black) to 255 (white).</summary>
        private static double brightness(Color color)
        {
            return 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
        }

        /// <summary>True when the colour is brighter than the threshold (0 to 255).</summary>
        public static bool Brightness(Color color, int threshold)
        {
            return brightness(color) > threshold;
        }

        /// <summary>The colour darkened by the fraction (0: same, 1: black).</summary>
        public static Color Darker(Color color, float fraction)
        {
            float keep = 1 - fraction;
            return Color.FromArgb(color.A, (byte)(color.R * keep), (byte)(color.G * keep), (byte)(color.B * keep));
        }

        /// <summary>The colour lightened by the fraction (0: same, 1: white).</summary>
        public static Color Lighter(Color color, float fraction)
        {
            return Color.FromArgb(color.A, (byte)(color.R + (255 - color.R) * fraction), (byte)(color.G + (255 - color.G) * fraction), (byte)(color.B + (255 - color.B) * fraction));
        }

        /// <summary>The foreground to use on that background.</summary>
        public static SolidColorBrush Blending(Color foreground, Color background)
        {
            if (Math.Abs(brightness(foreground) - brightness(background)) >= MinimumBrightnessDifference)
                return new SolidColorBrush(foreground);
            return new SolidColorBrush(brightness(background) > 128 ? Colors.Black : Colors.White);
        }

        /// <summary>The foreground to use on the background behind the element.</summary>
        public static SolidColorBrush Blending(Color foreground, FrameworkElement element)
        {
            return Blending(foreground, GetParentColor(element));
        }

        /// <summary>
        /// The first opaque solid background found from the element up through its parents; white
        /// when there is none.
        /// </summary>
        public static Color GetParentColor(FrameworkElement element)
        {
            DependencyObject current = element;
            while (current != null)
            {
                Brush background = null;
                if (current is Control control)
                    background = control.Background;
                else if (current is Panel panel)
                    background = panel.Background;
                else if (current is Border border)
                    background = border.Background;
                if (background is SolidColorBrush solid && solid.Color.A > 0)
                    return solid.Color;
                current = VisualTreeHelper.GetParent(current) ?? (current as FrameworkElement)?.Parent;
            }
            return Colors.White;
        }

        /// <summary>Redraws every blending element under the root against its background.</summary>
        public static void BlendingAllElements(DependencyObject root)
        {
            foreach (DependencyObject child in XamlTools.FindVisualChildren<DependencyObject>(root))
            {
                if (child is IBlending blending && blending.BlendingMode)
                    blending.Update();
            }
        }

        /// <summary>Redraws every blending element under the root against the given background.</summary>
        public static void BlendingAllElements(DependencyObject root, Color background)
        {
            foreach (DependencyObject child in XamlTools.FindVisualChildren<DependencyObject>(root))
            {
                if (child is IBlending blending && blending.BlendingMode)
                    blending.Update(background);
            }
        }
    }
}
