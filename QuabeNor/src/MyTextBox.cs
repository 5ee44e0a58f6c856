using System.Windows;
using System.Windows.Controls;
using QuabeNor.Behavior;

namespace QuabeNor
{
    /// <summary>
    /// Text box of the control library: the base of MyWelvoniaTextBox and MyEditableTextBlock. Its
    /// template shows Watermark while the box is empty.
    /// </summary>
    public class MyTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(MyTextBox), new PropertyMetadata(string.Empty));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// Takes the watermark text set through WaterMarkTextHelper, so the box shows the new one.
        /// </summary>
        public void AdaptWatermark()
        {
            Watermark = WaterMarkTextHelper.GetWatermarkText(this);
        }
    }
}
