using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZenvoTec.Display
{
    /// <summary>
    /// One screen of the computer as IDispatcherHelper.GetScreens gives it: its whole area and work
    /// area (in pixels) and its dpi.
    /// </summary>
    public class CDisplayInfo
    {
        public Rect MonitorArea { get; set; }
        public Rect WorkArea { get; set; }

        /// <summary>
        /// "1" for the primary screen.
        /// </summary>
        public string Availability { get; set; }

        public double DpiX { get; set; } = 96;
        public double DpiY { get; set; } = 96;

        /// <summary>
        /// Dpi scale against 96 dpi (1 at 100 %): pixels divided by it give WPF units.
        /// </summary>
        public double PercentDpiX => DpiX / 96;
        public double PercentDpiY => DpiY / 96;
    }

    /// <summary>
    /// The screens of the computer.
    /// </summary>
    public class CDisplayInfoCollection : List<CDisplayInfo>
    {
        /// <summary>
        /// The screen whose area holds the point, else the first one.
        /// </summary>
        public CDisplayInfo GetDisplayFromPoint(double x, double y)
        {
            return this.FirstOrDefault(u => u.MonitorArea.Contains(new Point(x, y))) ?? this.FirstOrDefault();
        }
    }
}
