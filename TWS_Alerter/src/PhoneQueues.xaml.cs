/*
 * Detached window listing call queues. On load it applies a default position, turns off close,
 * resize and maximize, shows the topmost button and takes its height from content. Because the
 * height follows content, sizeChanged keeps the bottom edge inside the work area of the display
 * under the top-left corner. It shifts the window up when it grows past that edge and back down as
 * it shrinks.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Windows;
using System.Windows.Input;
using ZenvoTec.Interfaces;
using DaldaLia;

namespace TWS_Alerter
{
    /// <summary>
    /// Interaction logic for PhoneQueues.xaml
    /// </summary>
    public partial class PhoneQueues : QuabeNor.WindowBase
    {
        /// <summary>
        /// Counts upward shifts made by sizeChanged; never below zero.
        /// </summary>
        int _changedCountPosition = 0;

        /// <summary>
        /// Width 250 and height 100, with left and top given as NaN.
        /// </summary>
        readonly Rect _defaultPosition = new Rect(Double.NaN, Double.NaN, 250, 100);

        public PhoneQueues()
        {
            this.InitializeComponent();
            this.Loaded += this.loaded;
            this.SizeChanged += this.sizeChanged;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        private void sizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Windows drift 
            var screens = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetScreens();

            // Falls back to the first screen when the top-left point lies on no display.
            var display = screens.GetDisplayFromPoint(this.Left, this.Top);
            if (display == null)
                display = screens[0];

            var max = display.WorkArea.Bottom;
            var bottom = this.Top + e.NewSize.Height;
            if (bottom > max)
            {
                // For example, Top 900, new height 200 and work-area bottom 1040 give bottom 1100,
                // so Top becomes 840 and the counter 1.
                this.Top = this.Top - (bottom - max);
                _changedCountPosition++;
            }
            else
            {
                if (_changedCountPosition > 0)
                {
                    // After a shift, Top moves by the height change: shrinking from 200 to 150
                    // moves the window down 50.
                    this.Top = this.Top + (e.PreviousSize.Height - e.NewSize.Height);
                }
                _changedCountPosition--;
                if (_changedCountPosition <= 0)
                    _changedCountPosition = 0;
            }
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            this.ApplyPosition(_defaultPosition);

            // Applied after the default position, so the height set there is then governed by
            // content.
            this.CanClose = false;
            this.CanResize = false;
            this.CanMaximize = false;
            this.ShowTopMostButton = true;
            this.SizeToContent = SizeToContent.Height;
        }
    }
}
