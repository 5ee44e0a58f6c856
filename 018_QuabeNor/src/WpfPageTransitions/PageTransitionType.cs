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
        // Added for 023's BookTransition (value chosen here, the last one): the new page replaces the old one, coming from the right.
        RightReplace
    }
}
