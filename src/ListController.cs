/*
 * Feeds the List's scroller. Start registers this controller as the delegate and reloads, and the
 * scroller then asks for the row count from GlobalValues.requiredDataBlocks, a fixed height per
 * row, and, for each row index, a cell made from the row template and filled by SetData.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class ListController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public ListCellView cellViewPrefab;
    public float cellSize = 300;

    void Start()
    {
        scroller.Delegate = this;
        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return GlobalValues.requiredDataBlocks();
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellSize;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ListCellView cellView = scroller.GetCellView(cellViewPrefab) as ListCellView;
        cellView.SetData(dataIndex);
        return cellView;
    }
}
