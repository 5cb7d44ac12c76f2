using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// This is a delegate for the event EnhancedScroller.ScrollerTweenChange
    /// as well as EnhancedScroller.ScrollerSnapChange
    /// </summary>
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
}
