/*
 * Scroll viewer that can invert the mouse wheel and raises events when vertical scrolling reaches
 * either end. With Upturn set, wheel direction is reversed and the two end events swap roles:
 * OnScrollAtTop fires at the maximum offset and OnScrollAtBottom at zero. A static flag shared by
 * every instance stops the end check from running again while one of these events is being
 * handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuabeNor
{
    public class MyScrollViewer : ScrollViewer
    {
        public event EventHandler OnScrollAtTop;
        public event EventHandler OnScrollAtBottom;

        public static readonly DependencyProperty UpturnProperty = DependencyProperty.RegisterAttached("Upturn", typeof(bool), typeof(MyScrollViewer), new PropertyMetadata(false));

        private static readonly object _locker = new object();

        public bool Upturn
        {
            get { return (bool)GetValue(UpturnProperty); }
            set { SetValue(UpturnProperty, value); }
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (Upturn && e.Delta != 0)
            {
                // The preview event is rebuilt with the Delta negated; the scrolling itself is
                // reversed in OnMouseWheel.
                e = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta * -1);
            }
            base.OnPreviewMouseWheel(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // A negative Delta normally scrolls down; here it scrolls up instead. The event is
            // marked handled so the base class does not scroll it again.
            if (Upturn && e.Delta != 0 && !e.Handled && ScrollInfo != null)
            {
                if (e.Delta < 0) ScrollInfo.MouseWheelUp(); else ScrollInfo.MouseWheelDown();
                e.Handled = true;
                return;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Static, so one re-entrancy flag is shared by every MyScrollViewer; it is read and
        /// written only under _locker.
        /// </summary>
        private static bool _bl = false;

        protected override void OnScrollChanged(ScrollChangedEventArgs e)
        {
            base.OnScrollChanged(e);
            // Skipped while an end event from any instance is still running, so a handler that
            // changes the offset does not raise the event again.
            if (getBl() == false && e.VerticalChange != 0)
            {
                try
                {
                    setBl(true);
                    // Values are rounded first: an offset of 499.6 with ScrollableHeight 500
                    // counts as the end, and a change below 0.5 is ignored. The early returns
                    // still pass through finally, which clears the flag.
                    var vc = (int)Math.Round(e.VerticalChange);
                    var offset = (int)Math.Round(VerticalOffset);
                    var sHeight = (int)Math.Round(ScrollableHeight);

                    if (vc == 0)
                    {
                        return;
                    }

                    if (offset >= sHeight)
                    {
                        // A ScrollableHeight of 0 means the content fits, so neither event fires.
                        // The else branch is not reached in that case, because an offset of 0
                        // already meets the first test.
                        if (sHeight != 0)
                        {
                            var ev = Upturn ? OnScrollAtTop : OnScrollAtBottom;
                            if (ev == null)
                            {
                                return;
                            }

                            ev.Invoke(this, new EventArgs());
                        }
                    }
                    else if (offset <= 0)
                    {
                        var ev = Upturn ? OnScrollAtBottom : OnScrollAtTop;
                        if (ev == null)
                        {
                            return;
                        }

                        ev.Invoke(this, new EventArgs());
                    }
                }
                finally
                {
                    setBl(false);
                }
            }
        }

        private bool getBl()
        {
            lock (_locker)
            {
                return _bl;
            }
        }

        private void setBl(bool bl)
        {
            lock (_locker)
            {
                _bl = bl;
            }
        }
    }
}
