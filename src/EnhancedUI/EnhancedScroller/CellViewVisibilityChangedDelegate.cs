using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// This is a delegate for the events EnhancedScroller.CellViewBecameVisible
    /// and EnhancedScroller.CellViewBecameInvisible
    /// </summary>
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
}
