using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WpfPageTransitions
{
    /// <summary>
    /// Shows one page (UserControl) at a time; a new page comes in with the chosen transition.
    /// The pages of a wizard are kept in ResourcesContent, keyed by name.
    /// </summary>
    public class PageTransition : UserControl
    {
        private readonly ContentPresenter _contentPresenter = new ContentPresenter();

        public static readonly DependencyProperty TransitionTypeProperty = DependencyProperty.Register("TransitionType",
            typeof(PageTransitionType), typeof(PageTransition), new PropertyMetadata(PageTransitionType.SlideAndFade));

        public PageTransitionType TransitionType
        {
            get { return (PageTransitionType)GetValue(TransitionTypeProperty); }
            set { SetValue(TransitionTypeProperty, value); }
        }

        /// <summary>The pages, keyed by name.</summary>
        public ResourceDictionary ResourcesContent { get; set; } = new ResourceDictionary();

        public UserControl CurrentPage { get; private set; }

        public PageTransition()
        {
            Content = _contentPresenter;
        }

        public void ShowPage(UserControl newPage)
        {
            CurrentPage = newPage;
            _contentPresenter.Content = newPage;
            if (newPage == null)
                return;
            TimeSpan duration = TimeSpan.FromMilliseconds(300);
            bool fade = TransitionType.ToString().Contains("Fade");
            if (fade)
            {
                newPage.BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, duration));
            }
            double from = 0;
            switch (TransitionType)
            {
                case PageTransitionType.Slide:
                case PageTransitionType.SlideAndFade:
                    from = ActualWidth > 0 ? ActualWidth : 100;
                    break;
                case PageTransitionType.ReverseSlide:
                case PageTransitionType.ReverseSlideAndFade:
                    from = -(ActualWidth > 0 ? ActualWidth : 100);
                    break;
            }
            if (from != 0)
            {
                TranslateTransform transform = new TranslateTransform(from, 0);
                newPage.RenderTransform = transform;
                transform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(from, 0, duration));
            }
        }
    }
}
