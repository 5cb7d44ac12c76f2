// Stand-in of the EnhancedScroller plug-in (EnhancedUI): only what the game calls; no scrolling physics.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public int cellIndex;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate { get; set; }

        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView cell in cells)
            {
                if (cell != null)
                {
                    Destroy(cell.gameObject);
                }
            }
            cells.Clear();
            float offset = 0;
            int count = Delegate.GetNumberOfCells(this);
            // This stub builds a cell for every row at once and never reuses one, whereas the
            // plug-in builds only the visible cells and recycles them as it scrolls.
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cellView = Delegate.GetCellView(this, i, i);
                cellView.dataIndex = cellView.cellIndex = i;
                cellView.transform.localPosition = new Vector3(0, -offset, 0);
                offset += Delegate.GetCellViewSize(this, i);
                cells.Add(cellView);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            return Instantiate(cellPrefab.gameObject, transform).GetComponent<EnhancedScrollerCellView>();
        }
    }
}
