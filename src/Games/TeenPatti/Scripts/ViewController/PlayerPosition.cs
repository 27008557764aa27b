/*
 * Holds the screen positions for a seat, its dealer icon and its chaal pot.
 */
using UnityEngine;

public class PlayerPosition
{
    public Vector3 vectorPlayerPosition;
    public Vector2 vectoreDealerIconPosition;
    public Vector2 vectoreChaalPotPosition;
}
