using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WpfPageTransitions
{
    /// <summary>
    /// A page transition over a list of page types (023's statistics views): the pages are turned
    /// by index like the leaves of a book, each page type created once and kept.
    /// </summary>
    public class BookTransition : PageTransition
    {
        private readonly Dictionary<int, UserControl> _pages = new Dictionary<int, UserControl>();
        private List<Type> _itemsControls = new List<Type>();

        /// <summary>The page types, in page order.</summary>
        public List<Type> ItemsControls
        {
            get { return _itemsControls; }
            set
            {
                _itemsControls = value ?? new List<Type>();
                _pages.Clear();
                CurrentPosition = -1;
            }
        }

        /// <summary>The index of the page shown, -1 before the first one.</summary>
        public int CurrentPosition { get; private set; } = -1;

        /// <summary>The length of a page turn.</summary>
        public TimeSpan Duration { get; set; } = TimeSpan.FromMilliseconds(300);

        public void NextPage()
        {
            if (CurrentPosition + 1 < _itemsControls.Count)
            {
                ShowPage(CurrentPosition + 1);
            }
        }

        public void PreviousPage()
        {
            if (CurrentPosition > 0)
            {
                ShowPage(CurrentPosition - 1);
            }
        }

        /// <summary>Shows the page at this index; an index outside the list does nothing.</summary>
        public void ShowPage(int index)
        {
            if (index < 0 || index >= _itemsControls.Count || index == CurrentPosition)
            {
                return;
            }
            if (!_pages.TryGetValue(index, out UserControl page))
            {
                page = (UserControl)Activator.CreateInstance(_itemsControls[index]);
                _pages[index] = page;
            }
            // Forward pages come from the right, backward ones from the left.
            bool forward = index > CurrentPosition;
            CurrentPosition = index;
            ShowPage(page);
            if (TransitionType == PageTransitionType.RightReplace)
            {
                double width = ActualWidth > 0 ? ActualWidth : 100;
                double from = forward ? width : -width;
                TranslateTransform transform = new TranslateTransform(from, 0);
                page.RenderTransform = transform;
                transform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(from, 0, Duration));
            }
        }
    }
}
