/*
 * Unity component holding an Inspector-assigned club name label and icon, with a helper that
 * blanks the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClubSmallDiscription : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector, or SetClubProperty fails when it writes the text.
    /// </summary>
    [SerializeField] Text ClubName;
    [SerializeField] Image ClubIcon;
    void OnEnable()
    {
    }

    private void SetClubProperty()
    {
        ClubName.text = string.Empty;
    }

    void OnDisable()
    {

    }
}
