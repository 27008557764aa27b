/*
 * Shows the disbanded table's results as one row per player and runs the close action once when OK
 * is pressed. Each SetData call rebuilds the rows from the list it gets. SetData may be what first
 * activates the object, which runs Awake. isShown keeps that Awake from hiding a dialog that was
 * just opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's results when it is disbanded: one row per player with buy-in and winning. Closing it
/// goes on (the table leaves to the lobby).
/// </summary>
public class GAmeStatsDialogController : MonoBehaviour
{
    public GameObject PrefabGameStatsPlayer;
    public Transform GameStatsPlayerHolder;
    public Button BtnOk;

    Action onClose;
    bool isShown;

    void Awake()
    {
        BtnOk.onClick.AddListener(() =>
        {
            // The action is taken and cleared before the dialog closes, so a second click finds
            // nothing to run.
            Action action = onClose;
            onClose = null;
            isShown = false;
            gameObject.SetActive(false);
            if (action != null)
            {
                action();
            }
        });
        if (!isShown)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetData(List<ModelGeneric.GameStatsModel> statsList, Action onClose)
    {
        this.onClose = onClose;
        isShown = true;
        // Rows from an earlier call are destroyed, counting down from the last child, before the
        // new list's rows are added.
        for (int i = GameStatsPlayerHolder.childCount - 1; i >= 0; i--)
        {
            Destroy(GameStatsPlayerHolder.GetChild(i).gameObject);
        }
        foreach (ModelGeneric.GameStatsModel item in statsList)
        {
            GameObject row = Instantiate(PrefabGameStatsPlayer, GameStatsPlayerHolder, false);
            row.SetActive(true);
            row.GetComponent<ViewGameStatsPlayer>().SetData(item);
        }
        gameObject.SetActive(true);
    }
}
