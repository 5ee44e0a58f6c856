/*
 * Wraps a DoubleAnimation so that a state object given at construction comes back in the Completed
 * event args. This lets a handler tell which animation finished.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DradeNix
{
    internal class MyDoubleAnimation
    {
        private readonly DoubleAnimation _doubleAnimation;
        private readonly object _userState;

        public MyDoubleAnimation(double fromValue, double toValue, TimeSpan duration, object userState = null)
        {
            _doubleAnimation = new DoubleAnimation(fromValue, toValue, duration);
            _doubleAnimation.Completed += onCompleted;
            _userState = userState;
        }

        public event EventHandler<MyDoubleAnimationEventArgs> Completed;

        /// <summary>
        /// Passes the animation's own sender through and attaches the stored state.
        /// </summary>
        private void onCompleted(object sender, EventArgs e)
        {
            Completed?.Invoke(sender, new MyDoubleAnimationEventArgs()
            {
                UserState = _userState
            });
        }

        /// <summary>
        /// Each call applies the same DoubleAnimation object, so Completed always carries the same
        /// state.
        /// </summary>
        public void Start(UserControl control, DependencyProperty property)
        {
            control.BeginAnimation(property, _doubleAnimation);
        }
    }
}
