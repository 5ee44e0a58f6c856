/*
 * Window helpers: one shifts a window left or up when it runs past the right or bottom edge of the
 * work area of the monitor under its top-left corner. The other tells whether a window of a given
 * type, and optionally of a given name, is open in the application.
 */
using System;
using System.Linq;
using System.Windows;
using QuabeNor.Xaml;
using TWS_Logger;
using ZenvoTec.Display;

namespace QuabeNor.Extensions
{
    public static class WindowExtension
    {
        public static Rect RepositioningOnScreen(this Window window)
        {
            try
            {
                WpfScreen.GetDisplays();

                var display = WpfScreen.GetMonitor(new Point(window.Left, window.Top));
                var actualBottomLeft = new Point(window.Left + window.ActualWidth, window.Top + window.ActualHeight);
                // Only overflow past the right or bottom edge moves the window, and the new
                // position subtracts the DPI-scaled size: for example, right edge 1920, width 400
                // and PercentDpiX 1 give Left 1520.
                if (actualBottomLeft.X > display.WorkArea.Right)
                {
                    window.Left = display.WorkArea.Right - window.ActualWidth * display.PercentDpiX;
                }
                if (actualBottomLeft.Y > display.WorkArea.Bottom)
                {
                    window.Top = display.WorkArea.Bottom - window.ActualHeight * display.PercentDpiY;
                }
                // Width and Height, not the actual sizes tested above, fill the result; the catch
                // returns the same shape after logging.
                return new Rect() { X = window.Left, Y = window.Top, Width = window.Width, Height = window.Height };
            }
            catch(Exception e)
            {
                CLogger.Error(e);
                return new Rect() { X = window.Left, Y = window.Top, Width = window.Width, Height = window.Height };
            }
        }

        static CDisplayInfo getTopLeft(Rect rect, CDisplayInfoCollection screens)
        {
            return screens.FirstOrDefault(u => u.MonitorArea.Contains(rect.TopLeft));
        }
        static CDisplayInfo getBottomRight(Rect rect,CDisplayInfoCollection screens)
        {
            // Horizontal bounds come from the monitor area and vertical ones from the work area,
            // all inclusive.
            return screens.FirstOrDefault(u =>
                rect.BottomRight.X >= u.MonitorArea.Left &&
                rect.BottomRight.X <= u.MonitorArea.Right &&
                rect.BottomRight.Y >= u.WorkArea.Top &&
                rect.BottomRight.Y <= u.WorkArea.Bottom);
        }

        public static bool IsWindowOpen<T>(this T window, string name = "") where T : Window
        {
            // The window argument only fixes T; name matching is an exact, case-sensitive
            // comparison.
            return string.IsNullOrEmpty(name)
               ? Application.Current.Windows.OfType<T>().Any()
               : Application.Current.Windows.OfType<T>().Any(w => w.Name.Equals(name));
        }
    }
}
