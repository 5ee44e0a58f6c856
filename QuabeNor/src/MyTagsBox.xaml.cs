/*
 * Keeps an editable strip of uppercase text tags in step with a bound string collection. Assigning
 * TagsSource rebuilds _tags as one Tag per string, followed by a single AddTag placeholder that
 * stays last so new tags are inserted in front of it. The handlers below add an empty tag, focus
 * it, uppercase or drop it when it loses focus, and remove it by button. After each edit or
 * removal, TagsSource is refilled in place from the non-blank tag values. ReadOnly and FontSize
 * changes are pushed onto the items already in _tags.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Extensions;

namespace QuabeNor
{
    /// <summary>
    /// Logica di interazione per MyTagsBox.xaml
    /// </summary>
    public partial class MyTagsBox : UserControl
    {
        /// <summary>
        /// Only assigning a different collection reference reaches onItemsSourceChanged. Adding to
        /// or clearing the same collection from outside does not rebuild the tags, while
        /// updateTagSource writes back into that same instance.
        /// </summary>
        public static readonly DependencyProperty TagsSourceProperty = DependencyProperty.Register("TagsSource", typeof(ObservableCollection<string>), typeof(MyTagsBox), new FrameworkPropertyMetadata(null, onItemsSourceChanged));
        public ObservableCollection<string> TagsSource
        {
            get { return (ObservableCollection<string>)GetValue(TagsSourceProperty); }
            set { SetValue(TagsSourceProperty, value); }
        }

        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(MyTagsBox), new PropertyMetadata(false, onReadOnlyChanged));
        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        private static void onItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyTagsBox myTagsBox)
            {
                // Resets first so the AddTag placeholder is the only item before the strings are
                // inserted ahead of it; a null new value leaves just the placeholder.
                myTagsBox.initTags();
                if (e.NewValue is ObservableCollection<string> values)
                {
                    // Duplicate strings become separate Tag items here; only TagsSource itself is
                    // deduplicated, by updateTagSource.
                    foreach (var value in values) myTagsBox.addTags(value.ToUpper());
                }
            }
        }

        private static void onReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyTagsBox myTagsBox)
            {
                myTagsBox.updateReadOnly();
            }
        }

        /// <summary>
        /// Gives the control a default FontSize of 12 and hooks onFontSizeChanged so the tag
        /// borders follow the font size.
        /// </summary>
        static MyTagsBox()
        {
            var metaData = new FrameworkPropertyMetadata(12.0, onFontSizeChanged);
            FontSizeProperty.OverrideMetadata(typeof(MyTagsBox), metaData);
        }

        /// <summary>
        /// Items shown by tagsControl: zero or more Tag entries and, last, one AddTag; addTags
        /// relies on that order.
        /// </summary>
        ObservableCollection<ITag> _tags = new ObservableCollection<ITag>();

        public MyTagsBox()
        {
            InitializeComponent();
            initTags();
        }

        /// <summary>
        /// Sets the left border of every existing Tag to a third of the font size when it is above
        /// 12 (e.g. 18 gives 6), otherwise to 4. Tags created later start at the Tag default of 4
        /// whatever the font size.
        /// </summary>
        private static void onFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyTagsBox control)
            {
                double newFontSize = (double)e.NewValue;

                if (newFontSize > 12)
                {
                    var ratio = 1.0 / 3;
                    control._tags.Where(u => u is Tag).ToList().ForEach(u =>
                    {
                        (u as Tag).BorderThickness = new Thickness((newFontSize * ratio), 1, 1, 1);
                    });
                }
                else
                {
                    control._tags.Where(u => u is Tag).ToList().ForEach(u =>
                    {
                        (u as Tag).BorderThickness = new Thickness(4, 1, 1, 1);
                    });
                }
            }
        }

        /// <summary>
        /// Called by the constructor and on every TagsSource change; the ItemsSource assignment
        /// points tagsControl at _tags.
        /// </summary>
        private void initTags()
        {
            _tags.Clear();
            _tags.Add(new AddTag());
            tagsControl.ItemsSource = _tags;
        }

        private void addTags(string text)
        {
            var instance = new Tag()
            {
                Value = text
            };

            // Count - 1 is the index of the AddTag placeholder, so the new tag lands just before
            // it. With text null the tag reports IsEditing, and textBox_Loaded then focuses it.
            _tags.Insert(_tags.Count - 1, instance);
        }

        private ObservableCollection<string> getTags()
        {
            // Blank and null values are skipped, which also leaves out the AddTag placeholder
            // (Value null) and a tag not yet typed into.
            return new ObservableCollection<string>(_tags.Where(u => !String.IsNullOrWhiteSpace(u.Value)).Select(u => u.Value));
        }

        private void hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Adds an empty Tag for the user to fill in; nothing reaches TagsSource until it has
            // non-blank text.
            addTags(null);
        }

        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                var tag = (Tag)textBox.DataContext;

                // An emptied tag is removed from _tags, which already refreshes TagsSource; the
                // steps below still run on the detached text box.
                if (String.IsNullOrWhiteSpace(textBox.Text))
                {
                    remove(sender as FrameworkElement);
                }
                
                // When this changes the text, textBox_TextChanged fires and calls updateTagSource
                // as well.
                textBox.Text = textBox.Text.ToUpper();
                
                // Tags marked ReadOnly skip this explicit refresh.
                if (!tag.ReadOnly) updateTagSource();
            }
        }

        private void textBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                var tag = (Tag)textBox.DataContext;
                // Focuses only a tag whose Value is still null, such as one just added by
                // hyperlink_Click.
                if (tag.IsEditing) textBox.Focus();
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            remove(sender as FrameworkElement);
        }

        /// <summary>
        /// Only Tag items can be removed. The Contains check stops a second call for an already
        /// removed tag from refreshing TagsSource again.
        /// </summary>
        private void remove(FrameworkElement element)
        {
            if (element.DataContext is Tag tag)
            {
                if (_tags.Contains(tag))
                {
                    _tags.Remove(tag);
                    updateTagSource();
                }
            }
        }

        /// <summary>
        /// Clears and refills the bound collection in place, uppercased and without duplicates:
        /// tags "ab", "AB", "c" yield ["AB", "C"]. Nothing happens while TagsSource is null.
        /// </summary>
        private void updateTagSource()
        {
            if (TagsSource is ObservableCollection<string>)
            {
                var values = getTags();
                TagsSource.Clear();
                foreach (var value in values)
                {
                    if(!TagsSource.Contains(value.ToUpper()))
                    {
                        TagsSource.Add(value.ToUpper());
                    }
                }
            }
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Refreshes TagsSource on every text change, so the bound collection follows typing
            // live.
            updateTagSource();
        }

        private void updateReadOnly()
        {
            // Copies the control's ReadOnly onto every item, placeholder included, so each item's
            // own ReadOnly matches the control.
            _tags?.ForEach(u => u.ReadOnly = ReadOnly);
        }
    }

    /// <summary>
    /// View model for one tag; Value, BorderThickness and ReadOnly raise PropertyChanged so bound
    /// views refresh.
    /// </summary>
    class Tag : ITag, INotifyPropertyChanged
    {
        private string _value;
        private Thickness _borderThickness = new Thickness(4, 1, 1, 1);
        private bool _readOnly;

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True only while Value is null, as for a tag fresh from hyperlink_Click.
        /// </summary>
        public bool IsEditing => Value == null;

        public Thickness BorderThickness
        {
            get { return _borderThickness; }
            set
            {
                _borderThickness = value;
                RaisePropertyChanged();
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; RaisePropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Placeholder kept last in _tags. Its Value is null and raises no change notification, so
    /// getTags ignores it; it has no BorderThickness for onFontSizeChanged.
    /// </summary>
    class AddTag : ITag, INotifyPropertyChanged
    {
        private bool _readOnly;

        public string Value { get; set; } = null;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; RaisePropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
