/*
 * Gives a window a translucent, blurred background. A change of Transparency or EnableTransparency
 * rewrites the alpha of the window's background brush, then requests a blur-behind accent through
 * the native SetWindowCompositionAttribute call in user32. When the window has no background yet,
 * the work is deferred to its Loaded event; otherwise it runs at once. EnableBlur can also be
 * called directly with an explicit alpha.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using QuabeNor;
using QuabeNor.Theme;
using TWS_Logger;

namespace QuabeNor.Behavior
{
    public class BlurManagerBehavior
    {
        #region class structures / enums / etc...
        internal enum AccentState
        {
            ACCENT_DISABLED = 0,
            ACCENT_ENABLE_GRADIENT = 1,
            ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
            ACCENT_ENABLE_BLURBEHIND = 3,
            ACCENT_INVALID_STATE = 4
        }

        internal enum WindowCompositionAttribute
        {
            WCA_ACCENT_POLICY = 19
        }

        /// <summary>
        /// Sequential layout keeps the fields in declared order, which is the order the native call
        /// reads them in, so reordering or resizing fields changes what it receives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct AccentPolicy
        {
            public AccentState AccentState;
            public int AccentFlags;
            public int GradientColor;
            public int AnimationId;
        }

        /// <summary>
        /// Carries the attribute kind, a pointer to the accent data and that data's size in bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct WindowCompositionAttributeData
        {
            public WindowCompositionAttribute Attribute;
            public IntPtr Data;
            public int SizeOfData;
        }

        [Flags]
        private enum DWM_BB
        {
            Enable = 1,
            BlurRegion = 2,
            TransitionMaximized = 4
        }
        #endregion

        #region DllImports

        [DllImport("user32.dll")]
        internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);
        #endregion

        #region Properties

        /// <summary>
        /// Alpha written into the background, from 0 (fully transparent) to 255 (opaque); the
        /// default is 100.
        /// </summary>
        public static readonly DependencyProperty TransparencyProperty = DependencyProperty.RegisterAttached("Transparency", typeof(int), typeof(BlurManagerBehavior), new PropertyMetadata(100, onChangeTransparency));
        /// <summary>
        /// When false, EnableBlur forces alpha 255, so the background is opaque although blur is
        /// still requested.
        /// </summary>
        public static readonly DependencyProperty EnableTransparencyProperty = DependencyProperty.RegisterAttached("EnableTransparency", typeof(bool), typeof(BlurManagerBehavior), new PropertyMetadata(true, onChangeTransparency));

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
        #endregion


        #region private methods

        private static void onChangeTransparency(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                // A window with no background is handled at Loaded. The handler unhooks itself
                // even if EnableBlur throws, and if the background is still null then, only the
                // blur is applied.
                if (window.Background == null)
                {
                    window.Loaded += window_Loaded;
                }
                else
                {
                    EnableBlur(window, GetTransparency(window));
                }
            }
        }

        private static void window_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Window window)
            {
                try
                {
                    EnableBlur(window, GetTransparency(window));
                }
                finally
                {
                    window.Loaded -= window_Loaded;
                }
            }
        }

        /// <summary>
        /// The new alpha replaces the old one rather than scaling it, so repeating the call gives
        /// the same colors. Below version 6.2 nothing changes.
        /// </summary>
        public static void EnableBlur(Window window, int transparency)
        {
            var os = Environment.OSVersion;

            // Version 6.2 or above passes, including a higher major with a lower minor such as
            // 10.0; the reported version can also depend on the application manifest.
            if (os.Version >= new Version(6, 2))
            {
                if (!GetEnableTransparency(window))
                {
                    transparency = 255;
                }


                if (window.Background is SolidColorBrush backgroundBrush)
                {
                    Color backgroundColor = backgroundBrush.Color;

                    // The int is cast to byte, which in an unchecked context keeps the low 8 bits,
                    // so 300 becomes 44. Example: Transparency 100 on opaque #202020 gives alpha
                    // 0x64 with the same RGB.
                    Color newBackgroundColor = Color.FromArgb((byte)transparency, backgroundColor.R, backgroundColor.G, backgroundColor.B);

                    window.Background = new SolidColorBrush(newBackgroundColor);
                }
                else if (window.Background is GradientBrush gradientBrush)
                {
                    // Gradient stops are edited in place, so every element sharing this brush sees
                    // the new alpha.
                    foreach (var gradient in gradientBrush.GradientStops)
                    {
                        gradient.Color = Color.FromArgb((byte)transparency, gradient.Color.R, gradient.Color.G, gradient.Color.B);
                    }
                }

                enableBlur(window);
            }
        }

        private static void enableBlur(Window window)
        {
            var windowHelper = new WindowInteropHelper(window);

            // Only AccentState is set; the flags, color and animation id stay 0.
            var accent = new AccentPolicy { AccentState = AccentState.ACCENT_ENABLE_BLURBEHIND };

            int accentStructSize = Marshal.SizeOf(accent);

            // The struct is copied to unmanaged memory because the native call takes a pointer,
            // and the memory is released right after the call returns.
            IntPtr accentPtr = Marshal.AllocHGlobal(accentStructSize);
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
