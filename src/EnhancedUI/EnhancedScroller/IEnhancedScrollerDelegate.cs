using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// This interface is for delegate methods that get
    /// called from the EnhancedScroller.
    /// </summary>
    public interface IEnhancedScrollerDelegate
    {
        #region REQUIRED METHODS

        /// <summary>
        /// The scroller will call this to find out how many
        /// cells you will have in the scroller. The scroller
        /// uses the cell views on demand, creating them or re-using
        /// a previous cell view, as needed.
        /// </summary>
        /// <param name="scroller"></param>
        /// <returns></returns>
        int GetNumberOfCells(EnhancedScroller scroller);

        /// <summary>
        /// This gets called by the scroller just before a cell view
        /// needs to get rendered. This is where you decide what data
        /// gets assigned to the cell, and you can do any visual setup
        /// necessary for the cell. However, these cell views will be
        /// re-used as the user scrolls, so do not assign values that
        /// apply to this particular cell view, as they will only be
        /// set for a certain dataIndex!
        /// The first param is the active scroller object.
        /// The second param is the index of the item in the list you are representing.
        /// The third param is the index of the cell object that is being
        /// shown by the scroller. This is a value between 0 and one more than the value
        /// returned by GetNumberOfCells
        /// Make sure your scroller is assigned to the EnhancedScroller script.
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);

        /// <summary>
        /// This gets called by the scroller just before a cell view
        /// needs to get rendered in order to figure out how large
        /// cell should be. The size parameter needs to be set to the
        /// size of the cell. This is the width for horizontal scrollers
        /// and the height for vertical scrollers.
        /// The first param is the active scroller object.
        /// The second param is the index of the item in the list you are representing.
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <returns></returns>
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

        #endregion
    }
}
