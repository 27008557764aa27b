/*
 * Shows a short text toast that rises and then hides itself. The last enabled instance is
 * reachable through the static instance field, and a new message restarts the animation of any
 * toast still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MessageToast : MonoBehaviour
{
    [SerializeField] private Transform MessageToastComponet;
    [SerializeField] private Text Message;
    public static MessageToast instance;
    Coroutine coroutine;

    void OnEnable()
    {
        instance = this;
    }
    public void ShowMessage(string msg)
    {
        MessageToastComponet.gameObject.SetActive(true);
        Message.text = msg;
        // Stopping the running coroutine lets a new message start again from the reset position at
        // full opacity.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(MsgAnnim());
    }
    IEnumerator MsgAnnim()
    {
        float elepsetime = 0.035f;
        MessageToastComponet.transform.position = new Vector3(0, 0, 0);
        float time = 0;
        bool move = false;
        // The background Image is the first child of the toast. Its alpha and the text's alpha are
        // both forced to 1 at every start.
        Image image = MessageToastComponet.GetChild(0).GetComponent<Image>();
        Color textColor = Message.color;
        textColor.a = 1;
        Message.color = textColor;
        Color imageColor = image.color;
        imageColor.a = 1;
        image.color = imageColor;
        move = true;
        // time counts steps, not real seconds. Adding 0.035 per step passes 3 after 86 steps, so
        // the toast climbs 86 × 0.005 = 0.43 world units, and each step waits at least 0.01 s.
        while (move)
        {
            time += elepsetime;
            if (time > 3)
            {
                move = false;
            }
            MessageToastComponet.transform.position = new Vector3(0, MessageToastComponet.transform.position.y + 0.005f, 0);
            yield return new WaitForSeconds(0.01f);
        }

        MessageToastComponet.gameObject.SetActive(false);
    }
}
