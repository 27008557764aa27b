using UnityEngine;

/// <summary>The table's notification dialogs that the server's events open.</summary>
public class GameNotificationManager : MonoBehaviour
{
    public static GameNotificationManager Instance;

    public TakeSitNotificationHandler TakeSitNotificationDialog;

    void Awake()
    {
        Instance = this;
    }
}
