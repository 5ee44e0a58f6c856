using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace QuabeNor
{
    /// <summary>
    /// Adorner that lays a text box over a MyTextBlock while it is in edit mode. The text box is
    /// bound two-way to the text block's Text, so what is typed goes to the text block (and its
    /// binding source).
    /// </summary>
    public class EditableTextBlockAdorner : Adorner
    {
        private readonly VisualCollection _collection;
        private readonly TextBox _textBox;
        private readonly TextBlock _textBlock;

        public event KeyEventHandler TextBoxKeyUp
        {
            add { _textBox.KeyUp += value; }
            remove { _textBox.KeyUp -= value; }
        }

        public event RoutedEventHandler TextBoxLostFocus
        {
            add { _textBox.LostFocus += value; }
            remove { _textBox.LostFocus -= value; }
        }

        public EditableTextBlockAdorner(TextBlock adornedElement) : base(adornedElement)
        {
            _collection = new VisualCollection(this);
            _textBox = new TextBox();
            _textBlock = adornedElement;
            Binding binding = new Binding("Text") { Source = adornedElement, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            _textBox.SetBinding(TextBox.TextProperty, binding);
            _textBox.FontSize = adornedElement.FontSize;
            _textBox.FontFamily = adornedElement.FontFamily;
            _collection.Add(_textBox);
            _textBox.Loaded += (s, e) =>
            {
                _textBox.Focus();
                _textBox.SelectAll();
            };
        }

        protected override Visual GetVisualChild(int index)
        {
            return _collection[index];
        }

        protected override int VisualChildrenCount => _collection.Count;

        protected override Size ArrangeOverride(Size finalSize)
        {
            _textBox.Arrange(new Rect(0, 0, _textBlock.DesiredSize.Width + 50, _textBlock.DesiredSize.Height * 1.5));
            return finalSize;
        }
    }
}
