/*
 * An icon button whose hover and pressed overlays are tinted from a base colour: the template's
 * rectOver and rectPressed rectangles get a darker or lighter version of that colour at a low
 * opacity. Update takes the colour from MyIconControl content or falls back to black, while
 * Update(Color) uses the colour passed in; both first forward the update to content that
 * implements IBlending.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Logger;

namespace QuabeNor
{

    public class MyIconButton : ButtonBase, IBlending
    {
        public static readonly DependencyProperty BlendingModeProperty =
          DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyIconButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        private Rectangle _rectOver;
        private Rectangle _rectPressed;

        public bool BlendingMode
        {
            get => (bool)GetValue(BlendingModeProperty);
            set => SetValue(BlendingModeProperty, value);
        }

        public MyIconButton()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _rectOver = (Rectangle)GetTemplateChild("rectOver");
            _rectPressed = (Rectangle)GetTemplateChild("rectPressed");
            // Applies the tint as soon as the overlay rectangles are known.
            Update();
        }

        public void Update()
        {
            try
            {
                if (BlendingMode)
                {
                    if (Content is IBlending)
                    {
                        ((IBlending)Content).Update();
                    }

                    Color background = Colors.Black;
                    if (Content is MyIconControl)
                    {
                        // The icon's Color must be a SolidColorBrush; another brush type makes the
                        // cast throw, which is caught and logged, leaving the overlays untouched.
                        background = ((SolidColorBrush)((MyIconControl)Content).Color).Color;
                    }

                    setFillBackgroundMouseOver(background);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Unlike Update(), this overload ignores BlendingMode and always forwards the update and
        /// tints the overlays.
        /// </summary>
        public void Update(Color backgroundColor)
        {
            if (Content is IBlending)
            {
                ((IBlending)Content).Update(backgroundColor);
            }
            setFillBackgroundMouseOver(backgroundColor);
        }

        private void setFillBackgroundMouseOver(Color color)
        {
            double opacityOver = 0.1;
            double opacityPressed = 0.15;

            // When BlendingManager.Brightness(color, 190) is true, the tint is darkened by 0.75
            // and kept faint at 0.1 for hover and 0.15 for pressed. Otherwise it is lightened by
            // 0.75 and shown at twice those opacities, 0.2 and 0.3.
            if (BlendingManager.Brightness(color, 190))
            {
                color = BlendingManager.Darker(color, 0.75F);
            }
            else
            {
                color = BlendingManager.Lighter(color, 0.75F);

                opacityOver = 0.2;
                opacityPressed = 0.3;
            }

            SolidColorBrush brush = new SolidColorBrush(color);

            // Either rectangle may be missing from the template; both share the one brush.
            if (_rectOver != null)
            {
                _rectOver.Fill = brush;
                _rectOver.Opacity = opacityOver;
            }
            if (_rectPressed != null)
            {
                _rectPressed.Fill = brush;
                _rectPressed.Opacity = opacityPressed;
            }
        }
    }
}
