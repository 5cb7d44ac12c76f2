using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// This is a delegate for the events EnhancedScroller.ScrollerTweenStart
    /// and EnhancedScroller.ScrollerTweenEnd
    /// </summary>
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
