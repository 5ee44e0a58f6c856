/*
 * Attached properties that drive an element's IsEnabled and Visibility from preference parameters
 * of type IMiniParameterExt. CheckParameter copies one parameter's IsEditable into IsEnabled and
 * its IsDisplay into Visibility. CheckParameters combines a whole collection, so any single
 * non-editable or hidden parameter disables or collapses the element. The values are applied only
 * when the attached value changes, so later changes inside the same parameter objects are not
 * reflected until a new value is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Interfaces;

namespace QuabeNor.Behavior
{
    // На заметку!!! Для работы этого атрибута обязательно требование, что бы все подчиненные элементы сами определяли свойства видиомости и доступности
    public class PreferenceDisplayBehaviorAttribute : Attribute
    {
        /// <summary>
        /// Marker attribute with no members or arguments.
        /// </summary>
        public PreferenceDisplayBehaviorAttribute() { }
    }

    public class PreferenceDisplayBehavior : DependencyObject
    {
        public static readonly DependencyProperty CheckParameterProperty =
            DependencyProperty.RegisterAttached("CheckParameter", typeof(IMiniParameterExt),
            typeof(PreferenceDisplayBehavior), new UIPropertyMetadata(null,
                onCheckParameterChanged));

        public static readonly DependencyProperty CheckParametersProperty =
            DependencyProperty.RegisterAttached("CheckParameters", typeof(IEnumerable<IMiniParameterExt>),
            typeof(PreferenceDisplayBehavior), new UIPropertyMetadata(null,
                onCheckParametersChanged));

        /// <summary>
        /// Registered as "CanDisplay" although the field is named IsCanDisplayProperty; the
        /// accessors use the registered name.
        /// </summary>
        public static readonly DependencyProperty IsCanDisplayProperty =
        DependencyProperty.RegisterAttached("CanDisplay", typeof(bool), typeof(PreferenceDisplayBehavior),
        new UIPropertyMetadata(default(bool), onCanDisplayhanged));

        public static IMiniParameterExt GetCheckParameter(DependencyObject obj)
        {
            return (IMiniParameterExt)obj.GetValue(CheckParameterProperty);
        }

        public static void SetCheckParameter(DependencyObject obj, IMiniParameterExt value)
        {
            obj.SetValue(CheckParameterProperty, value);
        }

        public static IEnumerable<IMiniParameterExt> GetCheckParameters(DependencyObject obj)
        {
            return (IEnumerable<IMiniParameterExt>)obj.GetValue(CheckParametersProperty);
        }

        public static void SetCheckParameters(DependencyObject obj, IEnumerable<IMiniParameterExt> value)
        {
            obj.SetValue(CheckParametersProperty, value);
        }

        public static bool GetCanDisplay(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsCanDisplayProperty);
        }

        public static void SetCanDisplay(DependencyObject obj, bool value)
        {
            obj.SetValue(IsCanDisplayProperty, value);
        }

        static void onCanDisplayhanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when a Panel's value becomes true, subscribing its Loaded event.
            if (d is Panel panel && e.NewValue is bool canDisplay && canDisplay)
            {
                panel.Loaded += panel_Loaded;
            }
        }

        static void panel_Loaded(object sender, RoutedEventArgs e)
        {
        }

        static bool canDisplay(UIElement element, bool can = false)
        {
            // контроллер - видимым становиться тогда, когда любые подчиненные его вложения становятся видимыми
            if (element is Panel panel)
            {

                foreach (UIElement item in panel.Children)
                {
                    can = canDisplay(item, can);
                }
                return can;
            }
            if (element.GetType().GetCustomAttributes(true).FirstOrDefault(u => u is PreferenceDisplayBehaviorAttribute) is PreferenceDisplayBehaviorAttribute)
            {
                if (element is ContentControl content)
                {

                    if (content.Content is FrameworkElement mitem
                        && content.Visibility == Visibility.Visible
                        && mitem.Visibility == Visibility.Visible)
                    {
                        can = true;
                    }
                }
            }
            return can;
        }

        static void onCheckParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                // A null or differently typed value leaves IsEnabled and Visibility as they were,
                // so clearing the property does not restore the element.
                if (e.NewValue is IMiniParameterExt pref)
                {
                    element.IsEnabled = pref.MiniParameter.IsEditable;
                    // Hidden parameters collapse the element, so it takes no layout space rather
                    // than merely being hidden.
                    element.Visibility = pref.MiniParameter.IsDisplay ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        static void onCheckParametersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                // The same null rule as for CheckParameter applies: a value that is not an
                // IMiniParameterExt collection changes nothing.
                if (e.NewValue is IEnumerable<IMiniParameterExt> parameters)
                {
                    // Enabled only when every parameter is editable; an empty collection therefore
                    // enables the element.
                    element.IsEnabled = !parameters.Any(u => !u.MiniParameter.IsEditable);
                    // Visibility follows the same rule: one parameter with IsDisplay false
                    // collapses the element, and an empty collection shows it. The collection is
                    // enumerated once per Any call.
                    var show = !parameters.Any(u => !u.MiniParameter.IsDisplay);
                    element.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }
}
