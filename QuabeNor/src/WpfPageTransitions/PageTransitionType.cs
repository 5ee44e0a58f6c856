using System.Collections.Generic;

namespace WpfPageTransitions
{
    // List of all the transition types supported by this control
    public enum PageTransitionType
    {
        /// <summary>
        /// Transition styles for switching pages; names with Reverse run the same motion in the
        /// opposite direction.
        /// </summary>
        Fade,
        Slide,
        ReverseSlide,
        SlideAndFade,
        ReverseSlideAndFade,
        Grow,
        GrowAndFade,
        Flip,
        FlipAndFade,
        Spin,
        SpinAndFade,
        // 023's BookTransition: the new page replaces the old one, coming from the right.
        RightReplace
    }
}
