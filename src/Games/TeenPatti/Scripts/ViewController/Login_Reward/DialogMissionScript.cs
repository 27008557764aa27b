/*
 * Shows the login-reward mission entry. While enabled, it listens for the lobby's login-reward
 * list, keeps that list, and labels the Go button from the first eligible day. Pressing the button
 * opens the consecutive-login reward dialog, hands it the stored list, and hides this dialog.
 */
using System.Collections.Generic;
using ModelGeneric;
using UnityEngine;
using UnityEngine.UI;
public class DialogMissionScript : MonoBehaviour

{
    public Button ButtonGo;
    [SerializeField] private Text OfferAmtToGo_Text;
    [SerializeField] private GameObject RewardObject;
    private List<LoginReward> LoginRewards;


    #region Methods - Unity_OnCallBack
    void OnEnable()
    {
        ControllerLobby.instance.DelegateLoginRewardsReceivedEvent += Instance_DelegateLoginRewardsReceivedEvent;
    }
    void OnDisable()
    {
        ControllerLobby.instance.DelegateLoginRewardsReceivedEvent -= Instance_DelegateLoginRewardsReceivedEvent;
    }
    #endregion

    #region Methods - On
    void Start()
    {
        ButtonGo.onClick.AddListener(() =>
            {
                RewardObject.SetActive(true);
                // Passes the most recently received list straight to the reward dialog's handler
                // instead of waiting for that dialog to get it from the lobby event.
                RewardObject.transform.GetComponent<DialogConsecutiveLoginRewardScript>().Instance_DelegateLoginRewardsReceivedEvent(LoginRewards);
                transform.gameObject.SetActive(false);
            });
    }
    #endregion
    void Instance_DelegateLoginRewardsReceivedEvent(List<LoginReward> loginReward)
    {
        // The list is kept for the Go button, and the loading dialog is hidden once the data
        // arrives.
        LoginRewards = loginReward;
        GameDialogController.instance.HideLoadingDialog();
        // Scans the days in order and stops at the first one whose IsEligible is "1"; the flags
        // are compared as strings. An uncollected day shows "Go" and a collected one shows "Done".
        // If no day is eligible, both texts keep their previous values.
        for (int i = 0; i < loginReward.Count; i++)
        {
            Debug.Log("loginReward[i].DDay : " + loginReward[i].DDay + " , loginReward[i].Reward : " + loginReward[i].Reward);
            if (loginReward[i].IsCollected == "0" && loginReward[i].IsEligible == "1")
            {
                OfferAmtToGo_Text.text = loginReward[i].Reward;
                ButtonGo.GetComponentInChildren<Text>().text = "Go";
                break;
            }
            else if (loginReward[i].IsCollected == "1" && loginReward[i].IsEligible == "1")
            {
                OfferAmtToGo_Text.text = loginReward[i].Reward;
                ButtonGo.GetComponentInChildren<Text>().text = "Done";
                break;
            }
        }

    }
}
