/*
 * Shows the consecutive login reward list and hands the claim over to the success dialog. While
 * enabled, it listens to ControllerLobby. A received reward list fills one row per child of
 * ContentLoginRewards, and a reward-collected event hides the dialog. Pressing Collect copies the
 * eligible day's amount and icon into DialogSuccessfullyCollectedReward, whose Confirm button
 * requests the collection.
 */
using System.Collections.Generic;
using ModelGeneric;
using UnityEngine;
using UnityEngine.UI;

public class DialogConsecutiveLoginRewardScript : MonoBehaviour
{
    public Button ButtonCloseDialogConsecutiveLoginReward;
    public Button ButtonCollect;
    public GameObject DialogSuccessfullyCollectedReward;
    [Header("REWARDS")]
    public Transform ContentLoginRewards;
    /// <summary>
    /// Amount and icon URL of the claimable day, set when the list arrives and read by
    /// CollectReward; both stay null until some row is eligible.
    /// </summary>
    private string RewardAmount;
    private string RewardIconUrl;




    #region Methods - OnEnable/OnDisable
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a hidden dialog from reacting to
        // lobby events.
        ControllerLobby.instance.DelegateLoginRewardsReceivedEvent += Instance_DelegateLoginRewardsReceivedEvent;
        ControllerLobby.instance.DelegateRewardCollectedEvent += RewardCollected;
    }
    void OnDisable()
    {
        ControllerLobby.instance.DelegateLoginRewardsReceivedEvent -= Instance_DelegateLoginRewardsReceivedEvent;
        ControllerLobby.instance.DelegateRewardCollectedEvent -= RewardCollected;
    }
    #endregion

    #region Methods - Minors
    void RewardCollected(string msg)
    {
        transform.gameObject.SetActive(false);
    }
    public void Instance_DelegateLoginRewardsReceivedEvent(List<LoginReward> loginReward)
    {
        // Collect starts disabled and is enabled again only if some row is claimable, so a list
        // with nothing eligible leaves it unusable.
        ButtonCollect.interactable = false;
        GameDialogController.instance.HideLoadingDialog();
        // The loop runs over the child rows, not the list, so loginReward needs at least
        // ContentLoginRewards.childCount entries. In each row, child 0 is the day label, 1 the
        // claimable marker, 2 the icon, 3 the reward text and 4 the collected marker.
        for (int i = 0; i < ContentLoginRewards.childCount; i++)
        {
            Transform RewardItem = ContentLoginRewards.GetChild(i);
            ContentLoginRewards.GetChild(i).gameObject.SetActive(true);
            StartCoroutine(Utility.GetImageFromURL(loginReward[i].ItemIcon, RewardItem.GetChild(2).GetComponent<Image>()));
            RewardItem.GetChild(0).GetComponent<Text>().text = loginReward[i].DDay;
            RewardItem.GetChild(3).GetComponent<Text>().text = loginReward[i].Reward;
            // Collected takes precedence over eligible, and if several rows are eligible, the last
            // one supplies RewardAmount and RewardIconUrl.
            if (loginReward[i].IsCollected == "1")
            {
                RewardItem.GetChild(4).gameObject.SetActive(true);
                RewardItem.GetChild(1).gameObject.SetActive(false);
            }
            else if (loginReward[i].IsEligible == "1")
            {
                RewardItem.GetChild(4).gameObject.SetActive(false);
                RewardItem.GetChild(1).gameObject.SetActive(true);
                ButtonCollect.interactable = true;
                RewardAmount = loginReward[i].Reward;
                RewardIconUrl = loginReward[i].ItemIcon;
            }
            else
            {
                RewardItem.GetChild(4).gameObject.SetActive(false);
                RewardItem.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Methods - On
    void Start()
    {
        ButtonCloseDialogConsecutiveLoginReward.onClick.AddListener(() => { this.gameObject.SetActive(false); });
        ButtonCollect.onClick.AddListener(() => { CollectReward(); });
    }
    void CollectReward()
    {
        DialogSuccessfullyCollectedReward.SetActive(true);
        DialogSuccessfullyCollectedReward.GetComponent<DialogSuccessfullyCollectedRewardScript>().BonusAmount_Text.text = RewardAmount;
        if(RewardIconUrl !=null)
        {
            StartCoroutine(Utility.GetImageFromURL(RewardIconUrl, DialogSuccessfullyCollectedReward.GetComponent<DialogSuccessfullyCollectedRewardScript>().ImgReward));
        }
        
    }
    #endregion
}
