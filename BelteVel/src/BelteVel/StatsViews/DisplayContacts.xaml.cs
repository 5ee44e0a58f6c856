/*
 * Fades the contact panel in and out when its Visibility changes, and moves keyboard focus to its
 * search bar whenever visibility flips. The static constructor replaces this control's Visibility
 * metadata with one whose coerce callback starts a 300 ms opacity animation. The animation starts
 * each time a new value differs from the current one, while the value itself passes through
 * unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using QuabeNor;
using TWS_Logger;

namespace BelteVel.StatsViews
{
    public partial class DisplayContacts : UserControl
    {
        const int _animationDuration = 300;

        private static object coerceVisibility(DependencyObject d, object baseValue)
        {
            if (d is DisplayContacts displayContacts)
            {
                Visibility target = (Visibility)baseValue;
                // Setting the same value again starts no animation.
                if (target == displayContacts.Visibility)
                {
                    return baseValue;
                }

                var anim = new DoubleAnimation
                {
                    Duration = new Duration(TimeSpan.FromMilliseconds(_animationDuration)),
                };

                // Hidden and Collapsed both fade from 1 to 0; Visible fades from 0 to 1.
                if (target == Visibility.Collapsed || target == Visibility.Hidden)
                {
                    anim.From = 1.0;
                    anim.To = 0.0;
                }
                else
                {
                    anim.From = 0.0;
                    anim.To = 1.0;
                }
                // On completion the animation is removed so Opacity returns to its base value. A
                // bound Visibility then has its binding set again, which makes it read its source
                // anew; an unbound one is assigned the target directly.
                anim.Completed += delegate (object sender, EventArgs eventArgs)
                {
                    displayContacts.BeginAnimation(OpacityProperty, null);
                    if (BindingOperations.IsDataBound(displayContacts, VisibilityProperty))
                    {
                        var expression = BindingOperations.GetBinding(displayContacts, VisibilityProperty);
                        BindingOperations.SetBinding(displayContacts, VisibilityProperty, expression);
                    }
                    else
                    {
                        displayContacts.Visibility = target;
                    }
                };

                displayContacts.BeginAnimation(OpacityProperty, anim);
            }
            return baseValue;
        }

        static DisplayContacts()
        {
            VisibilityProperty.OverrideMetadata(typeof(DisplayContacts), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.Journal, null, coerceVisibility, true, UpdateSourceTrigger.PropertyChanged));
        }

        public DisplayContacts()
        {
            this.InitializeComponent();
            this.IsVisibleChanged += displayContacts_IsVisibleChanged;
        }

        private void displayContacts_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on both showing and hiding, so the search bar is asked for focus each time.
            searchBar.Focus();
        }
    }
}
