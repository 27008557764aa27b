using UnityEngine;

/// <summary>The table's UI root: what flies over the seats (emoji) is placed under it.</summary>
public class TableUIHandler : MonoBehaviour
{
    public static TableUIHandler Instance;

    void Awake()
    {
        Instance = this;
    }
}
