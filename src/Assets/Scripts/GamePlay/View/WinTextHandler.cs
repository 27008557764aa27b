/*
 * Resets a win-amount label to "0", hides it and stops its Animator. The same GameObject needs
 * both Text and Animator components.
 */
using UnityEngine;
using UnityEngine.UI;
using Requests;
using SimpleJSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class WinTextHandler : MonoBehaviour
{
    public void DisableAnimation()
    {
        Debug.Log(this.GetType().Name + " OnDisable:::::".Colored(Colors.red));
        gameObject.GetComponent<Text>().text = "0";
        gameObject.SetActive(false);
        gameObject.GetComponent<Animator>().enabled = false;
    }
}
