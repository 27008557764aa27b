/*
 * Drives one seat's UI at a card table, switching between an empty seat, a "take seat" seat and an
 * occupied seat that shows player info, cards, turn timer, call timer, win effects and chat
 * bubbles. Data arrives through the Set* write-only properties, which often update visible widgets
 * at once, while the matching read-only properties return the cached values. ActivateAndEnable
 * fills a seat from a PlayerInfoData record, and ResetMe returns it to an empty state. Button
 * clicks are wired in Start and forwarded to ControllerTable.Instance.
 */
using DG.Tweening;
using ExitGames.Client.Photon;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ControllerPlayer : MonoBehaviour
{
    [HideInInspector]
    public int LocalPosition = 0;
    public GameObject Default, Components;
    #region  UI PropertiesS

    [Header("PlayerInfo Component")]
    public Text PlayerName_Text, PlayerAmount_Text;
    public Image PlayerProfilePic;
    public Image imgTimerLayer, ImgCallTimeLayer;
    public TMP_Text txtCallTime;
    public Image[] SeenCardsMine, SeenCardsOther, HiddenCards;
    public Image WaitingImage;
    public GameObject ContainerHideCard, ContainerShowMyCard, ContainerShowOtherCard;
    public Button BtnProfileClick;
    public GameObject PackObject;
    public GameObject ProfileScorePlate;
    public GameObject goImageDealer;
    public GameObject goPlayerChaalPot;
    public Text TxtChaalValue;

    public string TagName;
    public Button BtnShowCard, BtnTakeSeat, BtnEmptySeat, BtnCardSeen;
    [HideInInspector]
    public GameObject InstantiatedEmoji;

    [Header("Winning Animation")]
    public GameObject ContainerWinnerParticle;
    public ParticleSystem StarParticle, WaveParticle;
    public Text TxtWinAmount;

    [Header("Bet Component")]
    public GameObject ContainerBetStatus;
    public GameObject[] ObjectBetStatus;
    public Text[] TxtBetStatus;
    public Transform PlaceBetUI;

    public Image ImageActionStatus, ImgProfileFrame, ImgVIPFrame;
    public Text TxtBetAmount;
    #endregion

    #region  Private Properties
    int actorNr;
    string playerName;
    string playerNickName;
    long score;
    string imgAddress;

    public Text _TextPosition;
    /// <summary>
    /// Starts at -1 until SetPosition assigns a seat number.
    /// </summary>
    private int position = -1;
    private string _UId;
    private bool isPlayer;
    private bool isCardSeen;
    private string vipType;
    private long _UserId;
    private bool isPlayerFolded;
    private bool isPlayerSpectetor;
    private string state;
    private string type;
    private bool isActive;
    private string cards;
    private bool isDealer;
    private int _SideShowPosition;

    #endregion

    #region  Getter & Setter Properties
    public int ActorNr { get { return actorNr; } }
    public int SetActorNr { set { actorNr = value; } }
    public string PlayerName { get { return playerName; } }
    public string SetPlayerName { set { playerName = value; } }

    /// <summary>
    /// Sets and shows the win text, then hands it to AnimationGame's WinText coroutine, which runs
    /// on this component.
    /// </summary>
    public string SetWinAmount
    {
        set
        {
            TxtWinAmount.text = value;
            TxtWinAmount.gameObject.SetActive(true);
            StartCoroutine(AnimationGame.Instance.WinText(TxtWinAmount));
        }
    }
    public string PlayerNickName { get { return playerNickName; } }
    public string SetPlayerNickName { set { playerNickName = value; PlayerName_Text.text = playerNickName; } }
    public long Score { get { return score; } }
    public long SetScore { set { score = value; PlayerAmount_Text.text = score.ToString(); } }
    public string ImgAddress { get { return imgAddress; } }
    public string SetImgAddress { set { imgAddress = value; } }
    public int Position { get { return position; } }
    /// <summary>
    /// Writes the number to the on-screen position label as well as the field.
    /// </summary>
    public int SetPosition { set { _TextPosition.text = value.ToString(); position = value; } }
    public string UId { get { return _UId; } }
    public string SetUId { set { _UId = value; } }
    public bool IsPlayer { get { return isPlayer; } }
    public bool SetIsPlayer { set { isPlayer = value; } }
    public bool IsCardSeen { get { return isCardSeen; } }
    public bool SetIsCardSeen { set { isCardSeen = value; } }
    public string VipType { get { return vipType; } }
    /// <summary>
    /// "NONE" shows the plain profile frame. Any other value, null included, shows the VIP frame
    /// with the sprite Utility.GetProfileFrame returns for that value.
    /// </summary>
    public string SetVIPType { set
        {
            vipType = value;

            if (vipType == "NONE")
            {
                ImgProfileFrame.gameObject.SetActive (true);
                ImgVIPFrame.gameObject.SetActive (false);
            }
            else
            {
                ImgProfileFrame.gameObject.SetActive (false);
                ImgVIPFrame.gameObject.SetActive (true);
                ImgVIPFrame.sprite = Utility.GetProfileFrame(value);
            }
        }
    }
    public long UserId { get { return _UserId; } }
    public long SetUserId { set { _UserId = value; } }
    public bool IsplayerFolded { get { return isPlayerFolded; } }
    public bool IsPlayerSpectetor { get { return isPlayerSpectetor; } }
    public bool SetIsPlayerSpectetor { set { isPlayerSpectetor = value; } }
    public string State { get { return state; } }
    /// <summary>
    /// Only "Pack" changes the visuals: it shows the pack action icon and pack object and hides all
    /// three card containers. Other states are only stored, so the caller must restore the
    /// containers, as ResetMe does.
    /// </summary>
    public string SetState
    {
        set
        {
            state = value;
            if (state == "Pack")
            {
                ImageActionStatus.gameObject.SetActive (true);
                ImageActionStatus.sprite = Resources.Load<Sprite> ("action_pack");
                PackObject.SetActive(true);
                ContainerHideCard.SetActive(false);
                ContainerShowMyCard.SetActive (false);
                ContainerShowOtherCard.SetActive(false);
            }
        }
    }
    public string Type { get { return type; } }
    public string SetType { set { type = value; } }
    public bool ISActive { get { return isActive; } }
    /// <summary>
    /// Hides or shows this whole GameObject as well as storing the flag.
    /// </summary>
    public bool SetActive { set { isActive = value; this.gameObject.SetActive(value); } }
    public string Cards { get { return cards; } }
    public string SetCards { set { cards = value; } }
    public bool IsDealer { get { return isDealer; } }
    public bool SetIsDealer { set { isDealer = value; goImageDealer.SetActive(value); } }

    public ControllerPlayer GetInstance() { return this; }
    #endregion

    public int SetSideShowPosition { set { _SideShowPosition = value; } }
    public int GetSideShowPosition { get { return _SideShowPosition; } }

    /// <summary>
    /// Static, so every seat shares these two values; each ShowTimer call overwrites what an
    /// earlier call on any seat stored.
    /// </summary>
    public static float ElapsedTime, RemainingTimer;

    // Start is called before the first frame update
    void Start()
    {
        // Listeners are added on each Start. The profile button's list is cleared first so it ends
        // with a single handler.
        BtnTakeSeat.onClick.AddListener (() => CallSitUP ());
        BtnShowCard.onClick.AddListener (() =>  ControllerTable.Instance.RequestCardSeen ());
        BtnProfileClick.onClick.RemoveAllListeners();
        BtnProfileClick.onClick.AddListener (() =>
        {
            // Profile clicks are ignored while an instantiated emoji is still present on this
            // seat.
            if (InstantiatedEmoji == null)
            {
                OnClickProfile(this.gameObject.GetComponent<ControllerPlayer>());
            }
        });

    }

    public void OnClickProfile(ControllerPlayer selectedplayer)
    {
       
        ControllerTable.Instance.GetProfileData(selectedplayer);
    }


    private void CallSitUP()
    {
        Debug.Log("SitUpPlayer  Position : " + Position);
        ControllerTable.Instance.SitUpPlayer(Position);
    }
    public ControllerPlayer setInstance(ControllerPlayer c)
    {
        c = (ControllerPlayer)MemberwiseClone();
        return c;
    }

    /// <summary>
    /// Shows the default layer with the empty-seat image and hides the take-seat image, then tweens
    /// the scale to 1 over 0.4 seconds.
    /// </summary>
    public void EnableEmptySeat()
    {
        Default.SetActive(true);
        Components.SetActive(false);
        BtnTakeSeat.GetComponent<Image>().enabled = false;
        BtnEmptySeat.GetComponent<Image>().enabled = true;
        transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
    }

    /// <summary>
    /// ResetMe runs first because it calls EnableEmptySeat and disables the take-seat image.
    /// Enabling that image afterwards leaves it showing.
    /// </summary>
    public void EnableTakeSeat()
    {
        ResetMe();
        Default.SetActive(true);
        Components.SetActive(false);
        BtnTakeSeat.GetComponent<Image>().enabled = true;
        BtnEmptySeat.GetComponent<Image>().enabled = false;
        transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
    }

    public void EnableComponentsOnSeat()
    {
        Default.SetActive(false);
        Components.SetActive(true);
        BtnTakeSeat.GetComponent<Image>().enabled = false;
        BtnEmptySeat.GetComponent<Image>().enabled = false;

    }
    /// <summary>
    /// Switches to the occupied layout before filling the fields, so the setters that write to text
    /// and frames update widgets that are now visible.
    /// </summary>
    public void ActivateAndEnable(ModelGeneric.PlayerInfoData data)
    {
        EnableComponentsOnSeat();

        SetActorNr = data.ANr;
        SetPosition = data.Pos;
        SetUId = data.UId;
        SetUserId = data.UserId;
        SetVIPType = data.VipType;
        SetPlayerName = data.Name;
        SetPlayerNickName = data.NickName;
        SetScore = data.Score;
        SetIsPlayer = data.IsPlayer;
        SetImgAddress = data.Pic;
        SetIsCardSeen = data.IsCrdSeen;

        // With no picture address, the sprite already on the image stays in place, for example the
        // default one ResetMe loads.
        if (!string.IsNullOrEmpty(data.Pic))
        {
            StartCoroutine(Utility.GetImageFromURL(data.Pic, PlayerProfilePic));
        }

        // State is applied after the other fields, so a "Pack" state hides the card containers for
        // this seat.
        SetState = data.PState;
        SetType = data.PType;
    }

    /// <summary>
    /// Clears identity, score and dealer mark, restores the default profile sprite, and puts the
    /// cards back to the hidden container. It also hides the timers, the win text and the pack
    /// visuals.
    /// </summary>
    public void ResetMe()
    {
        EnableEmptySeat();
        SetActorNr = 0;
        SetUId = string.Empty;
        SetUserId = 0;
        SetIsDealer = false;
        SetPlayerName = string.Empty;
        SetPlayerNickName = string.Empty;
        SetScore = 0;
        SetIsPlayer = false;
        PlayerProfilePic.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Profile");
        BtnTakeSeat.GetComponent<Image>().enabled = false;
        BtnCardSeen.gameObject.SetActive(false);
        goPlayerChaalPot.SetActive(false);

        ImageActionStatus.gameObject.SetActive(false);
        ContainerHideCard.SetActive(true);
        ContainerShowMyCard.SetActive(false);
        ContainerShowOtherCard.SetActive(false);
        SetIsCardSeen = false;
        SetState = Constant.PLAYERSTATE_INACTIVE;
        SetType = "N";
        PackObject.SetActive(false);

        HideTimer();
        TxtWinAmount.GetComponent<Animator>().enabled = false;
        TxtWinAmount.gameObject.SetActive(false);

        HideCallTime();
    }

    /// <summary>
    /// Stores the times in the shared static fields, activates the timer layer and starts its
    /// ControllerPlayerTimer with PlayerTimeOut as the callback.
    /// </summary>
    public void ShowTimer(float AnimationTime = 0, int Remaining = 0)
    {
        ElapsedTime = AnimationTime;
        RemainingTimer = Remaining;
        imgTimerLayer.gameObject.SetActive (true);
        imgTimerLayer.gameObject.GetComponent<ControllerPlayerTimer> ().enabled = true;
        imgTimerLayer.gameObject.GetComponent<ControllerPlayerTimer>().OnTimeStart(PlayerTimeOut);
    }

    public void HideTimer()
    {
        // Acts only when the layer is active, so a repeat call on a hidden timer does nothing.
        if (imgTimerLayer.gameObject.activeSelf)
        {
            imgTimerLayer.gameObject.GetComponent<ControllerPlayerTimer> ().enabled = false;
            imgTimerLayer.gameObject.SetActive (false);
        }
    }

   
    /// <summary>
    /// Activates the call-time layer and starts its CallTimeHandler with an empty callback and the
    /// given times.
    /// </summary>
    public void ShowCallTime(float AnimationTime = 0, float Remaining=0)
    {
        Debug.Log(("ShowCallTime:::::AnimationTime:::" + AnimationTime + "::Remaining:::" + Remaining ).Colored(Colors.red));
        
        ImgCallTimeLayer.gameObject.SetActive(true);
        ImgCallTimeLayer.gameObject.GetComponent<CallTimeHandler>().enabled = true;
        ImgCallTimeLayer.gameObject.GetComponent<CallTimeHandler>().OnStartCallTime(() =>
        {
        }, AnimationTime, Remaining);
    }

    public void HideCallTime()
    {
        Debug.Log(("HideCallTime:::::" ).Colored(Colors.red));
        if (ImgCallTimeLayer.gameObject.activeSelf)
        {
            ImgCallTimeLayer.gameObject.GetComponent<CallTimeHandler>().enabled = false;
            ImgCallTimeLayer.gameObject.SetActive(false);
            
        }
    }


    /// <summary>
    /// Enables the Animator on the table's clock object. ShowTimer passes this method as the turn
    /// timer's callback.
    /// </summary>
    public void PlayerTimeOut()
    {
        ViewTable.Instance.goClock.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Unlike HideTimer, this deactivates the layer and disables the timer without checking whether
    /// it is active.
    /// </summary>
    public void TurnTimeOutPack()
    {
       
            imgTimerLayer.gameObject.SetActive (false);
            imgTimerLayer.gameObject.GetComponent<ControllerPlayerTimer> ().enabled = false;
           
       
    }

   
    /// <summary>
    /// A coroutine, so it has to be run with StartCoroutine. Both particle systems are cleared
    /// before playing so each win starts fresh, and the container is hidden after 2 seconds.
    /// </summary>
    public IEnumerator WinningPlayAnimation()
    {
        ContainerWinnerParticle.SetActive(true);
        StarParticle.Clear();
        WaveParticle.Clear();
        StarParticle.Play();
        WaveParticle.Play();
        yield return new WaitForSeconds(2);
        ContainerWinnerParticle.SetActive(false);
    }

    public GameObject MyMessagePrefab, OtherMessagePrefab;
    public GameObject DialogInner;
    public Text TextChatMessage;
    /// <summary>
    /// Counts chat messages so that only the newest message's coroutine hides the bubble.
    /// </summary>
    private int ChatCount;
    public IEnumerator ShowPlayerChatDialog(string msg)
    {
        Debug.Log("Chat::::" + msg);
        DialogInner.SetActive(true);
        TextChatMessage.text = msg;
        // Example: message A at t=0 takes count 1 and message B at t=1 takes count 2. At t=2 A's
        // check fails (1≠2), so B stays visible until B's own check hides it at t=3.
        int count = ++ChatCount;
        yield return new WaitForSeconds(2);
        if (count == ChatCount)
            DialogInner.SetActive(false);
    }

}
