/*
 * Confirmation dialog for a login reward: Confirm asks ControllerLobby to collect, and when the
 * lobby raises its reward-collected event the dialog hides itself, as the reward list dialog does.
 */
using UnityEngine;
using UnityEngine.UI;
public class DialogSuccessfullyCollectedRewardScript : MonoBehaviour
{
    public Button ButtonCloseDialogSuccessfullyCollectedReward;
    public Button ButtonConfirm;
    public Text BonusAmount_Text;
    public Image ImgReward;
    void OnEnable()
    {
        ControllerLobby.instance.DelegateRewardCollectedEvent += RewardCollected;
    }
    void OnDisable()
    {
        ControllerLobby.instance.DelegateRewardCollectedEvent -= RewardCollected;
    }
    void RewardCollected(string msg)
    {
        transform.gameObject.SetActive(false);
    }
    void Start()
    {
        ButtonCloseDialogSuccessfullyCollectedReward.onClick.AddListener(() => { this.gameObject.SetActive(false); });
        // This click only requests collection; the dialog closes through the event.
        ButtonConfirm.onClick.AddListener(() => { ControllerLobby.instance.collectRewards(); });
    }
    void Update()
    {
      
    }

}
