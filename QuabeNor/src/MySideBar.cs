/*
 * A WindowBase subclass that reuses WindowBase's default style by setting its style key to that
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor
{
    public class MySideBar : WindowBase
    {
        public MySideBar()
        {
            DefaultStyleKey = typeof(WindowBase);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
    }
}
