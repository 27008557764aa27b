/*
 * Hides its own game object when the close handler runs.
 */
using UnityEngine;

public class Defination : MonoBehaviour {

    public void OnCloseDefinationPopUp()
    {
        this.transform.gameObject.SetActive(false);
    }
}
