/*
 * Resizes its own RectTransform every frame so its height equals the grid's cell height times the
 * number of rows its children need. This continues until IsCalculated is set, which Month does two
 * seconds after filling the grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridHeightController : MonoBehaviour
{
    GridLayoutGroup gridLayoutGroup;
    [HideInInspector]
    public bool IsCalculated = false;

    void Start()
    {
        gridLayoutGroup = GetComponent<GridLayoutGroup>();
    }

    void Update()
    {
        if (!IsCalculated)
        {
            RectTransform rt = this.gameObject.GetComponent<RectTransform>();
            double childCount = transform.childCount;
            double constraintCount = gridLayoutGroup.constraintCount;
            int rowCount = (int)(childCount / constraintCount);
            // Rounds the row count up: 10 children at 7 per row gives 10/7 ≈ 1.43, so 1 + 1 = 2
            // rows.
            if ((childCount / constraintCount) - (int)(childCount / constraintCount) > 0)
                rowCount += 1;
            if (rt.rect.height != gridLayoutGroup.cellSize.y * rowCount)
            {
                Debug.Log($"Height:::{rt.rect.height}::::Height::{(gridLayoutGroup.cellSize.y * rowCount)}:");
                Debug.Log("Row::::" + rowCount);
                rt.sizeDelta = new Vector2(rt.rect.width, gridLayoutGroup.cellSize.y * rowCount);
            }
        }

    }
}
