/*
 * Stores anchor RectTransforms for a player's seat and returns the anchored position of the one
 * chosen in the inspector. One lookup serves the chaal pot status and another serves the dealer
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewPlayerPosition : MonoBehaviour
{
    /// <summary>
    /// Each member's value equals the StatusPositions index its case reads, e.g. BOTTOM_LEFT = 2
    /// reads StatusPositions[2]. StatusPositions therefore needs at least four entries.
    /// </summary>
    public enum PotPosition
    {
        TOP_RIGHT = 1,
        BOTTOM_RIGHT = 3,
        TOP_LEFT = 0,
        BOTTOM_LEFT = 2
    }

    public enum DealerPosition
    {
        RIGHT = 1,
        LEFT = 0
    }

    public RectTransform[] StatusPositions;
    public RectTransform[] DealerPositions;
    public PotPosition chaalStatusPosition;
    public DealerPosition dealerIconPosition;


    public Vector2 GetChaalPotPosition()
    {
        RectTransform temp = null;
        switch (chaalStatusPosition)
        {
            case PotPosition.TOP_RIGHT:
                temp = StatusPositions[1];
                break;
            case PotPosition.BOTTOM_RIGHT:
                temp = StatusPositions[3];
                break;
            case PotPosition.TOP_LEFT:
                temp = StatusPositions[0];
                break;
            case PotPosition.BOTTOM_LEFT:
                temp = StatusPositions[2];
                break;
            default:
                break;
        }
        // temp stays null only if chaalStatusPosition holds a value outside the enum; this line
        // then throws a NullReferenceException.
        return temp.GetComponent<RectTransform>().anchoredPosition;
    }

    public Vector2 GetDealerPosition()
    {
        RectTransform temp = null;
        switch (dealerIconPosition)
        {
            case DealerPosition.RIGHT:
                temp = DealerPositions[1];
                break;
            case DealerPosition.LEFT:
                temp = DealerPositions[0];
                break;
            default:
                break;
        }
        // With LEFT = 0 and RIGHT = 1 the index matches the enum value, so DealerPositions needs
        // at least two entries.
        return temp.GetComponent<RectTransform>().anchoredPosition;
    }
}
