using System;
using System.Windows.Media;

namespace QuabeNor
{
    /// <summary>A colour as hue, lightness and saturation, to make it lighter or darker.</summary>
    public class HlsColor
    {
        private readonly byte _alpha;

        public double Hue { get; set; }
        public double Lightness { get; set; }
        public double Saturation { get; set; }

        public HlsColor(Color color)
        {
            _alpha = color.A;
            double r = color.R / 255.0, g = color.G / 255.0, b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b));
            double min = Math.Min(r, Math.Min(g, b));
            Lightness = (max + min) / 2;
            if (max == min)
            {
                Hue = 0;
                Saturation = 0;
                return;
            }
            double d = max - min;
            Saturation = Lightness > 0.5 ? d / (2 - max - min) : d / (max + min);
            if (max == r)
                Hue = (g - b) / d + (g < b ? 6 : 0);
            else if (max == g)
                Hue = (b - r) / d + 2;
            else
                Hue = (r - g) / d + 4;
            Hue /= 6;
        }

        /// <summary>The colour with its lightness multiplied by the factor (at most white).</summary>
        public Color Lighter(float factor)
        {
            return toColor(Math.Min(1, Lightness * factor));
        }

        /// <summary>The colour with its lightness divided by the factor.</summary>
        public Color Darker(float factor)
        {
            return toColor(Math.Max(0, Lightness / factor));
        }

        private Color toColor(double lightness)
        {
            double r, g, b;
            if (Saturation == 0)
            {
                r = g = b = lightness;
            }
            else
            {
                double q = lightness < 0.5 ? lightness * (1 + Saturation) : lightness + Saturation - lightness * Saturation;
                double p = 2 * lightness - q;
                r = hueToRgb(p, q, Hue + 1.0 / 3);
                g = hueToRgb(p, q, Hue);
                b = hueToRgb(p, q, Hue - 1.0 / 3);
            }
            return Color.FromArgb(_alpha, (byte)Math.Round(r * 255), (byte)Math.Round(g * 255), (byte)Math.Round(b * 255));
        }

        private static double hueToRgb(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 1.0 / 2) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }
    }
}
