/*
 * A referral-bonus popup that shows the bonus remark and diamond amount and keeps its icons
 * shaking while visible. Each time it is enabled it restarts the Animate loop: wait one second,
 * shake the main icon and every extra icon for one second with DOTween, then repeat. Confirm tells
 * the lobby controller to update the referral bonus status and hides the popup.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusHandler : MonoBehaviour
{
    public Text txtMessage, txtTitle, txtBonusDiamond;
    public GameObject goImageIcon;
    public GameObject[] goIcons;
    public Button BtnConfirm;

    public Coroutine coroutine;

    private void OnEnable()
    {
        // Stopping the earlier coroutine first ensures that only one shake loop runs per popup.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        coroutine = StartCoroutine(Animate());
    }

    private void Start()
    {
        // Clearing first leaves Confirm with a single listener.
        BtnConfirm.onClick.RemoveAllListeners();

        BtnConfirm.onClick.AddListener(() =>
        {
            ControllerLobby.instance.UpdateReferralBonusStatus();
            this.gameObject.SetActive(false);
        });
    }

    IEnumerator Animate()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            goImageIcon.transform.DOShakePosition(1.0f, 1.0f, 7, 90f, false, false);
            foreach (GameObject go in goIcons)
            {
                go.transform.DOShakePosition(1.0f, 1.0f, 7, 90f, false, false);
            }
        }
    }

    public void SetData(ModelGeneric.ReferralBonusModel data)
    {
        txtMessage.text = data.Remark;
        txtBonusDiamond.text = "+" + data.DiamondBonus;
    }
}
