using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pot on the table (the main pot or a side pot) with the chips it holds. The table reads the
/// main pot's text back as a number, so it always holds one.
/// </summary>
public class PotPanelHandler : MonoBehaviour
{
    public Text txtPotValue;

    /// <summary>
    /// Empty text from the scene becomes "0" before anything reads it.
    /// </summary>
    void Awake()
    {
        if (string.IsNullOrEmpty(txtPotValue.text))
        {
            txtPotValue.text = "0";
        }
    }

    public void SetPotValue(string potValue)
    {
        // Null or empty becomes "0"; any other string is kept as given.
        txtPotValue.text = string.IsNullOrEmpty(potValue) ? "0" : potValue;
    }
}
