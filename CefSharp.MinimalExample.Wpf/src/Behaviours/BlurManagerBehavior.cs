/*
 * Attached properties that, when set on a WPF window, make its background partly transparent and
 * ask Windows to blur what lies behind it. A change to either property runs onChangeTransparency.
 * If the window already has a background, it applies the effect at once; otherwise it waits for
 * the window's Loaded event. EnableBlur rewrites the alpha of a solid or gradient background, then
 * enableBlur passes a blur-behind AccentPolicy to SetWindowCompositionAttribute for the window
 * handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;

namespace CefSharp.MinimalExample.Wpf.Behaviours
{
    public class BlurManagerBehavior
    {
        #region Code pour la transparence
        /// <summary>
        /// Alpha applied to the window background, default 100; the cast to byte in EnableBlur
        /// keeps only the low byte, so 300 becomes 44.
        /// </summary>
        public static readonly DependencyProperty TransparencyProperty = DependencyProperty.RegisterAttached("Transparency", typeof(int), typeof(BlurManagerBehavior), new PropertyMetadata(100, onChangeTransparency));
        /// <summary>
        /// When false, EnableBlur forces the alpha to 255, so the background stays opaque while the
        /// blur accent is still set.
        /// </summary>
        public static readonly DependencyProperty EnableTransparencyProperty = DependencyProperty.RegisterAttached("EnableTransparency", typeof(bool), typeof(BlurManagerBehavior), new PropertyMetadata(true, onChangeTransparency));
        /// <summary>
        /// Takes the window handle and a WindowCompositionAttributeData whose Data field points at
        /// the AccentPolicy copied to unmanaged memory.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

        #region DLL INTERNES

        /// <summary>
        /// Sequential layout keeps the fields in declared order when StructureToPtr copies the
        /// struct out; only AccentState is set below, and the other fields stay 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct AccentPolicy
        {
            public AccentState AccentState;
            public int AccentFlags;
            public int GradientColor;
            public int AnimationId;
        }
        [Flags]
        enum DWM_BB
        {
            Enable = 1,
            BlurRegion = 2,
            TransitionMaximized = 4
        }
        internal enum WindowCompositionAttribute
        {
            WCA_ACCENT_POLICY = 19
        }
        internal enum AccentState
        {
            ACCENT_DISABLED = 0,
            ACCENT_ENABLE_GRADIENT = 1,
            ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
            ACCENT_ENABLE_BLURBEHIND = 3,
            ACCENT_INVALID_STATE = 4
        }
        internal struct WindowCompositionAttributeData
        {
            public WindowCompositionAttribute Attribute;
            public IntPtr Data;
            public int SizeOfData;
        }
        #endregion

        public static int GetTransparency(DependencyObject obj)
        {
            return (int)obj.GetValue(TransparencyProperty);
        }
        public static void SetTransparency(DependencyObject obj, int value)
        {
            obj.SetValue(TransparencyProperty, value);
        }
        public static bool GetEnableTransparency(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableTransparencyProperty);
        }
        public static void SetEnableTransparency(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableTransparencyProperty, value);
        }

        /// <summary>
        /// Only windows are handled; a window whose Background is still null is deferred to its
        /// Loaded event so the background can be read then.
        /// </summary>
        private static void onChangeTransparency(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                if (window.Background == null)
                    window.Loaded += window_Loaded;
                else
                    EnableBlur(window, GetTransparency(window));
            }
        }
        /// <summary>
        /// Unsubscribes in finally so the handler runs once per subscription even when EnableBlur
        /// throws.
        /// </summary>
        private static void window_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                try { EnableBlur(window, GetTransparency(window)); }
                finally
                {
                    window.Loaded -= window_Loaded;
                }
            }
        }
        public static void EnableBlur(Window window, int transparency)
        {
            var os = Environment.OSVersion;
            // Version 6.2 and above is treated as supported, including a later major version
            // whose minor number is below 2.
            if (os.Version >= new Version(6, 2))
            {
                if (!GetEnableTransparency(window)) transparency = 255;
                SolidColorBrush brush = window.Background as SolidColorBrush;

                // A solid background is replaced by a new brush with the same RGB and the new
                // alpha, e.g. white with transparency 100 becomes #64FFFFFF.
                if (brush != null)
                {
                    Color color = brush.Color;
                    Color blurColor = Color.FromArgb((byte)transparency, color.R, color.G, color.B);
                    window.Background = new SolidColorBrush(blurColor);
                }
                else
                {
                    // Gradient stops are changed in place, each getting the same alpha; any other
                    // brush type is left as it is, but blur is still enabled.
                    GradientBrush gradientBrush = window.Background as GradientBrush;
                    if (gradientBrush != null)
                    {
                        foreach (GradientStop gs in gradientBrush.GradientStops)
                        {
                            gs.Color = System.Windows.Media.Color.FromArgb((byte)transparency, gs.Color.R, gs.Color.G, gs.Color.B);
                        }
                    }
                }
                enableBlur(window);
            }
        }
        /// <summary>
        /// Copies a blur-behind AccentPolicy into unmanaged memory, hands its pointer and size to
        /// SetWindowCompositionAttribute, and frees the memory once the call returns.
        /// </summary>
        private static void enableBlur(Window window)
        {
            var windowHelper = new WindowInteropHelper(window);

            var accent = new AccentPolicy();
            var accentStructSize = Marshal.SizeOf(accent);
            accent.AccentState = AccentState.ACCENT_ENABLE_BLURBEHIND;

            var accentPtr = Marshal.AllocHGlobal(accentStructSize);
            Marshal.StructureToPtr(accent, accentPtr, false);

            var data = new WindowCompositionAttributeData();
            data.Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY;
            data.SizeOfData = accentStructSize;
            data.Data = accentPtr;

            SetWindowCompositionAttribute(windowHelper.Handle, ref data);

            Marshal.FreeHGlobal(accentPtr);
        }
        #endregion
    }

}
